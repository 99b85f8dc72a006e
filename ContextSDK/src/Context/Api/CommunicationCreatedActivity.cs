namespace Context.Api
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class CommunicationCreatedActivity : ContextSDK.Api.Activities.IBaseActivity, System.IComparable
    {
        public async System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage>activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            //map activity (brodcast it)
            var mappedActivity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnCommunicationCreated(mappedActivity);

            //participant
            var participant = activityPersistence.GetUser(this.ParticipantGuId);
            if (participant == null)
            {
                var newParticipant = api.Client.GetParticipantAsync(this.ParticipantGuId).Result;
                participant = activityPersistence.CreateUser(ContextSDK.Utils.ActivityMapper.Map(newParticipant));
            }

            // data-store
            var communication = activityPersistence.GetCommunication(this.CommunicationGuId);
            if (communication == null)
            {
                var cryptoKey = await api.GetOrRequestCryptoKeyAsync(this.CommunicationGuId);
                communication = await activityPersistence.CreateCommunicationAsync(mappedActivity, cryptoKey);
            }

            // add relation
            activityPersistence.AddUserToCommunication(participant, communication);
        }

        public int CompareTo(object obj)
        {
            if (!(obj is CommunicationCreatedActivity activity))
                return 0;

            return this.CommunicationGuId.CompareTo(activity.CommunicationGuId);
        }


        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("title", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Title { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("readOnly", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ReadOnly { get; set; }

        [Newtonsoft.Json.JsonProperty("lifetime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Lifetime { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Newtonsoft.Json.JsonProperty("allowedToInvite", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CommunicationCreatedActivityAllowedToInvite AllowedToInvite { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("endOfLifeTimeTsp", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long EndOfLifeTimeTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    }

}
