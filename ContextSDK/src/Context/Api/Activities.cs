/*
 * Six activity payloads are read from JSON by Newtonsoft.Json, and each one applies itself through
 * AddActivityDataToDataStoreAsync. Every handler runs in the same order: convert itself with
 * ActivityMapper.Map into the SDK activity model, raise the matching On... notification on the
 * ContextApi, and only then write to the IActivityPersistence store. The communication-changed and
 * message-created handlers first await GetOrRequestCryptoKeyAsync for the activity's communication
 * and pass that key to the store. The other handlers run synchronously and return an already
 * completed Task. The participant-joined handler may also call the API client to fetch a user the
 * store lacks. Both participant join and leave identify the participant by ResourceGuId rather
 * than ParticipantGuId.
 */
namespace Context.Api
{
    using System = global::System;

    /// <summary>
    /// Carries a change to an existing communication's settings, such as title, text, lifetime,
    /// invite rule and deletion state, and writes it to the store together with that
    /// communication's crypto key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class CommunicationChangedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Because the notification fires before the key is awaited, a failure in key retrieval or
        /// in the store update still leaves OnCommunicationChanged raised while the store stays
        /// unchanged. The await means the store update never starts without a key.
        /// </summary>
        public async global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            // The same mapped instance goes to both the notification and the store, so listeners
            // and persistence see identical data for this activity.
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnCommunicationChanged(activity);

