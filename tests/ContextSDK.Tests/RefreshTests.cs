/*
 * Tests Context.RefreshAsync, which reads the server's activity feed and applies each activity to
 * a persistence store. Store is an in-memory IActivityPersistence that keeps users and
 * communications in dictionaries, message texts in a list, and other calls as lines in Log. It
 * saves the refresh timestamp it is given. FailOn makes CreateNewMessageAsync throw for one
 * decrypted text, so the first test can check that a failing activity is skipped while later ones
 * are still applied and the timestamp still advances. A second refresh must not apply the same
 * messages again. The second test refreshes after a one-second token has expired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using ContextSDK.Model.Persistence;
using Xunit;

namespace ContextSDK.Tests
{
    [Collection("server")]
    public class RefreshTests
    {
        private readonly ServerFixture _server;

        public RefreshTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// One class implements the user, communication and message interfaces, so all three type
        /// arguments of Context and the store can be the same type.
        /// </summary>
        public class Entity : BaseEntity, IContextUser, IContextCommunication, IContextMessage
        {
            public string Text { get; set; }
        }

        /// <summary>
        /// Records what the refresh applies; a message text named in FailOn makes the store throw.
        /// </summary>
        private class Store : IActivityPersistence<Entity, Entity, Entity>
        {
            public readonly Dictionary<Guid, Entity> Users = new Dictionary<Guid, Entity>();
            public readonly Dictionary<Guid, Entity> Communications = new Dictionary<Guid, Entity>();
            public readonly List<string> Messages = new List<string>();
            public readonly List<string> Log = new List<string>();
            public string FailOn;
            /// <summary>
            /// Stays null until the refresh saves a timestamp, so null means nothing has been
            /// refreshed yet.
            /// </summary>
            private long? _timestamp;

            public Entity GetUser(Guid guid) => Users.TryGetValue(guid, out var u) ? u : null;
            /// <summary>
            /// Keeps the username as Text, which AddUserToCommunication writes into the "joined"
            /// line of the log.
            /// </summary>
            public Entity CreateUser(ParticipantModel p) => Users[p.ParticipantGuId] = new Entity { Guid = p.ParticipantGuId, Text = p.Username };
            public void UpdateUser(ParticipantUpdatedActivity a) => Log.Add("updated " + a.ParticipantGuId);
            public Entity GetCommunication(Guid guid) => Communications.TryGetValue(guid, out var c) ? c : null;

            /// <summary>
            /// Decrypts the title with the key the refresh passes in, so the stored text is the
            /// plain title.
            /// </summary>
            public async Task<Entity> CreateCommunicationAsync(CommunicationCreatedActivity a, string key) =>
                Communications[a.CommunicationGuId] = new Entity { Guid = a.CommunicationGuId, Text = await CryptoUtils.DecryptSmallStringAsync(a.Title, key) };

            public Task UpdateCommunicationChangedAsync(CommunicationChangedActivity a, string key) => Task.CompletedTask;
            public void DeleteCommunication(Guid guid) => Communications.Remove(guid);
            public void AddUserToCommunication(Entity user, Entity communication) => Log.Add("joined " + user.Text);
            public void AddMessageToCommunication(Guid communication, Entity message) => Messages.Add(message.Text);
            public Task AddFileToCommunicationAsync(Guid communication, FileUploadedActivity file, string key) => Task.CompletedTask;
            public void RemoveParticipantFromCommunication(Guid communication, Guid participant) => Log.Add("left " + participant);
            public Entity GetMessage(Guid guid) => null;

            public async Task<Entity> CreateNewMessageAsync(MessageCreatedActivity a, string key)
            {
                var text = await CryptoUtils.DecryptSmallStringAsync(a.Text, key);
                // The failure happens after decryption, so the test shows that the text arrived
                // correctly and that the store, not the crypto, failed.
                if (text == FailOn) throw new InvalidOperationException("store failed");
                return new Entity { Guid = a.ResourceGuId, Text = text };
            }

            public void DeleteMessage(Guid communication, Guid message) => Log.Add("message deleted");
            public Task CreateFileMetaData(FileCreatedActivity a, string key) => Task.CompletedTask;
            public void DeleteFile(Guid communication, Guid file) => Log.Add("file deleted");
            public void HandleFileDownloaded(FileDownloadedActivity a) => Log.Add("downloaded");
            public void CreateActivityLog(LogActivity a) => Log.Add("log");
            public long? GetLastRefreshTimestamp() => _timestamp;
            public void SetLastRefreshTimestamp(long? timestamp) => _timestamp = timestamp;
        }

        [Fact]
        public async Task RefreshAppliesTheFeedSkipsAFailingActivityAndAdvancesTheTimestamp()
        {
            var sender = await _server.LoginAsync(0);
            var recipient = _server.Accounts[1];
            // FailOn matches the content of the first message sent below.
            var store = new Store { FailOn = "breaks the store" };
            var context = new Context<Entity, Entity, Entity>(store, _server.Configuration());
            // The recipient's guid comes from this login, and the sender uses it to add the
            // recipient to the communication.
            var recipientGuid = await context.LoginAsync(recipient.User, recipient.Password, true);
            var seen = new List<ActivityType>();
            // Records every MessageCreated event raised during the refresh.
            context.Events.MessageCreated += (s, a) => seen.Add(a.ActivityType);

            var guid = await sender.CreateCommunicationAsync(new CreateCommunicationModel { Title = "Refreshed", Description = "", LifeTime = 5 });
            await sender.AddParticipantToCommunicationAsync(guid, recipientGuid, false);
            await sender.AddMessageToCommunicationAsync(guid, new CreateMessageModel { Content = "breaks the store" });
            await sender.AddMessageToCommunicationAsync(guid, new CreateMessageModel { Content = "stored" });
            await context.RefreshAsync();

            Assert.Equal("Refreshed", store.GetCommunication(guid).Text);
            // Only the second message is stored, because the first one threw in the store and was
            // skipped without stopping the refresh.
            Assert.Equal(new[] { "stored" }, store.Messages);
            // Both messages raise the event, including the one the store rejected.
            Assert.Equal(2, seen.Count);
            Assert.Contains("joined " + recipient.User, store.Log);
            // The saved timestamp must be that of the newest activity in the communication, even
            // though an earlier activity failed.
            var last = (await context.GetActivitiesForCommunicationAsync(guid, null)).Max(a => a.TimestampUnix);
            Assert.Equal(last, store.GetLastRefreshTimestamp());

            // A second refresh starts from the saved timestamp, so the message list must stay at
            // one entry.
            await context.RefreshAsync();
            Assert.Equal(new[] { "stored" }, store.Messages);
        }

        [Fact]
        public async Task RefreshAfterTheTokenExpiredLogsInAgain()
        {
            // A private server whose tokens expire after one second.
            using (var server = new ServerFixture(1))
            {
                var store = new Store();
                var context = new Context<Entity, Entity, Entity>(store, server.Configuration());
                await context.LoginAsync(server.Accounts[1].User, server.Accounts[1].Password);
                // Waits past the token's lifetime, so the refresh can only succeed after logging
                // in again.
                await Task.Delay(1500);

                await context.RefreshAsync();
                // The refresh finished and saved a timestamp.
                Assert.NotNull(store.GetLastRefreshTimestamp());
            }
        }
    }
}
