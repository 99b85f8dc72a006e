/*
 * Declares the public surface of the SDK: an event sink with a callback per activity kind plus
 * upload and download progress, and the client contract for login, communications, participants,
 * messages, files, notifications, crypto keys and activity polling. IContext extends IContextApi
 * with a login that can keep its session refreshed and an explicit refresh. Files move either
 * through one call that creates and uploads, or through chunk-level calls for metadata, chunk
 * lists, single chunks and a download confirmation. Activities are fetched incrementally, keyed by
 * a timestamp or by the last seen activity Guid.
 */
using ContextSDK.Api.Activities;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using ContextSDK.Model.Persistence;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ContextSDK
{
    /// <summary>
    /// Each event arrives as its own typed activity object; the two progress callbacks at the end
    /// take progress objects instead.
    /// </summary>
    public interface ICompleteContextEventSink
    {
        void HandleCommunicationCreated(CommunicationCreatedActivity communicationCreatedActivity);

        void HandleCommunicationDeleted(CommunicationDeletedActivity communicationDeletedActivity);

        void HandleCommunicationChanged(CommunicationChangedActivity communicationChangedActivity);

        void HandleSmsNotificationSent(SmsNotificationSentActivity smsNotificationSentActivity);

        void HandleEmailNotificationSent(EmailNotificationSentActivity emailNotificationSentActivity);

        void HandleParticipantJoined(ParticipantJoinedActivity participantJoinedActivity);

        void HandleParticipantLeft(ParticipantLeftActivity participantLeftActivity);

        void HandleParticipantUpdated(ParticipantUpdatedActivity participantUpdatedActivity);

        void HandleMessageCreated(MessageCreatedActivity messageCreatedActivity);

        void HandleMessageDeleted(MessageDeletedActivity messageDeletedActivity);

        void HandleFileCreated(FileCreatedActivity fileCreatedActivity);

        void HandleFileDeleted(FileDeletedActivity fileDeletedActivity);

        void HandleFileUploaded(FileUploadedActivity fileUploadedActivity);

        void HandleFileDownloaded(FileDownloadedActivity fileDownloadedActivity);

        void HandleLogCreated(LogActivity logActivity);

        void HandleFileUploadProgress(FileUploadedProgress fileUploadedProgress);

        void HandleFileDownloadProgress(FileDownloadProgress fileDownloadProgress);
    }

    /// <summary>
    /// Adds a LoginAsync overload with an autoRefresh flag; both overloads return a Guid.
    /// </summary>
    public interface IContext : IContextApi
    {
        Task<Guid> LoginAsync(string userName, string password, bool autoRefresh);

        /// <summary>
        /// Takes no arguments, so it works from session state held by the implementation.
        /// </summary>
        Task RefreshAsync();
    }

    public interface IContextApi
    {
        Task<Guid> LoginAsync(string userName, string password);

        /// <summary>
        /// Returns the new file's Guid in one step, whereas the chunked methods below need that
        /// Guid passed in.
        /// </summary>
        Task<Guid> CreateFileAndUploadToCommunicationAsync(Guid communicationGuid,
            CreateMessageWithFileModel createMessageWithFileModel);

        Task UploadFileChunkedAsync(Guid communicationGuid, Guid fileGuid, string filePath);

        Task DownloadFileChunkedAsync(Guid communicationGuid, Guid fileGuid, string targetFilePath);

        /// <summary>
        /// Returns the key as a string; the nullable Guid lets callers pass no communication at
        /// all.
        /// </summary>
        Task<string> GetOrRequestCryptoKeyAsync(Guid? communicationGuid);

        /// <summary>
        /// The result is a nullable Guid, so callers must handle null instead of assuming a new
        /// identifier.
        /// </summary>
        Task<Guid?> CreateNewCryptoKeysForNewCommunication();

        Task<ApiStatus> GetApiStatusAsync();

        /// <summary>
        /// Length is optional; passing null leaves the length up to the implementation.
        /// </summary>
        Task<string> GetGeneratedPasswordAsync(int? length = null);

        Task<List<object>> GetStatisticsAsync(DateTime from, DateTime to, bool extended);

        Task<string> GetFormattedPhoneNumberAsync(string phoneNumber);

        /// <summary>
        /// The two overloads differ only in cursor, a nullable timestamp or the last seen activity
        /// Guid; a bare null argument is ambiguous between them and needs a cast.
        /// </summary>
        Task<List<ActivityBase>> GetActivitiesAsync(long? lastRequestTimestamp);

        Task<List<ActivityBase>> GetActivitiesAsync(Guid? lastGuid);

        /// <summary>
        /// Returns a list even though it looks up a single activity by Guid.
        /// </summary>
        Task<List<ActivityBase>> GetActivityAsync(Guid activityGuid);

        Task<int> GetActivityCountAsync(long? lastTsp);

        Task NotifyByEmailAsync(Guid communicationGuid, Guid participantGuid, string email,
            string mailText, EmailNotificationTemplateType mailTemplateType,
            NotificationLinkType notificationLinkType);

        Task NotifyBySmsAsync(Guid communicationGuid, Guid participantGuid, string smsText,
            NotificationLinkType notificationLinkType);

        Task SendSmsAsync(string phoneNumber, string text);

        Task<FileMetaData> GetFileMetaDataAsync(Guid fileResourceGuid);

        Task<FileChunksMetaData> GetFileChunksAsync(Guid fileResourceGuid);

        /// <summary>
        /// Writes into the caller's stream instead of returning data; the checksum is optional and
        /// defaults to null.
        /// </summary>
        Task DownloadChunkAsync(Stream downloadedData, Guid communicationGuid, Guid fileResourceGuid, Guid chunkGuid, string chunkCheckSum = null);

        /// <summary>
        /// The caller passes the chunk's position and the total chunk count, along with the
        /// encryptedFileName value.
        /// </summary>
        Task UploadChunkAsync(Guid communicationGuid, Guid fileResourceGuid, MemoryStream chunkData,
            int currentChunkNumber, int numberOfChunks, string encryptedFileName);

        Task ConfirmDownloadSuccessfulAsync(Guid fileResourceGuid);

        Task<List<ContextCommunication>> GetCommunicationsAsync();

        Task<Guid> CreateCommunicationAsync(CreateCommunicationModel createCommunicationModel);

        Task DeleteCommunicationAsync(Guid communicationGuid);

        Task UpdateCommunicationAsync(Guid communicationGuid, ContextCommunicationUpdateModel model);

        Task<EndOfLifeTimeModel> GetCommunicationDeletionDateTimeAsync(Guid communicationGuid);

        Task<List<Guid>> GetKnownCommunicationsAsync();

        /// <summary>
        /// A null lastActivityGuid leaves the starting point to the implementation.
        /// </summary>
        Task<List<ActivityBase>> GetActivitiesForCommunicationAsync(Guid communicationGuid, Guid? lastActivityGuid);

        Task<int> GetCountActivitiesForCommunicationAsync(Guid communicationGuid, Guid? lastGuidToCountFrom);

        Task<List<Guid>> GetFilesInCommunicationAsync(Guid communicationGuid);

        Task<Guid> CreateFileMetaDataForCommunicationAsync(Guid communicationGuid,
            string localFilePath, string fileDisplayName, string message);

        Task RemoveFileFromCommunicationAsync(Guid communicationGuid, Guid fileResourceGuid);

        Task<List<Guid>> GetMessagesInCommunicationAsync(Guid communicationGuid);

        Task<Guid> AddMessageToCommunicationAsync(Guid communicationGuid, CreateMessageModel createMessageModel,
            Guid? parentMessageGuid = null);

        Task RemoveMessageFromCommunicationAsync(Guid communicationGuid, Guid messageResourceGuid);

        Task<List<Guid>> GetParticipantsInCommunicationAsync(Guid communicationGuid);

        Task AddParticipantToCommunicationAsync(Guid communicationGuid, Guid participantGuid,
            bool sendEmailNotification);

        Task RemoveParticipantFromCommunicationAsync(Guid communicationGuid, Guid participantGuid);

        Task<MessageModel> GetMessageAsync(Guid messageResourceGuid);

        Task<List<ParticipantModel>> GetKnownParticipantsAsync();

        Task<CreateParticipantResultModel> CreateParticipantAsync(CreateParticipantModel createParticipantModel);

        Task<ParticipantModel> GetParticipantAsync(Guid participantGuid);

        Task UpdateParticipantAsync(Guid participantGuid, ParticipantUpdateModel model);

        Task VerifyCodeToUpdateParticipantAsync(Guid participantGuid, string code);

        /// <summary>
        /// All three criteria default to null, so callers can pass any subset by name.
        /// </summary>
        Task<FindParticipantResultModel> FindParticipantAsync(string username = null, string email = null,
            string phoneNumber = null);
    }
}
