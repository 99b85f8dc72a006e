using System.Linq;

namespace Context.Api
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class ActivityContainer
    {
        public System.Collections.Generic.IEnumerable<ContextSDK.Api.Activities.IBaseActivity> GetAllPossibleActivities()
        {
            return new ContextSDK.Api.Activities.IBaseActivity[]
            {
                CommunicationCreatedActivity,
                CommunicationChangedActivity,
                CommunicationDeletedActivity,
                FileCreatedActivity,
                FileDeletedActivity,
                FileDownloadedActivity,
                FileUploadedActivity,
                LogActivity,
                MessageCreatedActivity,
                MessageDeletedActivity,
                ParticipantJoinedActivity,
                ParticipantUpdatedActivity,
                ParticipantLeftActivity,
                NotificationMailActivity,
                NotificationSmsActivity
            }.Where(activity => activity != null);
        }

        public ContextSDK.Api.Activities.IBaseActivity Activity { get { return GetAllPossibleActivities().FirstOrDefault(); } }

        [Newtonsoft.Json.JsonProperty("communicationCreatedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CommunicationCreatedActivity CommunicationCreatedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationChangedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CommunicationChangedActivity CommunicationChangedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationDeletedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CommunicationDeletedActivity CommunicationDeletedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("participantJoinedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParticipantJoinedActivity ParticipantJoinedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("participantUpdatedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParticipantUpdatedActivity ParticipantUpdatedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("participantLeftActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParticipantLeftActivity ParticipantLeftActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("messageCreatedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MessageCreatedActivity MessageCreatedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("messageDeletedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MessageDeletedActivity MessageDeletedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("fileCreatedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FileCreatedActivity FileCreatedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("fileUploadedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FileUploadedActivity FileUploadedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("fileDownloadedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FileDownloadedActivity FileDownloadedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("fileDeletedActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FileDeletedActivity FileDeletedActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("notificationMailActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public NotificationMailActivity NotificationMailActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("notificationSmsActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public NotificationSmsActivity NotificationSmsActivity { get; set; }

        [Newtonsoft.Json.JsonProperty("logActivity", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LogActivity LogActivity { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    }

}
