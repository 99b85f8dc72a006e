/*
 * Wraps the service's REST endpoints in typed async methods that all funnel into one private
 * sender. Each public method builds a path relative to the base address and appends a query string
 * from Query. It then calls SendAsync, which sends either a JSON body or supplied content, checks
 * the status through ThrowOnErrorAsync and deserializes the reply into the requested type. The API
 * key and the optional bearer token are fixed as default headers of the single HttpClient when the
 * Client is built. GetChunkAsync alone skips SendAsync and returns the response body as a stream.
 */
namespace Context.Api
{
    using System = global::System;

    /// <summary>
    /// HTTP client of the Context service. Every call sends the API key (header X-API-KEY) and,
    /// after a login, the bearer token; JSON bodies use Newtonsoft.Json. A non-success answer
    /// throws <see cref="ContextApiException"/>, or <see cref="ContextApiException{ErrorModel}"/>
    /// when the body is an <see cref="ErrorModel"/>. The REST paths are listed in README.md.
    /// </summary>
    internal class Client : System.IDisposable
    {
        /// <summary>
        /// Shared by every call; its default headers hold the credentials, and nothing in this
        /// class changes them after the constructor.
        /// </summary>
        private readonly System.Net.Http.HttpClient _httpClient;

        public Client(string baseUrl, string apiKey, string accessToken)
        {
            // Trimming and re-adding one slash makes the base end in exactly one "/". Relative
            // paths such as "token" keep the base's last segment only when it ends in a slash: a
            // base ending in "api" plus "token" replaces "api", while "api/" plus "token" yields
            // "api/token". A base given as "api//" also collapses to "api/".
            _httpClient = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(baseUrl.TrimEnd('/') + "/") };
            // The key goes on every request, the token request included.
            _httpClient.DefaultRequestHeaders.Add("X-API-KEY", apiKey);
            // A null token leaves out the Authorization header. This is the only place the token
            // is set, so a token obtained later needs a new Client.
            if (accessToken != null)
                _httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
        }

