namespace Context.Api
{
    using System = global::System;
    
    /// <summary>
    /// DTO für Logging-Informationen.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class LogActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        [Newtonsoft.Json.JsonPropertyAttribute("guId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("timestamp", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("communicationGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("participantGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("parentGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("resourceGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("participantName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("msgCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MsgCode { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("msgText", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MsgText { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("timestampISO", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

    #region NSwag Community Feature
    public System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(
		ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
    {
        var model = ContextSDK.Utils.ActivityMapper.Map(this);

        api.OnLogCreated(model);

        activityPersistence.CreateActivityLog(model);

        return System.Threading.Tasks.Task.CompletedTask;
    }
    #endregion
    }
}
