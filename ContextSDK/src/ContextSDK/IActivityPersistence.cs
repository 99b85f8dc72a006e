/*
 * Lets a caller plug their own storage into activity handling: lookup and creation of users,
 * communications and messages, a handler for each change type, and a stored refresh timestamp.
 * Methods dealing with communication, message and file content receive a crypto key string, and
 * some of them are asynchronous while others are synchronous.
 */
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using ContextSDK.Model.Persistence;
using System;
using System.Threading.Tasks;

namespace ContextSDK
{
    public interface IActivityPersistence<TUser, TCommunication, TMessage>
         where TUser : IContextUser
         where TCommunication : IContextCommunication
         where TMessage : IContextMessage
    {
        TUser GetUser(Guid participantGuId);

        TUser CreateUser(ParticipantModel responseParticipantModel);

        /// <summary>
        /// Takes the whole activity, not a user object, so the store reads the changes from it.
        /// </summary>
        void UpdateUser(ParticipantUpdatedActivity participantUpdatedActivity);

        TCommunication GetCommunication(Guid communicationGuId);

        Task<TCommunication> CreateCommunicationAsync(CommunicationCreatedActivity communicationCreatedActivity, string cryptoKey);

        Task UpdateCommunicationChangedAsync(CommunicationChangedActivity communicationChangedActivity, string cryptoKey);

        void DeleteCommunication(Guid communicationGuId);

        void AddUserToCommunication(TUser user, TCommunication communication);

        void AddMessageToCommunication(Guid communicationGuId, TMessage message);

        Task AddFileToCommunicationAsync(Guid communicationGuId, FileUploadedActivity file, string cryptoKey);

        void RemoveParticipantFromCommunication(Guid communicationGuId, Guid participantGuId);

        TMessage GetMessage(Guid resourceGuid);

        Task<TMessage> CreateNewMessageAsync(MessageCreatedActivity messageCreatedActivity, string cryptoKey);

        void DeleteMessage(Guid communicationGuId, Guid messageResourceGuid);

        Task CreateFileMetaData(FileCreatedActivity fileCreatedActivity, string cryptoKey);

        void DeleteFile(Guid communicationGuId, Guid fileGuid);

        void HandleFileDownloaded(FileDownloadedActivity fileDownloadedActivity);

        void CreateActivityLog(LogActivity logActivity);

        /// <summary>
        /// The nullable long matches GetActivitiesAsync(long?), so the stored value can serve as
        /// the polling cursor.
        /// </summary>
        long? GetLastRefreshTimestamp();

        void SetLastRefreshTimestamp(long? timestamp);
    }
}