        /// <summary>
        /// Ends the shared HttpClient; calls made afterwards fail with HttpClient's
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _httpClient.Dispose();
        }

        #region Login, keys, miscellaneous
        /// <summary>
        /// Runs with whatever headers the Client holds, so on a Client built with a null token it
        /// carries only the API key.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseGetToken> GetTokenAsync(GetTokenModel body) => SendAsync<ResponseGetToken>("POST", "token", body);

        public System.Threading.Tasks.Task<ResponseKeyModel> GetKeysAsync(KeyModel body) => SendAsync<ResponseKeyModel>("POST", "keys", body);

        public System.Threading.Tasks.Task<ResponseStatusModel> GetStatusAsync() => SendAsync<ResponseStatusModel>("GET", "status");

        /// <summary>
        /// A null length adds no query and gives plain "password"; a length of 16 gives
        /// "password?length=16".
        /// </summary>
        public System.Threading.Tasks.Task<ResponsePasswordModel> GeneratePasswortAsync(int? length) => SendAsync<ResponsePasswordModel>("GET", "password" + Query(("length", length)));

        /// <summary>
        /// None of the three values can be null, so all three always appear. Convert.ToString
        /// writes a bool as "True" or "False": from 1, to 2 and extended true give
        /// "statistics?from=1&amp;to=2&amp;extended=True".
        /// </summary>
        public System.Threading.Tasks.Task<ResponseStatisticModel> StatisticAsync(long from, long to, bool extended) =>
            SendAsync<ResponseStatisticModel>("GET", "statistics" + Query(("from", from), ("to", to), ("extended", extended)));

        public System.Threading.Tasks.Task<ResponseValidationModel> ValidatePhoneAsync(ValidationModel body) => SendAsync<ResponseValidationModel>("POST", "phone/validate", body);
        #endregion

        #region Activities
        /// <summary>
        /// Both cursors are optional and each is left out when null; a Guid is written in its
        /// hyphenated form. With only lastTsp set to 5 the path is "activities?lastTsp=5".
        /// </summary>
        public System.Threading.Tasks.Task<Activity> GetAllActivitiesAsync(System.Guid? lastGuid, long? lastTsp) =>
            SendAsync<Activity>("GET", "activities" + Query(("lastGuid", lastGuid), ("lastTsp", lastTsp)));

        /// <summary>
        /// Concatenating a Guid uses its default hyphenated form, which holds only hex digits and
        /// hyphens and needs no escaping.
        /// </summary>
        public System.Threading.Tasks.Task<Activity> GetActivityByIdAsync(System.Guid activityId) => SendAsync<Activity>("GET", "activities/" + activityId);

        /// <summary>
        /// Builds the same cursor query as GetAllActivitiesAsync under the "count" sub-path.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseCountModel> CountActivitiesAsync(System.Guid? lastGuid, long? lastTsp) =>
            SendAsync<ResponseCountModel>("GET", "activities/count" + Query(("lastGuid", lastGuid), ("lastTsp", lastTsp)));
        #endregion

        #region Notifications
        public System.Threading.Tasks.Task<ResponseModel> NotifyByMailAsync(NotificationMailModel body) => SendAsync<ResponseModel>("POST", "notifications/mail", body);

        public System.Threading.Tasks.Task<ResponseModel> NotifyBySmsAsync(NotificationSmsModel body) => SendAsync<ResponseModel>("POST", "notifications/sms", body);

        /// <summary>
        /// Unlike the two notification methods above, this answers with a ResponseSmsModel rather
        /// than a ResponseModel.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseSmsModel> SendSmsAsync(SmsModel body) => SendAsync<ResponseSmsModel>("POST", "sms", body);
        #endregion

        #region Communications
        public System.Threading.Tasks.Task<Activity> GetCommunicationsAsync() => SendAsync<Activity>("GET", "communications");

        public System.Threading.Tasks.Task<ResponseGuIdModel> CreateCommunicationAsync(CommunicationModel body) => SendAsync<ResponseGuIdModel>("POST", "communications", body);

        public System.Threading.Tasks.Task<ResponseGuIdsModel> GetCommunicationGuIdsAsync() => SendAsync<ResponseGuIdsModel>("GET", "communications/ids");

        /// <summary>
        /// The reason is percent-escaped and dropped when null, so "no longer needed" becomes
        /// "reason=no%20longer%20needed".
        /// </summary>
        public System.Threading.Tasks.Task<ResponseModel> DeleteCommunicationAsync(System.Guid communicationId, string reason) =>
            SendAsync<ResponseModel>("DELETE", "communications/" + communicationId + Query(("reason", reason)));

        /// <summary>
        /// PATCH carries the whole model serialized to JSON, the same model type used to create a
        /// communication.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseModel> UpdateCommunicationAsync(System.Guid communicationId, CommunicationModel body) =>
            SendAsync<ResponseModel>("PATCH", "communications/" + communicationId, body);

        public System.Threading.Tasks.Task<ResponseEndOfLifeTime> GetCommunicationEndOfLifetimeAsync(System.Guid communicationId) =>
            SendAsync<ResponseEndOfLifeTime>("GET", "communications/" + communicationId + "/endoflifetime");

        public System.Threading.Tasks.Task<Activity> GetCommunicationActivitiesAsync(System.Guid communicationId, System.Guid? lastGuid) =>
            SendAsync<Activity>("GET", "communications/" + communicationId + "/activities" + Query(("lastGuid", lastGuid)));

        public System.Threading.Tasks.Task<ResponseCountModel> CountCommunicationActivitiesAsync(System.Guid communicationId, System.Guid? lastGuid) =>
            SendAsync<ResponseCountModel>("GET", "communications/" + communicationId + "/activities/count" + Query(("lastGuid", lastGuid)));

        public System.Threading.Tasks.Task<ResponseFileIdsModel> GetFilesAsync(System.Guid communicationId) =>
            SendAsync<ResponseFileIdsModel>("GET", "communications/" + communicationId + "/files");

        public System.Threading.Tasks.Task<ResponseGuIdModel> AddFileAsync(System.Guid communicationId, FileModel body) =>
            SendAsync<ResponseGuIdModel>("POST", "communications/" + communicationId + "/files", body);

        public System.Threading.Tasks.Task<ResponseModel> DeleteFileAsync(System.Guid communicationId, System.Guid fileId) =>
            SendAsync<ResponseModel>("DELETE", "communications/" + communicationId + "/files/" + fileId);

        public System.Threading.Tasks.Task<ResponseMessageIdsModel> GetMessagesAsync(System.Guid communicationId) =>
            SendAsync<ResponseMessageIdsModel>("GET", "communications/" + communicationId + "/messages");

        public System.Threading.Tasks.Task<ResponseGuIdModel> AddMessageAsync(System.Guid communicationId, MessageModel body) =>
            SendAsync<ResponseGuIdModel>("POST", "communications/" + communicationId + "/messages", body);

        public System.Threading.Tasks.Task<ResponseModel> DeleteMessageAsync(System.Guid communicationId, System.Guid messageId) =>
            SendAsync<ResponseModel>("DELETE", "communications/" + communicationId + "/messages/" + messageId);

        public System.Threading.Tasks.Task<ResponseParticipantIdsModel> GetCommunicationParticipantsAsync(System.Guid communicationId) =>
            SendAsync<ResponseParticipantIdsModel>("GET", "communications/" + communicationId + "/participants");

        /// <summary>
        /// notify is a plain int and is always sent, even as "?notify=0"; the POST has no body.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseModel> AddParticipantByIdAsync(System.Guid communicationId, System.Guid participantId, int notify) =>
            SendAsync<ResponseModel>("POST", "communications/" + communicationId + "/participants/" + participantId + Query(("notify", notify)));

        public System.Threading.Tasks.Task<ResponseModel> RemoveParticipantByIdAsync(System.Guid communicationId, System.Guid participantId) =>
            SendAsync<ResponseModel>("DELETE", "communications/" + communicationId + "/participants/" + participantId);
        #endregion

        #region Messages and files
        public System.Threading.Tasks.Task<ResponseMessageModel> GetMessageAsync(System.Guid messageId) => SendAsync<ResponseMessageModel>("GET", "messages/" + messageId);

        public System.Threading.Tasks.Task<ResponseFileModel> GetFileAsync(System.Guid fileId) => SendAsync<ResponseFileModel>("GET", "files/" + fileId);

        public System.Threading.Tasks.Task<ResponseChunkModel> GetChunksAsync(System.Guid fileId) => SendAsync<ResponseChunkModel>("GET", "files/" + fileId + "/chunks");

        /// <summary>
        /// Reads with ResponseHeadersRead, so the call returns once the headers arrive and the body
        /// is streamed rather than buffered. The response is not disposed here: it passes to
        /// FileResponse, whose Dispose closes both the stream and the response, so the caller owns
        /// that disposal.
        /// </summary>
        public async System.Threading.Tasks.Task<FileResponse> GetChunkAsync(System.Guid fileId, System.Guid chunkId)
        {
            var response = await _httpClient.GetAsync("files/" + fileId + "/chunks/" + chunkId, System.Net.Http.HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            // On a failure status the whole body is read as text for the exception before anything
            // is returned.
            await ThrowOnErrorAsync(response).ConfigureAwait(false);
            var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            return new FileResponse(stream, response);
        }

        /// <summary>
        /// Sends one encrypted chunk as multipart form data; the service checks its length and
        /// checksum and answers with the number of chunks processed so far.
        /// </summary>
        public System.Threading.Tasks.Task<ResponseChunkModel> UploadChunksAsync(int chunkNumber, int numberOfChunks, long length, string checkSum, System.Guid fileId, FileParameter file, System.Threading.CancellationToken cancellationToken)
        {
            var content = new System.Net.Http.MultipartFormDataContent();
            // The part is named "file" and falls back to the file name "file" when none is given.
            // StreamContent reads file.Data from its current position. When SendAsync disposes the
            // request, this content is disposed with it, and so is file.Data.
            content.Add(new System.Net.Http.StreamContent(file.Data), "file", file.FileName ?? "file");
            // Chunk metadata travels in the query, not the form. chunkNumber 2, numberOfChunks 5,
            // length 1024 and checkSum "ab" give
            // "?chunkNumber=2&numberOfChunks=5&length=1024&checkSum=ab"; a null checkSum is simply
            // left out.
            var path = "files/" + fileId + "/chunks" + Query(("chunkNumber", chunkNumber), ("numberOfChunks", numberOfChunks), ("length", length), ("checkSum", checkSum));
            // Passing null as the body is what makes SendAsync use the multipart content; this is
            // the only method that forwards a cancellation token.
            return SendAsync<ResponseChunkModel>("POST", path, null, content, cancellationToken);
        }

        public System.Threading.Tasks.Task<ResponseModel> ConfirmDownloadAsync(System.Guid fileId) => SendAsync<ResponseModel>("POST", "files/" + fileId + "/confirm");
        #endregion

        #region Participants
        public System.Threading.Tasks.Task<ResponseParticipantsModel> GetParticipantsAsync() => SendAsync<ResponseParticipantsModel>("GET", "participants");

        public System.Threading.Tasks.Task<ResponseGuIdModel> CreateParticipantAsync(ParticipantModel body) => SendAsync<ResponseGuIdModel>("POST", "participants", body);

        public System.Threading.Tasks.Task<ResponseParticipantModel> GetParticipantAsync(System.Guid participantId) => SendAsync<ResponseParticipantModel>("GET", "participants/" + participantId);

        public System.Threading.Tasks.Task<ResponseModel> UpdateParticipantAsync(System.Guid participantId, ParticipantUpdateModel body) =>
            SendAsync<ResponseModel>("PATCH", "participants/" + participantId, body);

        public System.Threading.Tasks.Task<ResponseModel> VerifyCodeUpdateParticipantAsync(System.Guid participantId, VerificationCodeModel body) =>
            SendAsync<ResponseModel>("POST", "participants/" + participantId + "/verify", body);

        /// <summary>
        /// Each search value is optional and escaped; with all three null the request is a bare
        /// "participants/find".
        /// </summary>
        public System.Threading.Tasks.Task<ResponseGuIdModel> FindParticipantAsync(string username, string email, string phone) =>
            SendAsync<ResponseGuIdModel>("GET", "participants/find" + Query(("username", username), ("email", email), ("phone", phone)));
        #endregion

        /// <summary>
        /// The query string of the given parameters; null values are left out.
        /// </summary>
        private static string Query(params (string Name, object Value)[] parameters)
        {
            var query = "";
            foreach (var parameter in parameters)
            {
                // A nullable such as int? with no value boxes to null and is skipped, while a set
                // one boxes to its underlying value and is written.
                if (parameter.Value == null) continue;
                // Invariant culture keeps the formatting independent of the machine's locale, so a
                // long such as 1234567 is written "1234567" with no group separators.
                var text = System.Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture);
                // Only the value is escaped; the name is inserted as given. The first pair gets
                // "?" and later ones "&", so ("a",1), ("b",null), ("c","x y") gives
                // "?a=1&c=x%20y".
                query += (query.Length == 0 ? "?" : "&") + parameter.Name + "=" + System.Uri.EscapeDataString(text);
            }
            return query;
        }

        private async System.Threading.Tasks.Task<T> SendAsync<T>(string method, string path, object body = null, System.Net.Http.HttpContent content = null,
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The request and any content it holds are disposed when this block ends, after the
            // response has been read.
            using (var request = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(method), path))
            {
                // A body takes precedence: when both body and content are passed, the content is
                // not sent.
                if (body != null)
                    request.Content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
                else if (content != null)
                    request.Content = content;
                // Without a completion option the whole body is buffered before SendAsync returns;
                // the response is disposed once deserialization ends.
                using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    // The status is checked before deserializing, so a T is built only from a
                    // success body.
                    await ThrowOnErrorAsync(response).ConfigureAwait(false);
                    var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    try
                    {
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
                    }
                    catch (Newtonsoft.Json.JsonException exception)
                    {
                        // A malformed or mismatched success body surfaces as ContextApiException
                        // with the status and the raw JSON, and the parser error as inner
                        // exception.
                        throw new ContextApiException("Could not deserialize the response body.", (int)response.StatusCode, json, exception);
                    }
                }
            }
        }

        private static async System.Threading.Tasks.Task ThrowOnErrorAsync(System.Net.Http.HttpResponseMessage response)
        {
            // Any 2xx status passes.
            if (response.IsSuccessStatusCode) return;
            var status = (int)response.StatusCode;
            // Content may be null, in which case the text stays null and is deserialized as an
            // empty string below.
            var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            ErrorModel error = null;
            try
            {
                // A body that is not JSON, or JSON that does not fit ErrorModel, throws
                // JsonException. That exception is swallowed, so the generic exception below is
                // used instead.
                error = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorModel>(text ?? "");
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }
            // Only a parsed ErrorModel with a non-null ErrorMsg gives the typed exception, whose
            // message is that text.
            if (error?.ErrorMsg != null)
                throw new ContextApiException<ErrorModel>(error.ErrorMsg, status, text, error, null);
            // Fallback for every other failure: status 503 with an HTML body gives "...was not
            // expected (503)." with the body attached.
            throw new ContextApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, null);
        }
    }
}
