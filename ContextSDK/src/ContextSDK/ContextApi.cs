using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using ContextSDK.Model.Configuration;
using ContextSDK.Utils;
using static Context.Api.StreamExtensions;
using ChunkModel = Context.Api.ChunkModel;
using ContextApiException = Context.Api.ContextApiException;
using ErrorModel = Context.Api.ErrorModel;
using FileParameter = Context.Api.FileParameter;
using FileResponse = Context.Api.FileResponse;
using FileUploadedProgress = ContextSDK.Model.Activities.FileUploadedProgress;
using GetTokenModel = Context.Api.GetTokenModel;
using KeyModel = Context.Api.KeyModel;
using ResponseGetToken = Context.Api.ResponseGetToken;
using ResponseKeyModel = Context.Api.ResponseKeyModel;
using ResponseModel = Context.Api.ResponseModel;
using SmsModel = Context.Api.SmsModel;
using ValidationModel = Context.Api.ValidationModel;
using VerificationCodeModel = Context.Api.VerificationCodeModel;

namespace ContextSDK
{
    /// <summary>
    ///     Provides methods to interact with the Context API.
    /// </summary>
    public class ContextApi : Context.Api.MarshalByRefLifeMgmt, IContextApi
    {
        /// <summary>
        /// This is static, so every ContextApi instance in the process shares one cache of
        /// decrypted communication keys, keyed by communication guid. Nothing shown here ever
        /// removes an entry, so a key stays cached for the life of the process, even after logout
        /// or Dispose.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, string> DecryptedCryptoKeys = new ConcurrentDictionary<Guid, string>();
        private LoginModel _loginModel;
        private DateTime _loginTokenExpiresAt;

        private readonly List<ICompleteContextEventSink> _eventSinks = new List<ICompleteContextEventSink>();
        /// <summary>
        /// This is also static, so a single 2048-bit RSA pair serves all instances. Its public half
        /// goes with every key request, and the server's reply can only be decrypted by this same
        /// in-memory private key.
        /// </summary>
        private static readonly RSA Rsa = CryptoUtils.CreatePlatformDependendRSA(CryptoUtils.RSA_KEY_SIZE_IN_BITS);

        internal Context.Api.Client Client { get; private set; }

        /// <summary>
        ///     The API configuration.
        /// </summary>
        public ContextApiConfiguration ContextApiConfiguration { get; set; }

        /// <summary>
        ///     The <see cref="Guid" /> of the currently logged in user.
        /// </summary>
        public Guid CurrentLoggedInUserId { get; private set; }

        /// <summary>
        ///     Timestamp of the last request for a new Api token.
        /// </summary>
        public DateTime LastApiTokenRequest { get; private set; }

        /// <summary>
        ///     The events as defined through <see cref="EventHandlerManager"/>.
        /// </summary>
        public EventHandlerManager Events { get; private set; } = new EventHandlerManager();

        /// <summary>
        ///     Instantiates a new <see cref="ContextApi" />,
        ///     using the specified configuration.
        /// </summary>
        /// <param name="contextApiConfiguration">
        ///     <see cref="ContextApiConfiguration" />
        /// </param>
        public ContextApi(ContextApiConfiguration contextApiConfiguration)
        {
            ContextApiConfiguration = contextApiConfiguration;
            Client = Api.ClientFactory.GetClient(contextApiConfiguration.ApiUri, contextApiConfiguration.ApiKey);
        }


        #region Activities

        internal void OnCommunicationCreated(CommunicationCreatedActivity communicationCreatedActivity)
        {
            // Registered sinks are called first, in registration order, then the Events handlers.
            // An exception from one sink stops the sinks after it and the Events call.
            foreach (var sink in _eventSinks)
            {
                sink.HandleCommunicationCreated(communicationCreatedActivity);
            }

            Events.OnCommunicationCreated(communicationCreatedActivity);
        }

        internal void OnCommunicationDeleted(CommunicationDeletedActivity communicationDeletedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleCommunicationDeleted(communicationDeletedActivity);
            }

            Events.OnCommunicationDeleted(communicationDeletedActivity);
        }

        internal void OnCommunicationChanged(CommunicationChangedActivity communicationChangedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleCommunicationChanged(communicationChangedActivity);
            }

