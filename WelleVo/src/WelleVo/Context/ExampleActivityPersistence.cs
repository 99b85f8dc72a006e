/*
 * Keeps users, communications and messages in three in-memory lists and applies incoming
 * activities to them. Create and update calls decrypt the encrypted title and text fields with the
 * passed crypto key and build local entities through the nested ContextModelMapper; lookups are
 * linear searches by Guid. A message is stored twice, in the flat Messages list and in its
 * communication's Messages list, so message and file deletes remove it from both. Joining a
 * communication also writes a system message. The last refresh timestamp sits in a field and, like
 * the lists, lasts only as long as the process.
 */
using ContextSDK;
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WelleVo.Context
{
    /// <summary>
    /// Example <see cref="IActivityPersistence"/> implementation.
    /// 
    /// We make this very simple and just store everything in memory.
    /// 
    /// Keep in mind you have to persist data somewhere, or you won't 
    /// be able to perform Context operations at all.
    /// 
    /// You could use databases, or simpler variants like Sqlite, LiteDB ...
    /// </summary>
    public class ExampleActivityPersistence : IActivityPersistence<MyUser, MyCommunication, MyMessage>
    {
        /// <summary>
        /// These lists are the whole store and are exposed directly. None of the methods that
        /// append to them checks for an existing entry with the same Guid.
        /// </summary>
        public List<MyUser> Users { get; } = new List<MyUser>();
        public List<MyCommunication> Communications { get; } = new List<MyCommunication>();
        public List<MyMessage> Messages { get; } = new List<MyMessage>();

        #region Participants
        // Get a User using the ParticipantGuId
        public MyUser GetUser(Guid participantGuId)
        {
            // Returns null when no user has this Guid, and the first match if several do.
            return this.Users.FirstOrDefault(
                    c => c.Guid == participantGuId
                );
        }

        // Create a User
        public MyUser CreateUser(ParticipantModel responseParticipantModel)
        {
            // The new user is appended even if one with the same Guid exists; in that case GetUser
            // keeps returning the older entry.
            var user = ContextModelMapper.Map(responseParticipantModel);
            Users.Add(user);
            return user;
        }

        public void UpdateUser(ParticipantUpdatedActivity participantUpdatedActivity)
        {
            // An unknown participant gives null here, and the first assignment below then throws
            // NullReferenceException.
            var currentRelatedUser = GetUser(participantUpdatedActivity.ParticipantGuId);

            currentRelatedUser.Email = participantUpdatedActivity.Mail;
            currentRelatedUser.DisplayName = participantUpdatedActivity.DisplayName;
            currentRelatedUser.MobilePhone = participantUpdatedActivity.MobilePhone;
            // DisplayName is written twice, and this later value from ParticipantName is the one
            // that stays.
            currentRelatedUser.DisplayName = participantUpdatedActivity.ParticipantName;
        }
        #endregion

        #region Communications


        // Get a Communication using the CommunicationGuId
        public MyCommunication GetCommunication(Guid communicationGuId)
        {
            // Simply use the Id to get the matching Communication
            return this.Communications.FirstOrDefault(
                    c => c.Guid == communicationGuId
                );
        }

        // Create a Communication
        public async Task<MyCommunication> CreateCommunicationAsync(CommunicationCreatedActivity communicationCreatedActivity, string cryptoKey)
        {
            // The mapper catches decryption failures and keeps empty strings, so a bad key still
            // yields a communication with empty title and description.
            var communication = await ContextModelMapper.MapAsync(communicationCreatedActivity, cryptoKey);
            Communications.Add(communication);
            return communication;
        }

        public async Task UpdateCommunicationChangedAsync(CommunicationChangedActivity communicationChangedActivity, string cryptoKey)
        {
            // Both fields are decrypted before the lookup, so if decryption throws, the exception
            // reaches the caller and no field is changed. An unknown Guid makes the assignments
            // below throw NullReferenceException.
            var decryptedTitle = await CryptoUtils.DecryptSmallStringAsync(communicationChangedActivity.Title, cryptoKey);
            var decryptedDescription = await CryptoUtils.DecryptSmallStringAsync(communicationChangedActivity.Text, cryptoKey);
            var currentRelatedCommunication = GetCommunication(communicationChangedActivity.CommunicationGuId);
            currentRelatedCommunication.Deleted = communicationChangedActivity.Deleted;
            currentRelatedCommunication.ReadOnly = communicationChangedActivity.ReadOnly;
            currentRelatedCommunication.LifeTime = communicationChangedActivity.Lifetime;
            // Map reads the value as milliseconds since the Unix epoch and converts it to local
            // time.
            currentRelatedCommunication.DeletedTimestamp = ContextModelMapper.Map(communicationChangedActivity.DeletedTsp);
            currentRelatedCommunication.Title = decryptedTitle;
            currentRelatedCommunication.Description = decryptedDescription;
        }

        public void DeleteCommunication(Guid communicationGuId)
        {
            // An unknown Guid is a no-op, and SingleOrDefault throws if two communications share
            // the Guid. The communication's messages remain in the flat Messages list.
            var communication = Communications.SingleOrDefault(c => c.Guid == communicationGuId);
            if (communication != null)
                Communications.Remove(communication);
        }

        public void AddUserToCommunication(MyUser user, MyCommunication communication)
        {
            // A null communication is ignored, but a null user throws when its Guid is read below.
            if (communication == null)
                return;

            // Participants are matched by Guid, so this method adds a user at most once. The
            // user's own Communications list is left unchanged.
            if (!communication.Participants.Select(p => p.Guid).Contains(user.Guid))
                communication.Participants.Add(user);

            // The join message is written even when the user was already a participant, so each
            // call adds one more.
            AddSystemMessage(SystemMessageType.ParticipantJoined, communication.Guid, user.Guid);
        }
        public void AddMessageToCommunication(Guid communicationGuId, MyMessage message)
        {
            // An unknown communication drops the message silently, and duplicate communication
            // Guids make SingleOrDefault throw.
            var communication = Communications.SingleOrDefault(c => c.Guid == communicationGuId);
            if (communication == null)
                return;

            // An existing back-reference is kept, so only unlinked messages, such as fresh system
            // messages, get pointed at this communication.
            if (message.CommunicationModel == null)
            {
                message.CommunicationModel = communication;
            }

            // The Contains check stops the same message being listed twice in one communication.
            if (!communication.Messages.Contains(message))
                communication.Messages.Add(message);
        }
        public async Task AddFileToCommunicationAsync(Guid communicationGuId, FileUploadedActivity file, string cryptoKey)
        {
            // A null Text skips decryption and yields an empty display name; an exception from
            // decryption propagates to the caller.
            var decryptedFileDisplayName = file.Text == null ? "" : await CryptoUtils.DecryptSmallStringAsync(file.Text, cryptoKey);
            var messageCreator = Users.SingleOrDefault(u => u.Guid == file.ParticipantGuId);
            var communication = Communications.SingleOrDefault(c => c.Guid == communicationGuId);
            // The resource Guid becomes the identity, so GetMessage, DeleteFile and
            // HandleFileDownloaded can find the file later. Creator and CommunicationModel are
            // null when their Guids match nothing.
            var message = new MyMessage() { Guid = file.ResourceGuId, CreatedActivityGuid = file.Guid, Size = file.Size, IsFile = true, ReadTimestamp = null, SystemMessage = false, Creator = messageCreator, Content = decryptedFileDisplayName, CommunicationModel = communication, FileDisplayName = file.DisplayName, CreatedDateTimeOffset = DateTimeOffset.UtcNow, ChangedDateTimeOffset = DateTimeOffset.UtcNow };
            // The message is added to the flat list even without a matching communication. The
            // communication's list is appended without the Contains check that
            // AddMessageToCommunication uses.
            Messages.Add(message);
            communication?.Messages.Add(message);
        }

        public void RemoveParticipantFromCommunication(Guid communicationGuId, Guid participantGuId)
        {
            // If either lookup returns null, the removals below throw NullReferenceException.
            // Removing an item that is not in a list is a no-op.
            var communication = GetCommunication(communicationGuId);
            var participant = GetUser(participantGuId);

            communication.Participants.Remove(participant);
            participant.Communications.Remove(communication);
        }

        #endregion

        #region Messages
        // Get Messages using the ResourceGuId
        public MyMessage GetMessage(Guid resourceGuid)
        {
            // Returns null when absent, but, unlike GetUser and GetCommunication, throws
            // InvalidOperationException if two messages share the Guid.
            return this.Messages.SingleOrDefault(
                     m => m.Guid == resourceGuid
                );
        }

        // Create a message
        public async Task<MyMessage> CreateNewMessageAsync(MessageCreatedActivity messageCreatedActivity, string cryptoKey)
        {
            // A null creator is passed through to the mapper. A null communication throws at the
            // second Add below, after the message is already in the flat list.
            var communication = GetCommunication(messageCreatedActivity.CommunicationGuId);
            var messageCreator = GetUser(messageCreatedActivity.ParticipantGuId);

            // Decryption failures leave Content empty instead of throwing.
            var exampleMessage = await ContextModelMapper.MapAsync(messageCreatedActivity, cryptoKey, communication, messageCreator);

            Messages.Add(exampleMessage);

            communication.Messages.Add(exampleMessage);
            return exampleMessage;
        }

        public void DeleteMessage(Guid communicationGuId, Guid messageResourceGuid)
        {
            // A null message, or one without a CommunicationModel, throws on the second removal
            // after the first has already run.
            var message = GetMessage(messageResourceGuid);

            Messages.Remove(message);
            message.CommunicationModel.Messages.Remove(message);
        }

        public Task CreateFileMetaData(FileCreatedActivity fileCreatedActivity, string cryptoKey)
        {
            // Completes at once without touching any list. Files enter the store as messages
            // through AddFileToCommunicationAsync.
            return Task.CompletedTask;
        }

        public void DeleteFile(Guid communicationGuId, Guid fileGuid)
        {
            // Files are messages keyed by resource Guid, so this follows DeleteMessage step for
            // step, with the same null cases.
            var message = GetMessage(fileGuid);

            Messages.Remove(message);
            message.CommunicationModel.Messages.Remove(message);
        }

        public void HandleFileDownloaded(FileDownloadedActivity fileDownloadedActivity)
        {
            // An unknown file makes the Add below throw. An unknown user adds null to
            // DownloadedBy, and each repeat download adds the user again.
            var downloadedFile = GetMessage(fileDownloadedActivity.ResourceGuId);

            var fileDownloader = GetUser(fileDownloadedActivity.ParticipantGuId);

            downloadedFile.DownloadedBy.Add(fileDownloader);
        }
        #endregion

        #region Log
        /// <summary>
        /// Log activities go only to the console and are not stored in any list.
        /// </summary>
        public void CreateActivityLog(LogActivity logActivity)
        {
            //Write log msg to Console
            Console.WriteLine("LogActivity: [" + logActivity.MsgCode + "] " + logActivity.MsgText);
        }
        #endregion


        /// <summary>
        /// Held only in memory, so it is null after every start; the getter and setter pass it
        /// through unchanged.
        /// </summary>
        private long? lastRefreshTimestamp;

        public long? GetLastRefreshTimestamp()
        {
            return lastRefreshTimestamp;
        }

        public void SetLastRefreshTimestamp(long? timestamp)
        {
            lastRefreshTimestamp = timestamp;
        }

        private void AddSystemMessage(SystemMessageType messageType, Guid communicationGuid, Guid participantGuid)
        {
            // Content is the enum name after a fixed prefix; for example, ParticipantJoined gives
            // "Systemnachricht: ParticipantJoined". No Guid or timestamps are set on this message.
            var participant = GetUser(participantGuid);

            var mm = new MyMessage()
            {
                Content = $"Systemnachricht: {messageType}",
                SystemMessage = true,
                Creator = participant
            };

            // The message is added to the flat list first, so it stays there even when the
            // communication Guid matches nothing.
            Messages.Add(mm);

            AddMessageToCommunication(communicationGuid, mm);
        }






        /// <summary>
        /// In this class all the database operations will be mapped from activitySDK entities to local entities
        /// </summary>
        public static class ContextModelMapper
        {
            /// <summary>
            /// Maps a SDK Message to a local entity
            /// </summary>
            /// <param name="messageCreatedActivity"></param>
            /// <param name="cryptoKey"></param>
            /// <returns></returns>
            public static async Task<MyMessage> MapAsync(MessageCreatedActivity messageCreatedActivity, string cryptoKey, MyCommunication communication, MyUser creator)
            {
                // The empty string is the fallback, because any exception from decryption is
                // caught and discarded.
                var decryptedText = "";
                try
                {
                    decryptedText = await CryptoUtils.DecryptSmallStringAsync(messageCreatedActivity.Text, cryptoKey);
                }
                catch (Exception)
                {
                }

                // The resource Guid becomes the message identity that GetMessage and DeleteMessage
                // look up later.
                return new MyMessage
                {
                    Guid = messageCreatedActivity.ResourceGuId,
                    Content = decryptedText,
                    CreatedActivityGuid = messageCreatedActivity.Guid,
                    Creator = creator,
                    CommunicationModel = communication,
                    FileDisplayName = null,
                    DeletedTimestamp = null,
                    SystemMessage = false,
                    ParentMessage = null,
                    Size = null,
                    IsFile = false, 
                    ReadTimestamp = null,
                    CreatedDateTimeOffset = DateTimeOffset.UtcNow, ChangedDateTimeOffset = DateTimeOffset.UtcNow
                };
            }

            /// <summary>
            /// Maps a SDK Communication to a local entity
            /// </summary>
            /// <param name="communicationCreatedActivity"></param>
            /// <param name="cryptoKey"></param>
            /// <returns></returns>
            public static async Task<MyCommunication> MapAsync(CommunicationCreatedActivity communicationCreatedActivity, string cryptoKey)
            {
                var decryptedTitle = "";
                var decryptedDescription = "";
                // Title and description share one try block. A failing title leaves both empty,
                // while a failing description keeps the title that was already decrypted.
                try
                {
                    decryptedTitle = await CryptoUtils.DecryptSmallStringAsync(communicationCreatedActivity.Title, cryptoKey);
                    decryptedDescription = communicationCreatedActivity.Text == null ? "" : await CryptoUtils.DecryptSmallStringAsync(communicationCreatedActivity.Text, cryptoKey);
                }
                catch (Exception)
                {
                }

                // EndOfLifeTimeTsp goes through the non-nullable Map, so a value of 0 becomes the
                // epoch in local time rather than null.
                return new MyCommunication
                {
                    Guid = communicationCreatedActivity.CommunicationGuId,
                    Title = decryptedTitle,
                    Description = decryptedDescription,
                    ReadOnly = communicationCreatedActivity.ReadOnly,
                    Deleted = communicationCreatedActivity.Deleted,
                    LifeTime = communicationCreatedActivity.Lifetime,
                    EndOfLifeTimeTimestamp = Map(communicationCreatedActivity.EndOfLifeTimeTsp),
                    InvitationsAllowedBy = communicationCreatedActivity.AllowedToInvite,
                    DeletedTimestamp = Map(communicationCreatedActivity.DeletedTsp),
                    CreatedDateTimeOffset = DateTimeOffset.UtcNow,
                    ChangedDateTimeOffset = DateTimeOffset.UtcNow
                };
            }


            /// <summary>
            /// Maps a SDK Participant to a local entity
            /// </summary>
            /// <param name="responseParticipantModel"></param>
            /// <returns></returns>
            public static MyUser Map(ParticipantModel responseParticipantModel)
            {
                // The signature arrives as bytes and is decoded as UTF-8; for example, bytes 0x48
                // 0x69 give "Hi". A null or empty array gives "" because null?.Length > 0 is
                // false.
                var mailSignature = responseParticipantModel.MailSignature?.Length > 0 ? Encoding.UTF8.GetString(responseParticipantModel.MailSignature) : "";

                // The created and changed times are set to now, not taken from the model.
                return new MyUser
                {
                    Guid = responseParticipantModel.ParticipantGuId,
                    Username = responseParticipantModel.Username,
                    Salutation = responseParticipantModel.Salutation,
                    PreTitle = responseParticipantModel.PreTitle,
                    Firstname = responseParticipantModel.Firstname,
                    Lastname = responseParticipantModel.Lastname,
                    PostTitle = responseParticipantModel.PostTitle,
                    DisplayName = responseParticipantModel.DisplayName,
                    Initials = responseParticipantModel.Initials,
                    Email = responseParticipantModel.Email,
                    MobilePhone = responseParticipantModel.MobilePhone,
                    Street = responseParticipantModel.Street,
                    Zipcode = responseParticipantModel.Zipcode,
                    Location = responseParticipantModel.Location,
                    VatId = responseParticipantModel.VatId,
                    ContactName = responseParticipantModel.ContactName,
                    Language = responseParticipantModel.Language,
                    Country = responseParticipantModel.Country,
                    Role = responseParticipantModel.Role,
                    LegalEntity = responseParticipantModel.LegalEntity,
                    MailSignature = mailSignature,
                    CreatedDateTimeOffset = DateTimeOffset.UtcNow,
                    ChangedDateTimeOffset = DateTimeOffset.UtcNow
                };
            }

            /// <summary>
            /// Maps a unix timestamp to a local DateTime
            /// </summary>
            /// <param name="unixTimestamp"></param>
            /// <returns></returns>
            public static DateTime Map(long unixTimestamp)
            {
                // The input is milliseconds since the Unix epoch; for example, 86400000 is one day
                // after it. Values outside the DateTimeOffset range throw
                // ArgumentOutOfRangeException.
                DateTimeOffset epochTimestamp = DateTimeOffset.FromUnixTimeMilliseconds(unixTimestamp);
                // The time is shifted to the machine's local zone and the offset is dropped,
                // leaving a DateTime of Unspecified kind.
                return epochTimestamp.ToLocalTime().DateTime;
            }

            /// <summary>
            /// Maps a unix timestamp to a local DateTime
            /// </summary>
            /// <param name="unixTimestamp"></param>
            /// <returns></returns>
            public static DateTime? Map(long? unixTimestamp)
            {
                // Null and 0 both give null (the default for DateTime?), so a timestamp exactly at
                // the epoch cannot be expressed.
                if (unixTimestamp == null || unixTimestamp == 0)
                    return default;

                var epochTimestamp = DateTimeOffset.FromUnixTimeMilliseconds((long)unixTimestamp);
                return epochTimestamp.ToLocalTime().DateTime;
            }

        }
    }
}