            // The key is looked up per communication, so every activity for one CommunicationGuId
            // uses the same key source. The store call below cannot start until this await
            // completes.
            var key = await api.GetOrRequestCryptoKeyAsync(CommunicationGuId);
            await activityPersistence.UpdateCommunicationChangedAsync(activity, key);
        }

        /// <summary>
        /// Required.Always makes deserialization throw when "guId" is missing or null. Every
        /// property below carries the same setting, so a payload that lacks any single field is
        /// rejected as a whole. NullValueHandling.Ignore has no effect on Guid, long, int or bool
        /// members, because they can never be null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        /// <summary>
        /// The raw long is passed through unchanged. TimestampISO below holds a separate string
        /// form, and nothing here checks that the two agree.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Selects which communication the crypto key is fetched for and which stored communication
        /// gets updated.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        /// <summary>
        /// Required.Always rejects a JSON null for strings as well, so every string member here is
        /// non-null after deserialization. An empty string still passes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("title", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Title { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("readOnly", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// A JSON number outside the int range fails deserialization instead of wrapping around.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lifetime", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Lifetime { get; set; }

        /// <summary>
        /// StringEnumConverter writes the enum member's name rather than its number. When reading,
        /// a name that matches no member makes deserialization fail.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("allowedToInvite", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CommunicationChangedActivityAllowedToInvite AllowedToInvite { get; set; }

        /// <summary>
        /// Deleted and DeletedTsp are independent fields, and nothing in this class keeps them
        /// consistent, for example a zero timestamp alongside Deleted = true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("endOfLifeTimeTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long EndOfLifeTimeTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Any JSON member without a matching property is collected here instead of being dropped,
        /// and is written back out when the object is serialized again. Unknown fields therefore
        /// survive a round trip.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        /// <summary>
        /// Starts as an empty dictionary, so AdditionalProperties is non-null unless a caller
        /// assigns null through the setter.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// Carries the removal of a communication. The handler takes the same fields as the change
    /// activity but uses only CommunicationGuId for the store.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class CommunicationDeletedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// This method is not async, so an exception from the mapper, the notification or
        /// DeleteCommunication is thrown straight to the caller instead of being captured in the
        /// returned Task. Callers that only inspect the Task would not see it. No crypto key is
        /// requested here.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnCommunicationDeleted(activity);
            // Only the communication id is passed, so removal does not depend on any other field
            // of the payload.
            activityPersistence.DeleteCommunication (CommunicationGuId);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Same wire contract as the change activity: every property is required and non-null, and
        /// a missing one rejects the payload.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("title", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Title { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("readOnly", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ReadOnly { get; set; }

        [Newtonsoft.Json.JsonProperty("lifetime", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Lifetime { get; set; }

        /// <summary>
        /// This enum type is separate from the one in the change activity, so moving a value
        /// between the two needs an explicit conversion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("allowedToInvite", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CommunicationDeletedActivityAllowedToInvite AllowedToInvite { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("endOfLifeTimeTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long EndOfLifeTimeTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unmatched JSON members land here, as in the change activity.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// Carries updated contact details for a participant, such as mail, mobile phone and display
    /// name, and hands them to the store's user update.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class ParticipantUpdatedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Runs synchronously and returns a completed Task. Exceptions therefore reach the caller
        /// directly, and no crypto key is involved.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnParticipantUpdated(activity);
            // Receives the whole mapped activity, so whatever keys the user record is decided
            // inside the store, not here.
            activityPersistence.UpdateUser(activity);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        /// <summary>
        /// Required.Always demands that mail, mobilePhone and displayName all be present and
        /// non-null, even when the participant has no value for one of them. An empty string
        /// satisfies it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mail", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mail { get; set; }

        [Newtonsoft.Json.JsonProperty("mobilePhone", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unmatched JSON members are kept here for round trips.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// Records a participant joining a communication. It makes sure a local user record exists,
    /// creating one from the API if needed, and then links that user to the communication.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class ParticipantJoinedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Despite the Task return type, any remote lookup below runs by blocking, and the method
        /// finishes synchronously before it returns.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            // The notification is raised before the user record exists or is linked, so a listener
            // that queries the store during OnParticipantJoined will not yet see the membership.
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnParticipantJoined(activity);
            // ResourceGuId, not ParticipantGuId, identifies the joining user. The same id is used
            // for both the store lookup and the API request.
            var guid = ResourceGuId;
            var user = activityPersistence.GetUser (guid);
            // A null result is taken to mean the user is unknown locally, and only in that case is
            // a network request made.
            if (user == null)
            {
                var task = api.Client.GetParticipantAsync(guid);
                // Wait blocks the calling thread until the request finishes. A failed request
                // surfaces here as an AggregateException, which is thrown straight to the caller
                // because this method is not async.
                task.Wait();
                var participant = ContextSDK.Utils.ActivityMapper.Map(task.Result);
                // CreateUser returns the stored user object, and that object is what gets linked
                // below. The record must exist before the communication can reference it.
                user = activityPersistence.CreateUser(participant);
            }
            // The communication is looked up only after the user is ensured, so both arguments to
            // the link call come from the store.
            var communication = activityPersistence.GetCommunication(CommunicationGuId);
            activityPersistence.AddUserToCommunication(user, communication);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("mail", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mail { get; set; }

        [Newtonsoft.Json.JsonProperty("mobilePhone", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unmatched JSON members are kept here for round trips.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// Records a participant leaving a communication and removes that membership from the store.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class ParticipantLeftActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Synchronous and not async, so exceptions are thrown directly to the caller. The user
        /// record itself is not deleted, only its link to this communication.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnParticipantLeft(activity);

            // Identifies the participant by ResourceGuId, matching the id that the join handler
            // uses when it links the user. Leave therefore undoes exactly what join created.
            activityPersistence.RemoveParticipantFromCommunication(CommunicationGuId, ResourceGuId);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("mail", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mail { get; set; }

        [Newtonsoft.Json.JsonProperty("mobilePhone", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unmatched JSON members are kept here for round trips.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// Carries a new message in a communication. The handler stores the message with the
    /// communication's crypto key and then attaches it to that communication.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class MessageCreatedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// The steps must run in order: the key is needed to create the message, and the created
        /// message is needed to attach it. If any await throws, OnMessageCreated has already fired
        /// but nothing may have been stored.
        /// </summary>
        public async global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            api.OnMessageCreated(activity);

            // Each communication uses the same key lookup as the change activity, so messages and
            // communication updates for one CommunicationGuId share a key source.
            var key = await api.GetOrRequestCryptoKeyAsync(CommunicationGuId);
            // The store builds the message from the mapped activity and the key, and returns the
            // object that gets attached next.
            var message = await activityPersistence.CreateNewMessageAsync(activity, key);
            // Attaching is a separate step, so a failure here can leave a created message that
            // belongs to no communication.
            activityPersistence.AddMessageToCommunication(CommunicationGuId, message);
        }


        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        /// <summary>
        /// Required.Always means the text must be present and non-null, though it may be empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        /// <summary>
        /// A created message can arrive already marked deleted. These values pass through to the
        /// store as they are, with no check here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unmatched JSON members are kept here for round trips.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        /// <summary>
        /// Starts empty so that reading AdditionalProperties right after construction never yields
        /// null.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