            Events.OnCommunicationChanged(communicationChangedActivity);
        }

        internal void OnSmsNotificationSent(SmsNotificationSentActivity smsNotificationSentActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleSmsNotificationSent(smsNotificationSentActivity);
            }

            Events.OnSmsNotificationSent(smsNotificationSentActivity);
        }

        internal void OnEmailNotificationSent(EmailNotificationSentActivity emailNotificationSentActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleEmailNotificationSent(emailNotificationSentActivity);
            }

            Events.OnEmailNotificationSent(emailNotificationSentActivity);
        }

        internal void OnParticipantJoined(ParticipantJoinedActivity participantJoinedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleParticipantJoined(participantJoinedActivity);
            }

            Events.OnParticipantJoined(participantJoinedActivity);
        }

        internal void OnParticipantLeft(ParticipantLeftActivity participantLeftActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleParticipantLeft(participantLeftActivity);
            }

            Events.OnParticipantLeft(participantLeftActivity);
        }

        internal void OnParticipantUpdated(ParticipantUpdatedActivity participantUpdatedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleParticipantUpdated(participantUpdatedActivity);
            }

            Events.OnParticipantUpdated(participantUpdatedActivity);
        }

        internal void OnMessageCreated(MessageCreatedActivity messageCreatedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleMessageCreated(messageCreatedActivity);
            }

            Events.OnMessageCreated(messageCreatedActivity);
        }

        internal void OnMessageDeleted(MessageDeletedActivity messageDeletedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleMessageDeleted(messageDeletedActivity);
            }

            Events.OnMessageDeleted(messageDeletedActivity);
        }


        internal void OnFileCreated(FileCreatedActivity fileCreatedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileCreated(fileCreatedActivity);
            }

            Events.OnFileCreated(fileCreatedActivity);
        }

        internal void OnFileDeleted(FileDeletedActivity fileDeletedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileDeleted(fileDeletedActivity);
            }

            Events.OnFileDeleted(fileDeletedActivity);
        }

        internal void OnFileUploaded(FileUploadedActivity fileUploadedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileUploaded(fileUploadedActivity);
            }

            Events.OnFileUploaded(fileUploadedActivity);
        }

        internal void OnFileDownloaded(FileDownloadedActivity fileDownloadedActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileDownloaded(fileDownloadedActivity);
            }

            Events.OnFileDownloaded(fileDownloadedActivity);
        }

        internal void OnLogCreated(LogActivity logActivity)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleLogCreated(logActivity);
            }

            Events.OnLogCreated(logActivity);
        }

        internal void OnFileUploadProgress(FileUploadedProgress fileUploadedProgress)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileUploadProgress(fileUploadedProgress);
            }

            Events.OnFileUploadProgress(fileUploadedProgress);
        }

        internal void OnFileDownloadProgress(FileDownloadProgress fileDownloadProgress)
        {
            foreach (var sink in _eventSinks)
            {
                sink.HandleFileDownloadProgress(fileDownloadProgress);
            }

            Events.OnFileDownloadProgress(fileDownloadProgress);
        }

        /// <summary>
        ///     Registers the specified <see cref="ICompleteContextEventSink" />.
        /// </summary>
        /// <param name="contextEventSink"><see cref="ICompleteContextEventSink" /></param>
        public void AddEventSink(ICompleteContextEventSink contextEventSink)
        {
            // Duplicates are detected with List.Contains, which uses Equals, so the same sink is
            // never called twice for one activity.
            if (!_eventSinks.Contains(contextEventSink))
            {
                _eventSinks.Add(contextEventSink);
            }
        }

        /// <summary>
        ///     Removes ths specified <paramref name="contextEventSink" />.
        /// </summary>
        /// <param name="contextEventSink">The sink previously added by <see cref="AddEventSink" />.</param>
        public void RemoveEventSink(ICompleteContextEventSink contextEventSink)
        {
            if (_eventSinks.Contains(contextEventSink))
            {
                _eventSinks.Remove(contextEventSink);
            }
        }

        #endregion

        /// <summary>
        /// After disposal Client and Events are null. Any later API call or activity dispatch on
        /// this instance then fails.
        /// </summary>
        protected override void Dispose(bool yInDispose)
        {
            base.Dispose(yInDispose);
            Client?.Dispose();
            Client = null;
            Events?.Dispose();
            Events = null;
            _eventSinks.Clear();
        }

        #region User Authentication

        /// <summary>
        ///     Logs the user in with the specified user name and password.
        ///     Should be called before using other SDK methods.
        /// </summary>
        /// <param name="userName">The user name/username.</param>
        /// <param name="password">The user password.</param>
        /// <exception cref="ContextServiceException">The logon failed.</exception>
        public async Task<Guid> LoginAsync(string userName, string password)
        {
            try
            {
                // The credentials are kept in memory so CheckAndHandleRelogin can log in again
                // when the token expires.
                _loginModel = new LoginModel(userName, password);
                var response = await InternalLoginAsync(_loginModel);
                // Expiry is counted from the moment the response arrives. For example, ExpiresIn
                // 3600 means every call made more than one hour after login triggers a new login
                // with the stored credentials.
                _loginTokenExpiresAt = DateTime.Now.AddSeconds(response.ExpiresIn);
                return response.ParticipantGuId;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region File & Chunk Management

        /// <summary>
        ///     Uploads a file to the specified communication using File-, Chunk-Endpoints
        /// </summary>
        /// <param name="communicationGuid">The communication to which the file should be uploaded</param>
        /// <param name="createMessageWithFileModel">Model consisting of file path and upload options</param>
        /// <exception cref="ContextServiceException">Upload failed.</exception>
        public async Task<Guid> CreateFileAndUploadToCommunicationAsync(Guid communicationGuid,
            CreateMessageWithFileModel createMessageWithFileModel)
        {
            try
            {
                await CheckAndHandleRelogin();

                var fileGuid = await CreateFileMetaDataForCommunicationAsync(communicationGuid,
                    createMessageWithFileModel.FilePath, createMessageWithFileModel.FileDisplayName,
                    createMessageWithFileModel.Content);

                await UploadFileChunkedAsync(communicationGuid, fileGuid,
                    createMessageWithFileModel.FilePath);

                return fileGuid;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Uploads a file to the specified communication using File-, Chunk-Endpoints
        /// </summary>
        /// <param name="communicationGuid">The communication to which the file belongs</param>
        /// <param name="fileGuid">The file to upload</param>
        /// <param name="filePath">The file to upload</param>
        /// <exception cref="ContextServiceException">Upload failed.</exception>
        public async Task UploadFileChunkedAsync(Guid communicationGuid, Guid fileGuid, string filePath)
        {
            try
            {
                using (var fileStream = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var fileSize = fileStream.Length;
                    var fileName = Path.GetFileName(fileStream.Name);
                    fileStream.Ctx_Rewind();

                    // The file name is encrypted once with the communication key, and that same
                    // encrypted name goes with every chunk upload.
                    var cryptoKey = await GetOrRequestCryptoKeyAsync(communicationGuid);
                    var encryptedFileName =
                        await CryptoUtils.EncryptSmallStringAsync(fileName, cryptoKey);

                    // The chunk size is capped by configuration, and a file smaller than the cap
                    // goes as a single chunk of its own size. For example, a 10,500,000-byte file
                    // with a cap of 4,194,304 gives a chunk size of 4,194,304. An empty file goes
                    // as one empty chunk.
                    var chunkSize = fileSize > ContextApiConfiguration.MaxFileUploadChunkSizeInBytes
                        ? ContextApiConfiguration.MaxFileUploadChunkSizeInBytes
                        : Math.Max((int) fileSize, 1);

                    // This is a ceiling division. In the example above, 10,500,000 / 4,194,304 =
                    // 2.50 floors to 2, and the non-zero remainder adds one more, so there are 3
                    // chunks.
                    var numberOfChunks = (int) Math.Floor((double) fileSize / chunkSize);
                    if (fileSize % chunkSize != 0 || fileSize == 0)
                    {
                        numberOfChunks++;
                    }

                    // Chunk numbers are 1-based. UploadChunkAsync expects the server to report the
                    // same number back as ProcessedChunks.
                    var currentChunkNumber = 1;
                    var remainingSize = fileStream.Length;

                    while (currentChunkNumber <= numberOfChunks)
                    {
                        var currentChunkSize = chunkSize;

                        // Only the last chunk can be shorter. In the example, chunk 3 holds
                        // 10,500,000 - 2 × 4,194,304 = 2,111,392 bytes.
                        if (currentChunkSize > remainingSize)
                        {
                            currentChunkSize = (int) remainingSize;
                        }

                        using (var chunkPlainDataStream = new MemoryStream())
                        {
                            // Reads continue from the file stream's current position, so chunks
                            // are taken strictly in order and must not be reordered.
                            await chunkPlainDataStream.Ctx_ReadFromAsync(fileStream, currentChunkSize);

                            await UploadChunkAsync(communicationGuid, fileGuid,
                                chunkPlainDataStream, currentChunkNumber, numberOfChunks, encryptedFileName);

                            remainingSize -= currentChunkSize;

                            // Progress is raised after each chunk has been accepted. BytesUploaded
                            // counts plaintext bytes, not the larger encrypted payload.
                            OnFileUploadProgress(new FileUploadedProgress
                            {
                                FileResourceGuid = fileGuid,
                                CountUploadedChunks = currentChunkNumber,
                                CountFileChunks = numberOfChunks,
                                BytesUploaded = fileSize - remainingSize,
                                BytesTotal = fileSize
                            });

                            currentChunkNumber++;
                        }
                    }

                    // A final event with full counts is raised once the loop ends, even though the
                    // last loop iteration already reported the same totals.
                    OnFileUploadProgress(new FileUploadedProgress
                    {
                        FileResourceGuid = fileGuid,
                        CountUploadedChunks = numberOfChunks,
                        CountFileChunks = numberOfChunks,
                        BytesUploaded = fileSize,
                        BytesTotal = fileSize
                    });
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Downloads a file from the specified communication using File- and Chunk-Endpoints
        /// </summary>
        /// <param name="communicationGuid">The communication to which the file belongs</param>
        /// <param name="fileGuid">The file to download</param>
        /// <param name="targetFilePath">Path for where the file will be downloaded</param>
        /// <exception cref="ContextServiceException">Download failed.</exception>
        public async Task DownloadFileChunkedAsync(Guid communicationGuid, Guid fileGuid, string targetFilePath)
        {
            try
            {
                await CheckAndHandleRelogin();

                // FileMode.CreateNew throws if the target already exists, so a download never
                // overwrites an existing file.
                using (var fileStream = System.IO.File.Open(targetFilePath, FileMode.CreateNew))
                {
                    var responseChunkModel = Client.GetChunksAsync(fileGuid).Result;

                    // All decrypted chunks are collected in memory before anything is written. The
                    // file on disk is written only after every chunk has been downloaded and
                    // checked.
                    using (var finishedBytesStream = new MemoryStream())
                    {
                        // Chunks are handled in the order the service lists them. Each chunk's
                        // checksum is checked inside DownloadChunkAsync.
                        foreach (var chunk in responseChunkModel.Chunks)
                        {
                            using (var chunkDataStream = new MemoryStream())
                            {
                                await DownloadChunkAsync(chunkDataStream, communicationGuid, fileGuid, chunk.GuId,
                                    chunk.CheckSum);

                                chunkDataStream.Ctx_Rewind();
                                await chunkDataStream.CopyToAsync(finishedBytesStream);
                            }

                            // The reported progress count is the chunk's SequenceNumber from the
                            // service, not a local counter.
                            OnFileDownloadProgress(new FileDownloadProgress
                            {
                                FileResourceGuid = fileGuid,
                                CountDownloadedChunks = chunk.SequenceNumber,
                                CountFileChunks = responseChunkModel.Chunks.Count
                            });
                        }

                        finishedBytesStream.Ctx_Rewind();
                        await finishedBytesStream.CopyToAsync(fileStream);

                        // Completion is confirmed to the service only after the whole file has
                        // been copied to the target stream.
                        await ConfirmDownloadSuccessfulAsync(fileGuid);
                    }
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Encryption & Decryption

        /// <summary>
        ///     Checks if the CryptoKey has already been decrypted for further use returns it
        ///     Otherwise the key is requested using <see cref="RequestAndStoreEncryptedSharedKeyForCommunicationAsync" />
        /// </summary>
        /// <param name="communicationGuid">The communication for which the key is needed, can be null when creating a new community</param>
        /// <exception cref="ContextServiceException">Getting the CryptoKey failed</exception>
        /// <returns>CryptoKey for further encrypting/decrypting</returns>
        public async Task<string> GetOrRequestCryptoKeyAsync(Guid? communicationGuid)
        {
            string cryptoKey;

            // A null guid asks the server to create keys for a new communication. The key returned
            // belongs to that new id, which this method does not hand back to the caller.
            if (communicationGuid == null)
            {
                communicationGuid = await RequestAndStoreEncryptedSharedKeyForCommunicationAsync(null);
            }
            else if (!DecryptedCryptoKeys.ContainsKey(communicationGuid.Value))
            {
                communicationGuid = await RequestAndStoreEncryptedSharedKeyForCommunicationAsync(communicationGuid);
            }

            // After a successful request the key is present, so TryGetValue only leaves the result
            // null if the request path did not store it.
            DecryptedCryptoKeys.TryGetValue(communicationGuid.Value, out cryptoKey);
            return cryptoKey;
        }

        public async Task<Guid?> CreateNewCryptoKeysForNewCommunication()
        {
            var cryptoKeysForCreatedCommunicationGuid =
                await RequestAndStoreEncryptedSharedKeyForCommunicationAsync(null);

            return cryptoKeysForCreatedCommunicationGuid;
        }


        /// <summary>
        ///     Requests the asymmetrically encrypted CryptoKey for the specified community using the clients public RSA key
        ///     The server generates new CryptoKeys for the specified community if they do not exist already
        ///     The asymmetrically encrypted CryptoKey is decrypted using the clients RSA private key
        ///     The CryptoKey is stored within a local dictionary for the communication
        /// </summary>
        /// <param name="communicationGuid">The communication for which the key is needed, can be null when creating a new community</param>
        /// <exception cref="ContextServiceException">Requesting or storing the CryptoKey failed</exception>
        /// <returns>The guid of the community for which the decrypted key has been retrieved/stored, in a new community has been created when the input is null</returns>
        private async Task<Guid> RequestAndStoreEncryptedSharedKeyForCommunicationAsync(Guid? communicationGuid)
        {
            // The cache is checked again here, so a key already present never causes a second
            // request.
            if (communicationGuid != null && DecryptedCryptoKeys.ContainsKey(communicationGuid.Value))
            {
                return communicationGuid.Value;
            }

            var publicKey = RsaHelper.ExportPublicKey(Rsa);

            // Relogin happens after the public key is exported and before the request, so the key
            // request carries a valid token.
            await CheckAndHandleRelogin();

            var responseKeyModel = Client.GetKeysAsync(new KeyModel
            {
                CommunicationId = communicationGuid,
                PublicKey = publicKey,
            }).Result;

            // Get community id for storing the decrypted CryptoKey
            if (communicationGuid == null)
            {
                // For a new communication, the id generated by the server becomes the cache key.
                communicationGuid = responseKeyModel.CommunicationId;
            }

            // Decrypting the shared symmetrical responseKeyModel using the private Rsa key
            var cryptoKey = DecryptAsymmetrical(responseKeyModel.EncryptedSharedKey);

            // Concurrent requests for the same uncached communication can both reach this line;
            // both bring the same key, so either may be kept.
            DecryptedCryptoKeys[communicationGuid.Value] = cryptoKey;

            return communicationGuid.Value;
        }

        /// <summary>
        ///     Decrypts a Base64 encoded string which has been encrypted using RSA asymmetric PKI encryption
        /// </summary>
        /// <param name="encryptedSharedKey">Base64 encrypted string which should be decrypted from a shared key</param>
        /// <returns>New decrypted string containing the plaintext otherwise null</returns>
        private static string DecryptAsymmetrical(string encryptedSharedKey)
        {
            var cypherTextSharedKey = Convert.FromBase64String(encryptedSharedKey);
            // OAEP with SHA-256 must match the padding the server used to encrypt the shared key
            // for this public key. The decrypted bytes are read as UTF-8 text.
            var plainTextSharedKey = Rsa.Decrypt(cypherTextSharedKey, RSAEncryptionPadding.OaepSHA256);
            return Encoding.UTF8.GetString(plainTextSharedKey);
        }

        #endregion


        #region Activities

        /// <summary>
        ///     Returns the activities within the last <paramref name="lastRequestTimestamp" />.
        /// </summary>
        /// <param name="lastRequestTimestamp">The Timespan in which activities are requested, leave null to get all</param>
        /// <returns></returns>
        public async Task<List<ActivityBase>> GetActivitiesAsync(long? lastRequestTimestamp)
        {
            try
            {
                await CheckAndHandleRelogin();

                var activities = Client.GetAllActivitiesAsync(null, lastRequestTimestamp).Result;
                return ActivityMapper.Map(activities.Activities);
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Returns a list of many activities starting at the specified <paramref name="lastGuid" />
        /// </summary>
        /// <param name="lastGuid">
        ///     The Guid of an activity from which the older ones can be loaded,
        ///     leave null to get youngest activities</param>
        /// <returns></returns>
        public async Task<List<ActivityBase>> GetActivitiesAsync(Guid? lastGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var activities = Client.GetAllActivitiesAsync(lastGuid, null).Result;
                return ActivityMapper.Map(activities.Activities);
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Returns the activity with the specified <paramref name="activityGuid" />.
        /// </summary>
        /// <param name="activityGuid">The Guid of the desired activity</param>
        /// <returns></returns>
        public async Task<List<ActivityBase>> GetActivityAsync(Guid activityGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var activities = Client.GetActivityByIdAsync(activityGuid).Result;
                return ActivityMapper.Map(activities.Activities);
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Counts the activities within the last <paramref name="lastTsp" />
        /// </summary>
        /// <param name="lastTsp">The Timespan in which activities are counted</param>
        /// <returns></returns>
        public async Task<int> GetActivityCountAsync(long? lastTsp)
        {
            try
            {
                await CheckAndHandleRelogin();

                var count = Client.CountActivitiesAsync(null, lastTsp).Result;
                return count.Count;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Notifications


        /// <summary>
        ///     Notifies a specified <paramref name="participantGuid" /> by email.
        /// </summary>
        /// <param name="communicationGuid">The Guid of the communication.</param>
        /// <param name="participantGuid">The Guid of the participant.</param>
        /// <param name="email">The email address of the participant.</param>
        /// <param name="mailText">The text of the mail.</param>
        /// <param name="mailTemplateType">The template type for the email.</param>
        /// <param name="notificationLinkType">The method for creating the link.</param>
        public async Task NotifyByEmailAsync(Guid communicationGuid, Guid participantGuid, string email, string mailText,
            EmailNotificationTemplateType mailTemplateType, NotificationLinkType notificationLinkType)
        {
            try
            {
                await CheckAndHandleRelogin();

                var notificationMailModel = new Context.Api.NotificationMailModel
                {
                    CommunicationId = communicationGuid,
                    ParticipantId = participantGuid,
                    Email = email,
                    MailText = mailText,
                    MailTemplateTyp = mailTemplateType.Map(),
                    NotificationLinkTyp = notificationLinkType.MapNotificationTypeForEmail()
                };

                var response = Client.NotifyByMailAsync(notificationMailModel).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Notifies a participant by SMS
        /// </summary>
        /// <param name="communicationGuid">The Guid of the communication.</param>
        /// <param name="participantGuid">The Guid of the participant.</param>
        /// <param name="smsText">The text.</param>
        /// <param name="notificationLinkType">Type of notification</param>
        public async Task NotifyBySmsAsync(Guid communicationGuid, Guid participantGuid, string smsText,
            NotificationLinkType notificationLinkType)
        {
            try
            {
                await CheckAndHandleRelogin();
                var smsModel = new Context.Api.NotificationSmsModel
                {
                    CommunicationId = communicationGuid,
                    ParticipantId = participantGuid,
                    SmsText = smsText,
                    NotificationLinkTyp = notificationLinkType.MapNotificationTypeForSms()
                };
                var response = Client.NotifyBySmsAsync(smsModel).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Sends a text message to the specified phone numbers.
        /// </summary>
        /// <param name="phoneNumber">The target phone number.</param>
        /// <param name="text">The message text.</param>
        public async Task SendSmsAsync(string phoneNumber, string text)
        {
            try
            {
                await CheckAndHandleRelogin();
                var response = Client.SendSmsAsync(new SmsModel
                {
                    MobilePhone = phoneNumber,
                    SmsText = text
                }).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Downloading Files

        public async Task<FileMetaData> GetFileMetaDataAsync(Guid fileResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var file = Client.GetFileAsync(fileResourceGuid).Result;
                return file.Map();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        public async Task<FileChunksMetaData> GetFileChunksAsync(Guid fileResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var chunks = Client.GetChunksAsync(fileResourceGuid).Result;
                return chunks.Map();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        public async Task DownloadChunkAsync(Stream downloadedData, Guid communicationGuid, Guid fileResourceGuid,
            Guid chunkGuid, string chunkCheckSum = null)
        {
            try
            {
                await CheckAndHandleRelogin();

                var cryptoKey = await GetOrRequestCryptoKeyAsync(communicationGuid);

                var fileResponse = Client.GetChunkAsync(fileResourceGuid, chunkGuid).Result;

                using (var inputStream = new MemoryStream())
                {
                    // The response stream is buffered so it can be read twice: once for decryption
                    // and once for the checksum.
                    await fileResponse.Stream.CopyToAsync(inputStream);
                    inputStream.Ctx_Rewind();

                    using (var decryptedStream = new MemoryStream())
                    {
                        using (var encryptedDataCopy = new MemoryStream())
                        {
                            await inputStream.CopyToAsync(encryptedDataCopy);

                            // Reset steam to 0 for decryption
                            encryptedDataCopy.Ctx_Rewind();

                            await CryptoUtils.CreateDecryptionStreamAsync(encryptedDataCopy, cryptoKey,
                                decryptedStream);

                            // Reset steam to 0 for copying
                            decryptedStream.Ctx_Rewind();
                            // The decrypted bytes reach the caller's stream before the checksum is
                            // compared. When a mismatch throws, the caller's stream already holds
                            // that chunk's data.
                            await decryptedStream.CopyToAsync(downloadedData);

                            // Reset for checksum check
                            inputStream.Ctx_Rewind();
                            // The checksum covers the encrypted bytes as received, matching the
                            // upload side, which hashes the ciphertext.
                            var downloadedChecksum = CryptoUtils.ComputeSha256(inputStream);

                            // A null checksum skips verification entirely.
                            if (chunkCheckSum != null && chunkCheckSum != downloadedChecksum)
                            {
                                throw new ContextServiceException(Messages.DownloadFileChecksumMismatch);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        public async Task UploadChunkAsync(Guid communicationGuid, Guid fileResourceGuid,
            MemoryStream chunkData, int currentChunkNumber, int numberOfChunks, string encryptedFileName)
        {
            try
            {
                await CheckAndHandleRelogin();

                var cryptoKey = await GetOrRequestCryptoKeyAsync(communicationGuid);


                using (var encryptedDataStream = new MemoryStream())
                {
                    chunkData.Ctx_Rewind();

                    // Each chunk is encrypted separately with the communication key. Its length
                    // and SHA-256 are taken from the ciphertext, since that is what the server
                    // stores.
                    await CryptoUtils.CreateEncryptionStreamAsync(chunkData, cryptoKey, encryptedDataStream);
                    var encryptedChunkLength = encryptedDataStream.Length;

                    encryptedDataStream.Ctx_Rewind();
                    var chunkCheckSum = CryptoUtils.ComputeSha256(encryptedDataStream);

                    encryptedDataStream.Ctx_Rewind();

                    // Each chunk gets its own timeout from configuration, so a slow chunk cancels
                    // only its own request.
                    using var chunkProcessingTimeout = new CancellationTokenSource();
                    chunkProcessingTimeout.CancelAfter(
                        TimeSpan.FromSeconds(ContextApiConfiguration.MaxExecutionTimePerChunkInSeconds));

                    var response = Client.UploadChunksAsync(currentChunkNumber, numberOfChunks, encryptedChunkLength,
                        chunkCheckSum, fileResourceGuid, new FileParameter(encryptedDataStream, encryptedFileName),
                        chunkProcessingTimeout.Token).Result;

                    // The server reports how many chunks it has processed. Any value other than
                    // this chunk's 1-based number is treated as a failure.
                    if (response.ProcessedChunks != currentChunkNumber)
                    {
                        throw new ContextServiceException(Messages.DownloadChunkNumberError);
                    }
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        public async Task ConfirmDownloadSuccessfulAsync(Guid fileResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.ConfirmDownloadAsync(fileResourceGuid).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion


        #region Communications

        /// <summary>
        ///     Gets the communications this SDK user has access to.
        /// </summary>
        /// <returns>A list of the communications.</returns>
        public async Task<List<ContextCommunication>> GetCommunicationsAsync()
        {
            try
            {
                await CheckAndHandleRelogin();

                // Each container's CommunicationCreatedActivity is mapped to the activity model
                // first, then mapped again to ContextCommunication.
                return Client.GetCommunicationsAsync().Result.Activities
                    .Select(activityContainer =>
                        ActivityMapper.Map(activityContainer.CommunicationCreatedActivity))
                    .Select(ActivityMapper.Map)
                    .ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Creates a new <see cref="ContextCommunication" /> as the <see cref="ContextApi" />s currently logged in user.
        /// </summary>
        /// <param name="createCommunicationModel">The properties of the new <see cref="ContextCommunication" />.</param>
        /// <returns>
        ///     The <see cref="ContextCommunication" />s <see cref="Guid" /> generated by the Context service.
        /// </returns>
        public async Task<Guid> CreateCommunicationAsync(CreateCommunicationModel createCommunicationModel)
        {
            try
            {
                await CheckAndHandleRelogin();

                // The key request creates the communication id first. Title and description are
                // then encrypted with that id's key, and the same id is sent when the
                // communication is created.
                var cryptoKeysForCreatedCommunicationGuid = await CreateNewCryptoKeysForNewCommunication();
                // The private helper returns a non-nullable Guid, so this null check guards only
                // the declared nullable return type.
                if (cryptoKeysForCreatedCommunicationGuid == null)
                {
                    throw new ContextServiceException(Messages.CommunicationCreateFetchCryptoKeysFailed);
                }

                var cryptoKey = await GetOrRequestCryptoKeyAsync(cryptoKeysForCreatedCommunicationGuid);

                var encryptedTitle =
                    await CryptoUtils.EncryptSmallStringAsync(createCommunicationModel.Title,
                        cryptoKey);
                var encryptedDescription =
                    await CryptoUtils.EncryptSmallStringAsync(createCommunicationModel.Description,
                        cryptoKey);

                var communication = new Context.Api.CommunicationModel
                {
                    CommunicationId = cryptoKeysForCreatedCommunicationGuid.Value,
                    Subject = encryptedTitle,
                    Text = encryptedDescription,
                    Lifetime = createCommunicationModel.LifeTime,
                    ReadOnly = createCommunicationModel.ReadOnly,
                    AllowedToInvite = createCommunicationModel.InvitationsAllowed.Map()
                };

                var guid = Client.CreateCommunicationAsync(communication).Result;
                return guid.GuId;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Deletes the communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's guid.</param>
        public async Task DeleteCommunicationAsync(Guid communicationGuid)
        {
            try
            {
                await CheckAndHandleRelogin();
                var response = Client.DeleteCommunicationAsync(communicationGuid, null).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        public async Task UpdateCommunicationAsync(Guid communicationGuid, ContextCommunicationUpdateModel model)
        {
            try
            {
                await CheckAndHandleRelogin();

                // Subject and Text are sent exactly as given by the caller; this method does not
                // encrypt them.
                var patchModel = new Context.Api.CommunicationModel
                {
                    Subject = model.Subject,
                    Text = model.Text,
                    ReadOnly = model.ReadOnly,
                    Lifetime = model.Lifetime,
                    AllowedToInvite = model.AllowedToInvite.Map()
                };

                var response = Client.UpdateCommunicationAsync(communicationGuid, patchModel).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Gets the deletion date of a <see cref="ContextCommunication" />.
        /// </summary>
        /// <param name="communicationGuid">The <see cref="ContextCommunication" />s <paramref name="communicationGuid" />.</param>
        /// <returns>
        ///     The communications deletion date.
        /// </returns>
        public async Task<EndOfLifeTimeModel> GetCommunicationDeletionDateTimeAsync(Guid communicationGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var communicationLifetime = Client.GetCommunicationEndOfLifetimeAsync(communicationGuid).Result;
                return communicationLifetime.Map();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Gets all <see cref="Guid" />s of known communications.
        /// </summary>
        /// <returns>
        ///     A list of <see cref="Guid" />s.
        /// </returns>
        public async Task<List<Guid>> GetKnownCommunicationsAsync()
        {
            try
            {
                await CheckAndHandleRelogin();

                var guids = Client.GetCommunicationGuIdsAsync().Result;
                return guids.GuIds.ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Communication Activities

        /// <summary>
        ///     Gets activities that belong to the specified communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's active GUId.</param>
        /// <param name="lastActivityGuid">The first GUId to start with when using the pagination functionality.  Leave null for non paginating requests</param>
        /// <returns>A list of activities.</returns>
        public async Task<List<ActivityBase>> GetActivitiesForCommunicationAsync(Guid communicationGuid, Guid? lastActivityGuid)
        {
            try
            {
                await CheckAndHandleRelogin();
                var activities = Client.GetCommunicationActivitiesAsync(communicationGuid,lastActivityGuid).Result;
                return ActivityMapper.Map(activities.Activities);
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Counts the activities for specified communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's active GUId.</param>
        /// <param name="lastGuidToCountFrom">The last known activity GUId</param>
        /// <returns>The count of activities</returns>
        public async Task<int> GetCountActivitiesForCommunicationAsync(Guid communicationGuid, Guid? lastGuidToCountFrom)
        {
            try
            {
                await CheckAndHandleRelogin();

                var count = Client.CountCommunicationActivitiesAsync(communicationGuid, lastGuidToCountFrom).Result;
                return count.Count;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Communication files

        /// <summary>
        ///     Gets the files' unique identifiers.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <returns>A list of ids.</returns>
        public async Task<List<Guid>> GetFilesInCommunicationAsync(Guid communicationGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var ids = Client.GetFilesAsync(communicationGuid).Result;
                return ids.FileIds.ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Add a file entry to a communication
        /// </summary>
        /// <remarks>After you have added a file entry, you need to upload the actual file data.</remarks>
        /// <param name="communicationGuid">The communication to which the file comment should be added.</param>
        /// <param name="localFilePath">The path to the local file to add.</param>
        /// <param name="fileDisplayName">The file name to display in the application.</param>
        /// <param name="message">The message with which the file is to be shared.</param>
        /// <returns>The file's GUId.</returns>
        /// <exception cref="DirectoryNotFoundException">The given directory was not found.</exception>
        /// <exception cref="FileNotFoundException">The given file was not found.</exception>
        public async Task<Guid> CreateFileMetaDataForCommunicationAsync(Guid communicationGuid, string localFilePath, string fileDisplayName, string message)
        {
            try
            {
                await CheckAndHandleRelogin();
               
                using (var fileStream = System.IO.File.Open(localFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Get filesize and name for file upload model
                    var fileSize = fileStream.Length;
                    var fileName = Path.GetFileName(fileStream.Name);
                    // The stream is rewound after its length and name are read so the hash that
                    // follows starts at byte 0.
                    fileStream.Ctx_Rewind();

                    // The file name, display name and message are all encrypted with the same
                    // communication key before the metadata is sent.
                    var cryptoKey = await GetOrRequestCryptoKeyAsync(communicationGuid);

                    var encryptedFileName = await CryptoUtils.EncryptSmallStringAsync(fileName, cryptoKey);
                    var encryptedFileDisplayName = await CryptoUtils.EncryptSmallStringAsync(fileDisplayName, cryptoKey);
                    var encryptedMessage = await CryptoUtils.EncryptSmallStringAsync(message, cryptoKey);

                    // This whole-file checksum covers the plaintext, unlike the per-chunk
                    // checksums, which cover ciphertext.
                    var fileChecksum = CryptoUtils.ComputeSha256(fileStream);
                    fileStream.Ctx_Rewind();

                    fileStream.Close();

                    var fileModel = new Context.Api.FileModel
                    {
                        FileName = encryptedFileName,
                        DisplayName = encryptedFileDisplayName,
                        Text = encryptedMessage,
                        Size = fileSize,
                        CheckSum = fileChecksum
                    };

                    var fileResource = Client.AddFileAsync(communicationGuid, fileModel).Result;
                    return fileResource.GuId;
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Removes a file from a communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <param name="fileResourceGuid">The file's unique identifier.</param>
        public async Task RemoveFileFromCommunicationAsync(Guid communicationGuid, Guid fileResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.DeleteFileAsync(communicationGuid, fileResourceGuid).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Communication messages

        /// <summary>
        ///     Gets the messages' unique identifiers.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <returns>A list of ids.</returns>
        public async Task<List<Guid>> GetMessagesInCommunicationAsync(Guid communicationGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var ids = Client.GetMessagesAsync(communicationGuid).Result;
                return ids.MessageIds.ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Adds a message to the communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <param name="createMessageModel">The model of the message</param>
        /// <param name="parentMessageGuid">The guid of the parent message this message is an answer to</param>
        /// <returns>The message's unique identifier.</returns>
        public async Task<Guid> AddMessageToCommunicationAsync(Guid communicationGuid, CreateMessageModel createMessageModel, Guid? parentMessageGuid = null)
        {
            try
            {
                await CheckAndHandleRelogin();

                var cryptoKey = await GetOrRequestCryptoKeyAsync(communicationGuid);
                var encryptedText = await CryptoUtils.EncryptSmallStringAsync(createMessageModel.Content, cryptoKey);

                var messageId = Client.AddMessageAsync(communicationGuid,
                        new Context.Api.MessageModel {Text = encryptedText, ReferenceGuId = parentMessageGuid?.ToString()})
                    .Result.GuId;
                return messageId;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Removes a message from a communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <param name="messageResourceGuid">The message's unique identifier.</param>
        public async Task RemoveMessageFromCommunicationAsync(Guid communicationGuid, Guid messageResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.DeleteMessageAsync(communicationGuid, messageResourceGuid).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Communication participants

        /// <summary>
        ///     Gets the participants' unique identifiers.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <returns>A list of ids.</returns>
        public async Task<List<Guid>> GetParticipantsInCommunicationAsync(Guid communicationGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var ids = Client.GetCommunicationParticipantsAsync(communicationGuid).Result;
                return ids.ParticipantIds.ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Adds a participant to a communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <param name="participantGuid">The participant's unique identifier.</param>
        /// <param name="sendEmailNotification">
        ///     A value determining whether or not the participant gets an email notification that
        ///     they're being added.
        /// </param>
        public async Task AddParticipantToCommunicationAsync(Guid communicationGuid, Guid participantGuid,
            bool sendEmailNotification)
        {
            try
            {
                await CheckAndHandleRelogin();

                // The notification flag goes to the service as 1 or 0.
                var response = Client.AddParticipantByIdAsync(communicationGuid, participantGuid,
                    sendEmailNotification ? 1 : 0).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Removes a participant from a communication.
        /// </summary>
        /// <param name="communicationGuid">The communication's unique identifier.</param>
        /// <param name="participantGuid">The participant's unique identifier.</param>
        public async Task RemoveParticipantFromCommunicationAsync(Guid communicationGuid, Guid participantGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.RemoveParticipantByIdAsync(communicationGuid, participantGuid).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Participants

        public async Task<MessageModel> GetMessageAsync(
            Guid messageResourceGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var messageEntity = Client.GetMessageAsync(messageResourceGuid).Result;
                return messageEntity.Map();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Gets a list of participants. Includes participants for which the current user has completed the login with the
        ///     SDK.
        /// </summary>
        public async Task<List<ParticipantModel>> GetKnownParticipantsAsync()
        {
            try
            {
                await CheckAndHandleRelogin();

                var participants = Client.GetParticipantsAsync().Result;
                return participants.Participants.Select(ActivityMapper.Map).ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Registers with only the verified infos.
        /// </summary>
        public async Task<CreateParticipantResultModel> CreateParticipantAsync(
            CreateParticipantModel createParticipantModel)
        {
            var result = new CreateParticipantResultModel();

            try
            {
                await CheckAndHandleRelogin();

                var participantEntity =
                    new Context.Api.ParticipantModel
                    {
                        Username = createParticipantModel.Username,
                        Salutation = createParticipantModel.Salutation,
                        TitlePrepended = createParticipantModel.TitlePrepended,
                        Firstname = createParticipantModel.Firstname,
                        Lastname = createParticipantModel.Lastname,
                        TitleFollowed = createParticipantModel.TitleFollowed,
                        DisplayName = createParticipantModel.DisplayName,
                        Initials = createParticipantModel.Initials,
                        Street = createParticipantModel.Street,
                        Zipcode = createParticipantModel.Zipcode,
                        Location = createParticipantModel.Location,
                        Email = createParticipantModel.Email,                        
                        MobilePhone = createParticipantModel.MobilePhone,
                        Language = createParticipantModel.Language.Map(),
                        Country = createParticipantModel.Country.Map(),
                        Role = createParticipantModel.Role.Map(),

                        LegalEntity = createParticipantModel.LegalEntity,
                        VatId = createParticipantModel.VatId,
                        ContactName = createParticipantModel.ContactName,

                        Password = createParticipantModel.Password,
                        MailSignature = createParticipantModel.MailSignature
                    };


                // throws exception on failure
                var response = Client.CreateParticipantAsync(participantEntity).Result;

                result.ParticipantGuid = response.GuId;
                result.Result = CreateParticipantResultType.Success;
            }
            catch (Exception e)
            {
                // The 409 check is made on the raw API exception before any mapping. Both a direct
                // ContextApiException and one wrapped as the single inner exception of an
                // aggregate are recognised.
                var apiException = e as ContextApiException ?? ((e as AggregateException)?.InnerExceptions.Count == 1
                                       ? (e as AggregateException)?.InnerExceptions.First() as ContextApiException
                                       : null);

                if (apiException != null)
                {
                    // A conflict means the participant already exists. This outcome is returned as
                    // a result value rather than thrown.
                    if (apiException.StatusCode == 409)
                    {
                        // entity already exists
                        result.Result = CreateParticipantResultType.ParticipantAlreadyExists;
                    }
                    else
                    {
                        throw HandleException(e);
                    }
                }
                else
                {
                    throw HandleException(e);
                }
            }

            return result;
        }

        /// <summary>
        ///     Gets the participant with the specified unique identifier.
        /// </summary>
        /// <param name="participantGuid">The participant's unique identifier.</param>
        public async Task<ParticipantModel> GetParticipantAsync(Guid participantGuid)
        {
            try
            {
                await CheckAndHandleRelogin();

                var participantEntity = Client.GetParticipantAsync(participantGuid).Result;
                return ActivityMapper.Map(participantEntity);
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }


        /// <summary>
        ///     Updates an existing participant entry.
        /// </summary>
        /// <param name="participantGuid">The participant's unique identifier.</param>
        /// <param name="model">The <see cref="ParticipantUpdateModel" /> instance with your changes.</param>
        public async Task UpdateParticipantAsync(Guid participantGuid, ParticipantUpdateModel model)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.UpdateParticipantAsync(participantGuid, ActivityMapper.Map(model)).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Verifies a code to update a participant.
        /// </summary>
        /// <param name="participantGuid">The participant's unique identifier.</param>
        /// <param name="code">The verification code received by mail or phone.</param>
        public async Task VerifyCodeToUpdateParticipantAsync(Guid participantGuid, string code)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.VerifyCodeUpdateParticipantAsync(participantGuid, new VerificationCodeModel
                {
                    VerificationCode = code
                }).Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Tries to find a participant entry by username, email or phone.  Only one of these three fields should be used!
        /// </summary>
        /// <param name="username">The participant's username</param>
        /// <param name="email">The participant's email</param>
        /// <param name="phoneNumber">The participants phone number</param>
        public async Task<FindParticipantResultModel> FindParticipantAsync(
            string username = null,
            string email = null,
            string phoneNumber = null)
        {
            var result = new FindParticipantResultModel();

            try
            {
                await CheckAndHandleRelogin();

                // This call is awaited directly, so a ContextApiException arrives unwrapped and
                // the status switch below can inspect it.
                var restResult = await Client.FindParticipantAsync(username, email, phoneNumber);
                result.ParticipantGuId = restResult.GuId;
                result.Result = FindParticipantResultType.UniqueHit;
            }
            catch (ContextApiException ex)
            {
                switch (ex.StatusCode)
                {
                    // 404 means no match and 409 means more than one match. Both are returned as
                    // results instead of exceptions.
                    case 404:
                        result.Result = FindParticipantResultType.NotFound;
                        break;
                    case 409:
                        result.Result = FindParticipantResultType.MultipleHits;
                        break;
                    default:
                        // Other status codes rethrow the original ContextApiException; they are
                        // not mapped to ContextServiceException.
                        throw;
                }
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }

            return result;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        ///     Gets the status of the API.
        /// </summary>
        public async Task<ApiStatus> GetApiStatusAsync()
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.GetStatusAsync().Result;
                var mapped = new ApiStatus
                {
                    Version = response.ApiVersion,
                    Status = response.Status.Map()
                };
                return mapped;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Get a generated password.
        /// </summary>
        /// <param name="length">How many characters the password should have</param>
        /// <returns>A random password containing numbers, uppercase and lower case letters.</returns>
        public async Task<string> GetGeneratedPasswordAsync(int? length = null)
        {
            try
            {
                await CheckAndHandleRelogin();

                var response = Client.GeneratePasswortAsync(length).Result;
                return response.Password;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Gets the statistics about active communications and participants within the specified <see cref="DateTime" />
        ///     range.
        /// </summary>
        /// <param name="from">The point in time to start the statistic from.</param>
        /// <param name="to">The point in time to end the statistic at.</param>
        /// <param name="extended">Provides extended statistic information about who was logged in.</param>
        /// <returns>A list of <c>IStatistic</c> objects.</returns>
        public async Task<List<object>> GetStatisticsAsync(DateTime from, DateTime to, bool extended)
        {
            try
            {
                await CheckAndHandleRelogin();

                // Both dates are converted with Map before the call, so the service receives its
                // own date representation.
                var response = Client.StatisticAsync(from.Map(), to.Map(), extended).Result;
                return response.List.ToList();
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        /// <summary>
        ///     Validates a given phone number and returns it in the international format.
        /// </summary>
        /// <param name="phoneNumber">The phonenumber to validate.</param>
        /// <returns>The formatted phone number</returns>
        public async Task<string> GetFormattedPhoneNumberAsync(string phoneNumber)
        {
            try
            {
                await CheckAndHandleRelogin();

                var validationModel = new ValidationModel {Sample = phoneNumber};

                var formatted = Client.ValidatePhoneAsync(validationModel).Result;
                return formatted.Result;
            }
            catch (Exception e)
            {
                throw HandleException(e);
            }
        }

        #endregion

        #region Private Helpers

        private Task<ResponseGetToken> InternalLoginAsync(LoginModel loginModel)
        {
            if (loginModel == null)
            {
                throw new ArgumentException(Messages.LoginModelIsNull, nameof(loginModel));
            }

            try
            {
                // The token call goes through the client that has no access token; its result is
                // required before the authenticated client can be built.
                var token = Client.GetTokenAsync(new GetTokenModel
                {
                    Username = loginModel.UserName,
                    Password = loginModel.Password
                }).Result;
             
                // The old client is disposed and replaced by one carrying the access token, so
                // every later call through Client is authenticated as this user.
                Client?.Dispose();
                Client = null;
                Client = Api.ClientFactory.GetClient(ContextApiConfiguration.ApiUri, ContextApiConfiguration.ApiKey, token.AccessToken);

                CurrentLoggedInUserId = token.ParticipantGuId;
                LastApiTokenRequest = DateTime.Now;

                return Task.FromResult(token);
            }
            catch (Exception e)
            {
                // On failure the state falls back to not logged in: empty user id, minimum
                // timestamp, and an anonymous client with only the API key. Later calls then run
                // without a token.
                CurrentLoggedInUserId = Guid.Empty;
                LastApiTokenRequest = DateTime.MinValue;

                Client?.Dispose();
                Client = null;
                Client = Api.ClientFactory.GetClient(ContextApiConfiguration.ApiUri, ContextApiConfiguration.ApiKey);

                throw new ContextServiceException(Messages.LoginFailed, e);
            }
        }

        /// <summary>
        /// The token age is checked on local clock time against the expiry set in LoginAsync. Until
        /// LoginAsync has run, _loginTokenExpiresAt is DateTime.MinValue, so the first call always
        /// tries to log in again. That relogin needs _loginModel, so LoginAsync must be called
        /// before any other SDK method.
        /// </summary>
        internal async Task CheckAndHandleRelogin()
        {
            if (DateTime.Now > _loginTokenExpiresAt)
            {
                // Relogin goes through the public LoginAsync, which stores a fresh expiry. Its
                // failure surfaces as a ContextServiceException, which the calling method's catch
                // passes on as it is.
                await LoginAsync(_loginModel.UserName, _loginModel.Password);
            }
        }

        /// <summary>
        ///     Maps the API client exceptions to own ones.
        /// </summary>
        /// <param name="e">The exception.</param>
        private static ContextServiceException HandleException(Exception e)
        {
            switch (e)
            {
                // A single-inner AggregateException comes from calling .Result on a client task.
                // Only that one-inner shape with a typed API error is unwrapped. Aggregates with
                // several inner exceptions fall through to the generic unknown-error message.
                case AggregateException aggregate
                    when aggregate.InnerExceptions.Count == 1 &&
                         aggregate.InnerExceptions.First() is Context.Api.ContextApiException<ErrorModel>:
                {
                    var apiException =
                        aggregate.InnerExceptions.First() as Context.Api.ContextApiException<ErrorModel>;
                    if (apiException == null)
                    {
                        throw aggregate;
                    }

                    // The message joins the service ErrorMsg with every additional property value,
                    // separated by newlines and wrapped in brackets. For example, ErrorMsg
                    // "Invalid" with values "a" and "b" gives "Invalid --> mehr Informationen
                    // [a\nb]". The original exception is kept as the inner exception.
                    return new ContextServiceException(
                        apiException.Result.ErrorMsg + " --> mehr Informationen [" +
                        string.Join("\n", apiException.Result.AdditionalProperties.Values) + "]", e);
                }
                // This case covers a typed API error that reaches here unwrapped, for example from
                // a directly awaited client call.
                case Context.Api.ContextApiException<ErrorModel> apiExceptionModel:
                    return new ContextServiceException(
                        apiExceptionModel.Result.ErrorMsg + " --> mehr Informationen [" +
                        string.Join("\n", apiExceptionModel.Result.AdditionalProperties.Values) + "]", e);
                // A ContextServiceException thrown inside this class already names its cause.
                case ContextServiceException serviceException:
                    return serviceException;
                // Any other exception is wrapped under the unknown-error message, with the
                // original kept as the inner exception.
                default:
                    return new ContextServiceException(Messages.UnknownError, e);
            }
        }

        /// <summary>
        /// This helper skips both the relogin check and the exception mapping. Client errors reach
        /// the caller as the AggregateException from .Result.
        /// </summary>
        internal Context.Api.Activity Ctx_GetApiActivities(long? lastRefreshTimestamp)
        {
            return Client.GetAllActivitiesAsync(null, lastRefreshTimestamp).Result;
        }

        #endregion
    }
}
