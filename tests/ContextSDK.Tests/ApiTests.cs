/*
 * Integration tests that drive ContextApi against the stub server shared through the "server"
 * collection fixture. Most tests log in a seeded account with ServerFixture.LoginAsync and create
 * their own communication through NewCommunicationAsync, so their data does not clash with other
 * tests. Results are checked both in what the API returns and in what the server prints, which the
 * tests read by taking OutputCount before a call and OutputSince afterwards. Failures are expected
 * as ContextServiceException with a given message. The token expiry test starts a private server
 * whose tokens live one second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using Xunit;

namespace ContextSDK.Tests
{
    /// <summary>
    /// Every class marked with the "server" collection shares one ServerFixture, and xUnit runs the
    /// tests of one collection one after another, so the printed output is not mixed between tests.
    /// </summary>
    [Collection("server")]
    public class ApiTests
    {
        private readonly ServerFixture _server;

        public ApiTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Each call logs in account 0 again and returns that new API with the new communication's
        /// guid. The caller is therefore the creator, and the 30-day lifetime and "everyone may
        /// invite" setting are the starting values later tests change.
        /// </summary>
        private async Task<(ContextApi Api, Guid Communication)> NewCommunicationAsync(string title = "Title")
        {
            var api = await _server.LoginAsync(0);
            var guid = await api.CreateCommunicationAsync(new CreateCommunicationModel
            {
                Title = title, Description = "Description", LifeTime = 30, InvitationsAllowed = CommunicationInvitationRole.All
            });
            return (api, guid);
        }

        [Fact]
        public async Task LoginGivesTheParticipantAndWrongPasswordFails()
        {
            // Logs in directly rather than through the fixture, so the returned guid can be
            // compared with CurrentLoggedInUserId.
            var api = new ContextApi(_server.Configuration());
            var guid = await api.LoginAsync(_server.Accounts[0].User, _server.Accounts[0].Password);
            Assert.Equal(guid, api.CurrentLoggedInUserId);
            Assert.Equal(_server.Accounts[0].User, (await api.GetParticipantAsync(guid)).Username);

            // After a failed login the API must report Messages.LoginFailed and forget the
            // previous user: CurrentLoggedInUserId falls back to Guid.Empty.
            var ex = await Assert.ThrowsAsync<ContextServiceException>(() => api.LoginAsync(_server.Accounts[0].User, "wrong"));
            Assert.Equal(Messages.LoginFailed, ex.Message);
            Assert.Equal(Guid.Empty, api.CurrentLoggedInUserId);
        }

        [Fact]
        public async Task ExpiredTokenLogsInAgain()
        {
            // A private server whose tokens expire after one second. It is disposed at the end so
            // that its process is killed.
            using (var server = new ServerFixture(1))
            {
                var api = new ContextApi(server.Configuration());
                await api.LoginAsync(server.Accounts[0].User, server.Accounts[0].Password);
                var firstLogin = api.LastApiTokenRequest;
                // 1500 ms outlasts the one-second token lifetime. The next call can only succeed
                // if the API requests a new token, which shows in a later LastApiTokenRequest.
                await Task.Delay(1500);

                Assert.NotNull(await api.GetKnownCommunicationsAsync());
                Assert.True(api.LastApiTokenRequest > firstLogin);
            }
        }

        [Fact]
        public async Task CommunicationLifecycle()
        {
            var (api, guid) = await NewCommunicationAsync("Secret subject");
            var key = await api.GetOrRequestCryptoKeyAsync(guid);
            // As for a communication another client created: its key is not cached in this process yet.
            ((IDictionary) typeof(ContextApi).GetField("DecryptedCryptoKeys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove(guid);
            // Four concurrent requests for the key that was just evicted from the cache. Every one
            // of them must yield the same key the creator got first.
            var keys = await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => Task.Run(() => api.GetOrRequestCryptoKeyAsync(guid))));
            Assert.All(keys, k => Assert.Equal(key, k));

            // The listing returns Title and Text as ciphertext. Only decrypting with the
            // communication key gives back the values passed at creation.
            var listed = (await api.GetCommunicationsAsync()).Single(c => c.CommunicationGuId == guid);
            Assert.NotEqual("Secret subject", listed.Title);
            Assert.Equal("Secret subject", await CryptoUtils.DecryptSmallStringAsync(listed.Title, key));
            Assert.Equal("Description", await CryptoUtils.DecryptSmallStringAsync(listed.Text, key));
            Assert.Equal(CommunicationInvitationRole.All, listed.AllowedToInvite);
            Assert.Contains(guid, await api.GetKnownCommunicationsAsync());

            // The client encrypts the new subject itself, while Text is passed back still
            // encrypted from the listing so the description stays the same.
            await api.UpdateCommunicationAsync(guid, new ContextCommunicationUpdateModel
            {
                Subject = await CryptoUtils.EncryptSmallStringAsync("New subject", key), Text = listed.Text, Lifetime = 10,
                AllowedToInvite = CommunicationInvitationRole.Moderator
            });
            listed = (await api.GetCommunicationsAsync()).Single(c => c.CommunicationGuId == guid);
            Assert.Equal("New subject", await CryptoUtils.DecryptSmallStringAsync(listed.Title, key));
            Assert.Equal(CommunicationInvitationRole.Moderator, listed.AllowedToInvite);

            // With the lifetime now 10 days, EndOfLifetime must be exactly Created plus 10 days.
            var endOfLife = await api.GetCommunicationDeletionDateTimeAsync(guid);
            Assert.Equal(10, endOfLife.LifeTimeInDays);
            Assert.Equal(endOfLife.Created.AddDays(10), endOfLife.EndOfLifetime);

            await api.DeleteCommunicationAsync(guid);
            Assert.DoesNotContain(await api.GetCommunicationsAsync(), c => c.CommunicationGuId == guid);
            // Once the communication is deleted, the deletion-date query fails with a server
            // message containing "Ressource gelöscht".
            var ex = await Assert.ThrowsAsync<ContextServiceException>(() => api.GetCommunicationDeletionDateTimeAsync(guid));
            Assert.Contains("Ressource gelöscht", ex.Message);
        }

        [Fact]
        public async Task MessagesAreEncryptedAndCanBeRemoved()
        {
            var (api, guid) = await NewCommunicationAsync();
            var first = await api.AddMessageToCommunicationAsync(guid, new CreateMessageModel { Content = "Hello" });
            var answer = await api.AddMessageToCommunicationAsync(guid, new CreateMessageModel { Content = "Answer" }, first);

            // OrderBy on a bool sorts false before true, so first always precedes answer whatever
            // order the server returns. The reply was created with first as its parent.
            Assert.Equal(new[] { first, answer }, (await api.GetMessagesInCommunicationAsync(guid)).OrderBy(g => g == answer));
            var message = await api.GetMessageAsync(answer);
            // The stored message text is ciphertext and only the communication key decrypts it.
            Assert.Equal("Answer", await CryptoUtils.DecryptSmallStringAsync(message.Text, await api.GetOrRequestCryptoKeyAsync(guid)));
            Assert.False(message.Deleted);

            await api.RemoveMessageFromCommunicationAsync(guid, first);
            Assert.Equal(new[] { answer }, await api.GetMessagesInCommunicationAsync(guid));
        }

        [Fact]
        public async Task FileIsUploadedInChunksAndDownloadedByAnotherParticipant()
        {
            var (api, guid) = await NewCommunicationAsync();
            // Replaces the creator's API with a new login of the same account that uploads in
            // chunks of 40000 bytes. This splits the 100000-byte file into 40000 + 40000 + 20000,
            // which is three chunks.
            api = await _server.LoginAsync(0, chunkSize: 40000);
            var other = await _server.LoginAsync(1);
            // Account 1 joins the communication so it can list and download the file as a
            // participant.
            await api.AddParticipantToCommunicationAsync(guid, other.CurrentLoggedInUserId, false);

            var content = new byte[100000];
            // The fixed seed gives the same random content on every run.
            new Random(3).NextBytes(content);
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-report.bin");
            File.WriteAllBytes(source, content);
            var progress = new List<FileUploadedProgress>();
            api.Events.FileUploadProgress += (s, p) => progress.Add(p);

            var file = await api.CreateFileAndUploadToCommunicationAsync(guid,
                new CreateMessageWithFileModel { FilePath = source, FileDisplayName = "Report", Content = "see attachment" });

            // Four progress events are expected: chunk counts 1, 2 and 3, then one more that still
            // reports 3, with all 100000 bytes counted by the last one.
            Assert.Equal(new[] { 1, 2, 3, 3 }, progress.Select(p => p.CountUploadedChunks));
            Assert.Equal(100000, progress.Last().BytesUploaded);
            Assert.Equal(new[] { file }, await other.GetFilesInCommunicationAsync(guid));
            var metaData = await other.GetFileMetaDataAsync(file);
            Assert.Equal("Report", await CryptoUtils.DecryptSmallStringAsync(metaData.DisplayName, await other.GetOrRequestCryptoKeyAsync(guid)));
            Assert.Equal(3, (await other.GetFileChunksAsync(file)).FileChunks.Count);

            var target = source + ".downloaded";
            await other.DownloadFileChunkedAsync(guid, file, target);
            Assert.Equal(content, File.ReadAllBytes(target));
            // The one chunked download above must count as exactly one download in the metadata.
            Assert.Equal(1, (await other.GetFileMetaDataAsync(file)).DownloadCount);

            var chunk = (await other.GetFileChunksAsync(file)).FileChunks.First();
            // Passing a checksum that does not match the chunk must fail with
            // Messages.DownloadFileChecksumMismatch instead of writing the data.
            var ex = await Assert.ThrowsAsync<ContextServiceException>(() =>
                other.DownloadChunkAsync(new MemoryStream(), guid, file, chunk.GuId, "not-the-checksum"));
            Assert.Equal(Messages.DownloadFileChecksumMismatch, ex.Message);

            await api.RemoveFileFromCommunicationAsync(guid, file);
            // Removing the file with the creator's API takes it out of the other participant's
            // listing too.
            Assert.Empty(await other.GetFilesInCommunicationAsync(guid));

            // Overwrites the source with zero bytes, so the upload and download below must handle
            // a file with no content.
            File.WriteAllBytes(source, new byte[0]);
            using (File.OpenRead(source)) // another program is reading the file meanwhile
                file = await api.CreateFileAndUploadToCommunicationAsync(guid, new CreateMessageWithFileModel { FilePath = source, FileDisplayName = "Empty", Content = "" });
            await other.DownloadFileChunkedAsync(guid, file, source + ".empty");
            Assert.Empty(File.ReadAllBytes(source + ".empty"));
        }

        [Fact]
        public async Task ParticipantsAreCreatedFoundAndJoined()
        {
            var api = await _server.LoginAsync(0);
            // Eight hex digits of a new guid keep the username, and the email built from it,
            // unique on the shared server.
            var name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var model = new CreateParticipantModel
            {
                Username = name, DisplayName = "New User", Lastname = "User", Email = name + "@example.org",
                MobilePhone = "+43664" + new Random().Next(1000000, 9999999), Role = ParticipantRole.Customer,
                MailSignature = Encoding.UTF8.GetBytes("Kind regards")
            };
            // Passing true validates every property, so the model must satisfy all of its data
            // annotations before it is sent.
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), null, true));

            var created = await api.CreateParticipantAsync(model);
            Assert.Equal(CreateParticipantResultType.Success, created.Result);
            // Creating the same model a second time is reported as a result,
            // ParticipantAlreadyExists, not as an exception.
            Assert.Equal(CreateParticipantResultType.ParticipantAlreadyExists, (await api.CreateParticipantAsync(model)).Result);
            Assert.Equal("New User", (await api.GetParticipantAsync(created.ParticipantGuid)).DisplayName);

            var found = await api.FindParticipantAsync(name);
            Assert.Equal((FindParticipantResultType.UniqueHit, created.ParticipantGuid), (found.Result, found.ParticipantGuId));
            Assert.Equal(FindParticipantResultType.NotFound, (await api.FindParticipantAsync("nobody-" + name)).Result);
            // A second participant with username plus "x" but the same email. Searching by that
            // email must then report MultipleHits instead of UniqueHit.
            model.Username += "x";
            await api.CreateParticipantAsync(model);
            Assert.Equal(FindParticipantResultType.MultipleHits, (await api.FindParticipantAsync(email: model.Email)).Result);

            // The communication belongs to a fresh login of account 0, the same account as api,
            // which then adds the new participant.
            var (_, guid) = await NewCommunicationAsync();
            await api.AddParticipantToCommunicationAsync(guid, created.ParticipantGuid, true);
            Assert.Contains(created.ParticipantGuid, await api.GetParticipantsInCommunicationAsync(guid));
            Assert.Contains(await api.GetKnownParticipantsAsync(), p => p.ParticipantGuId == created.ParticipantGuid);
            await api.RemoveParticipantFromCommunicationAsync(guid, created.ParticipantGuid);
            Assert.DoesNotContain(created.ParticipantGuid, await api.GetParticipantsInCommunicationAsync(guid));
        }

        [Fact]
        public async Task UpdateWaitsForTheVerificationCode()
        {
            // Uses account 2, so renaming it does not affect the display names the other tests
            // rely on.
            var api = await _server.LoginAsync(2);
            var me = api.CurrentLoggedInUserId;
            // Only lines printed after this count are searched, so codes from earlier tests are
            // ignored.
            var before = _server.OutputCount;
            await api.UpdateParticipantAsync(me, new ParticipantUpdateModel { DisplayName = "Renamed", Lastname = "Renamed" });
            // The update is held back: the name stays unchanged until the printed code is
            // verified.
            Assert.NotEqual("Renamed", (await api.GetParticipantAsync(me)).DisplayName);

            await Assert.ThrowsAsync<ContextServiceException>(() => api.VerifyCodeToUpdateParticipantAsync(me, "wrong"));
            // Takes the last stand-alone run of 4 to 8 digits that the server printed since the
            // update as the verification code.
            var code = Regex.Matches(_server.OutputSince(before), @"\b\d{4,8}\b").Cast<Match>().Last().Value;
            await api.VerifyCodeToUpdateParticipantAsync(me, code);
            Assert.Equal("Renamed", (await api.GetParticipantAsync(me)).DisplayName);
        }

        [Fact]
        public async Task NotificationsAndSmsGoToTheOutbox()
        {
            var (api, guid) = await NewCommunicationAsync();
            var other = (await _server.LoginAsync(1)).CurrentLoggedInUserId;
            await api.AddParticipantToCommunicationAsync(guid, other, false);
            // Marks the output position so the checks below only see what these three sends print.
            var before = _server.OutputCount;

            // Each text carries its own number, so each send can be found in the printed outbox by
            // itself.
            await api.NotifyByEmailAsync(guid, other, "other@example.org", "mail text 4711", EmailNotificationTemplateType.TPL001, NotificationLinkType.CommunicationLink);
            await api.NotifyBySmsAsync(guid, other, "sms text 4712", NotificationLinkType.TokenLink);
            await api.SendSmsAsync("+436641234567", "plain sms 4713");

            var outbox = _server.OutputSince(before);
            Assert.Contains("mail text 4711", outbox);
            Assert.Contains("sms text 4712", outbox);
            Assert.Contains("plain sms 4713", outbox);
            // Only the two notifications carry the communication guid. Exactly one activity of
            // each type is expected, with the plain text.
            var activities = await api.GetActivitiesForCommunicationAsync(guid, null);
            Assert.Equal("mail text 4711", activities.OfType<EmailNotificationSentActivity>().Single().Text);
            Assert.Equal("sms text 4712", activities.OfType<SmsNotificationSentActivity>().Single().Text);
        }

        [Fact]
        public async Task ActivitiesBySinceBeforeIdAndCommunication()
        {
            var (api, guid) = await NewCommunicationAsync();
            // Casting null to long? picks the overload that filters by timestamp. The (Guid?) cast
            // further down picks the one that filters by activity id.
            var all = await api.GetActivitiesAsync((long?) null);
            var created = all.OfType<CommunicationCreatedActivity>().Single(a => a.CommunicationGuId == guid);
            var message = await api.AddMessageToCommunicationAsync(guid, new CreateMessageModel { Content = "x" });

            // Asking for activities since the creation timestamp must leave out the creation
            // activity itself, and the null-conditional tolerates null entries in the list.
            var since = await api.GetActivitiesAsync(created.TimestampUnix);
            Assert.DoesNotContain(since, a => a?.Guid == created.Guid);
            var messageActivity = since.OfType<MessageCreatedActivity>().Single(a => a.ResourceGuId == message);
            // The count query with the same timestamp must agree with the length of the list.
            Assert.Equal(since.Count, await api.GetActivityCountAsync(created.TimestampUnix));
            // Asking for activities before the message activity's id must include the earlier
            // creation activity.
            Assert.Contains(await api.GetActivitiesAsync((Guid?) messageActivity.Guid), a => a?.Guid == created.Guid);

            Assert.Equal(messageActivity.Guid, (await api.GetActivityAsync(messageActivity.Guid)).Single().Guid);
            // An unknown activity id yields an empty list, not an exception.
            Assert.Empty(await api.GetActivityAsync(Guid.NewGuid()));

            var ofCommunication = await api.GetActivitiesForCommunicationAsync(guid, null);
            // Every activity returned for a communication must carry that communication's guid,
            // and the count query must match the list.
            Assert.All(ofCommunication, a => Assert.Equal(guid, a.CommunicationGuId));
            Assert.Equal(ofCommunication.Count, await api.GetCountActivitiesForCommunicationAsync(guid, null));
        }

        [Fact]
        public async Task StatusPasswordStatisticsAndPhone()
        {
            var api = await _server.LoginAsync(0);
            var status = await api.GetApiStatusAsync();
            Assert.Equal(ApiStatusType.ONLINE, status.Status);
            Assert.False(string.IsNullOrEmpty(status.Version));

            // The server generates a password of exactly the requested length.
            var password = await api.GetGeneratedPasswordAsync(20);
            Assert.Equal(20, password.Length);

            await api.AddMessageToCommunicationAsync((await NewCommunicationAsync()).Communication, new CreateMessageModel { Content = "x" });
            // Adds a message first, so the statistics for the last hour, up to a minute ahead,
            // must include a MessageCreated entry.
            var statistics = await api.GetStatisticsAsync(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddMinutes(1), false);
            Assert.Contains(statistics, s => s.ToString().Contains("MessageCreated"));

            // A national number with a leading 0 and a space comes back in international form,
            // with +43 in place of the 0. Text with no number fails.
            Assert.Equal("+436641234567", await api.GetFormattedPhoneNumberAsync("0664 1234567"));
            await Assert.ThrowsAsync<ContextServiceException>(() => api.GetFormattedPhoneNumberAsync("no number"));
        }
    }
}
