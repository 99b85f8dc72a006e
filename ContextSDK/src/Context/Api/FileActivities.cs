/*
 * Five activity records bound from the service's JSON, each with a handler that applies its event
 * to the app's store. Every handler first maps itself through ActivityMapper.Map and raises the
 * matching event on ContextApi, and only then updates the IActivityPersistence. The file-created
 * and file-uploaded handlers also fetch the conversation's crypto key through
 * GetOrRequestCryptoKeyAsync and await it before storing. The two deletion handlers and the
 * download handler finish synchronously and return a completed task. Newtonsoft.Json binds the
 * properties: every one except referenceGuId is required, and fields with no matching property are
 * kept in AdditionalProperties.
 */
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// One message deletion; the only record here without displayName or the file fields.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class MessageDeletedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Handles a deleted message: notifies listeners, then removes the message from the store.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            // The mapped form is handed to listeners only; the store call below uses the raw ids
            // of this record.
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            // Listeners are told before the store changes; if OnMessageDeleted throws,
            // DeleteMessage is never reached.
            api.OnMessageDeleted(activity);
            // The conversation id comes first and ResourceGuId second; GuId is not passed.
            activityPersistence.DeleteMessage(CommunicationGuId, ResourceGuId);
            // The method is not async, so exceptions from the calls above reach the caller
            // directly instead of through the returned task.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Required.Always makes deserialization throw JsonSerializationException when "guId" is
        /// absent; the null handling has no effect on a Guid, which cannot be null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        /// <summary>
        /// Kept as the raw long; nothing in this class converts it, and TimestampISO carries a
        /// string form alongside it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Used as the first argument of DeleteMessage.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        /// <summary>
        /// Not read by this handler.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        /// <summary>
        /// Used as the second argument of DeleteMessage.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        /// <summary>
        /// Always on a string rejects both a missing key and an explicit JSON null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        /// <summary>
        /// Required even on a deletion record, so the JSON must include it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// JSON fields with no matching property are collected here on deserialization and written
        /// out again on serialization, so added server fields do not make parsing fail.
        /// </summary>
        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        /// <summary>
        /// Starts as an empty dictionary, so it is non-null unless the setter assigns null.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// One newly created file entry; it has the same field set as the uploaded, downloaded and
    /// deleted records below.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class FileCreatedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Handles a new file record: notifies listeners, gets the conversation key and stores the file's metadata.
        /// </summary>
        public async global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            // Listeners hear of the file before the key is fetched, so they see it even if storing
            // fails afterwards.
            api.OnFileCreated(activity);

            // Awaited without ConfigureAwait(false), so the continuation resumes on any captured
            // synchronization context, unlike the calls in Client. If this throws,
            // CreateFileMetaData is not called.
            var key = await api.GetOrRequestCryptoKeyAsync(CommunicationGuId);
            // Receives the mapped activity together with the key; unlike the upload handler, it
            // gets no separate communication id.
            await activityPersistence.CreateFileMetaData(activity, key);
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
        /// Required on every file record, though the message record has no such field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        /// <summary>
        /// Required, so a record without "fileName" fails to deserialize rather than arriving with
        /// a null name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }

        /// <summary>
        /// A long, so values past int.MaxValue deserialize without overflow.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Size { get; set; }

        /// <summary>
        /// Kept as the string the service sent; nothing in this class compares it with file
        /// content.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("checkSum", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSum { get; set; }

        [Newtonsoft.Json.JsonProperty("lastDownloadedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long LastDownloadedTsp { get; set; }

        /// <summary>
        /// An int, unlike the long timestamps beside it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("downloadedCount", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int DownloadedCount { get; set; }

        /// <summary>
        /// Required.Default, so the key may be missing or null and the property then stays null. As
        /// a string, its content is not checked to be a Guid.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceGuId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Same catch-all as on the message record; unknown fields survive a round trip.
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
    /// A finished upload, with the same fields as FileCreatedActivity; its handler calls
    /// AddFileToCommunicationAsync rather than CreateFileMetaData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class FileUploadedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Handles a finished upload: notifies listeners, gets the conversation key and adds the file to its conversation in the store.
        /// </summary>
        public async global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            // Same order as the created handler: event first, then the key, then the store.
            api.OnFileUploaded(activity);

            // Looked up by CommunicationGuId; if this fails, the file is not added even though
            // listeners were already told.
            var key = await api.GetOrRequestCryptoKeyAsync(CommunicationGuId);
            // Passes the conversation id explicitly, as well as the mapped activity and the key.
            await activityPersistence.AddFileToCommunicationAsync(CommunicationGuId, activity, key);
        }

        [Newtonsoft.Json.JsonProperty("guId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid GuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestamp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Read twice by the handler, once for the key lookup and once for the store call.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("communicationGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CommunicationGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParticipantGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("parentGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ParentGuId { get; set; }

        /// <summary>
        /// Not read by this handler, unlike the two deletion handlers.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        /// <summary>
        /// Required on an upload record too, so the JSON must carry it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Size { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSum", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSum { get; set; }

        [Newtonsoft.Json.JsonProperty("lastDownloadedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long LastDownloadedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadedCount", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int DownloadedCount { get; set; }

        /// <summary>
        /// The only optional field of this record; it may be absent from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceGuId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        /// <summary>
        /// Starts empty; the setter can replace the whole dictionary.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
namespace Context.Api {
    using System = global::System;

    /// <summary>
    /// A download of a file; its handler needs no key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class FileDownloadedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Handles a download of a file: notifies listeners, then lets the store record it.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            // The mapped activity is shared by the event and the store call below.
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            // Raised before the store is updated, as in the other handlers.
            api.OnFileDownloaded(activity);
            // Receives only the mapped activity, with no key and no separate ids.
            activityPersistence.HandleFileDownloaded(activity);
            // Not async, so an exception thrown above reaches the caller directly instead of
            // through this task.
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

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }

        /// <summary>
        /// Same long range as on the other file records.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Size { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSum", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSum { get; set; }

        /// <summary>
        /// Carried as sent; this handler does not change it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastDownloadedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long LastDownloadedTsp { get; set; }

        /// <summary>
        /// Carried as sent; nothing here increments it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("downloadedCount", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int DownloadedCount { get; set; }

        /// <summary>
        /// May be absent or null without failing deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceGuId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        /// <summary>
        /// Unknown download fields are kept here rather than rejected.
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
    /// A file deletion; it mirrors MessageDeletedActivity but calls DeleteFile.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class FileDeletedActivity : ContextSDK.Api.Activities.IBaseActivity
    {
        /// <summary>
        /// Handles a deleted file: notifies listeners, then removes the file from the store.
        /// </summary>
        public global::System.Threading.Tasks.Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextSDK.ContextApi api, ContextSDK.IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : ContextSDK.Model.Persistence.IContextUser
            where TCommunication : ContextSDK.Model.Persistence.IContextCommunication
            where TMessage : ContextSDK.Model.Persistence.IContextMessage
        {
            // Mapping still happens although only listeners use the result.
            var activity = ContextSDK.Utils.ActivityMapper.Map(this);
            // Listeners are told before the store removes the file; if this throws, DeleteFile is
            // not called.
            api.OnFileDeleted(activity);
            // Takes CommunicationGuId and ResourceGuId in that order; none of the file fields are
            // passed.
            activityPersistence.DeleteFile(CommunicationGuId, ResourceGuId);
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

        /// <summary>
        /// Used as the second argument of DeleteFile.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resourceGuId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid ResourceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Text { get; set; }

        /// <summary>
        /// Required like every field except referenceGuId, even though the record itself is a
        /// deletion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("deletedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DeletedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }

        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Size { get; set; }

        [Newtonsoft.Json.JsonProperty("checkSum", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CheckSum { get; set; }

        [Newtonsoft.Json.JsonProperty("lastDownloadedTsp", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long LastDownloadedTsp { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadedCount", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int DownloadedCount { get; set; }

        /// <summary>
        /// Optional; it stays null when the JSON has no referenceGuId.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceGuId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceGuId { get; set; }

        [Newtonsoft.Json.JsonProperty("timestampISO", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimestampISO { get; set; }


        [Newtonsoft.Json.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }

        /// <summary>
        /// Starts as an empty dictionary and is filled only with fields that have no matching
        /// property.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>();
    }
}
