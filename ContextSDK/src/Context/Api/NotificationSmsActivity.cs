namespace Context.Api
{
    using System = global::System;

    /// <summary>
    /// DTO für 'Notification' Aktivitäten (SMS).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class NotificationSmsActivity : ContextSDK.Api.Activities.IBaseActivity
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
    
            private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }


        /// <summary>
        /// Name des Teilnehmers
        /// </summary>

        [Newtonsoft.Json.JsonPropertyAttribute("participantName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("notifiedParticipantGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NotifiedParticipantGuId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("text", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }

        /// <summary>
        /// Zeit des Postings als ISO-String
        /// </summary>

        [Newtonsoft.Json.JsonPropertyAttribute("timestampISO", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }

    #region Generator Community-Feature
    
    public System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(
		ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
    {
        var model = ContextSDK.Utils.ActivityMapper.Map(this);

        api.OnSmsNotificationSent(model);

        return System.Threading.Tasks.Task.CompletedTask;
    }
    #endregion
    }
}
