/*
 * Drives the add-in through a shared fixture to check three things: startup wiring, the sync that
 * turns server communications into inbox mails, and the settings written when a store is added.
 * Each test resets the fixture in the constructor, acts through the Outlook stubs, then reads back
 * settings, logs, folders, buttons and ribbon state. Outlook objects and settings are touched
 * inside fx.Ui, and both sync tests finish by checking that no messages or errors are left over.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using OfficeStubs;
using Xunit;

namespace WelleVo.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another and share the fixture, which matters
    /// because GlobalSetting is reached through static members.
    /// </summary>
    [Collection("addin")]
    public class StartAndSyncTests
    {
        private readonly AddInFixture fx;

        public StartAndSyncTests(AddInFixture fx)
        {
            this.fx = fx;
            // xUnit builds a new instance for each test while the fixture lives on, so without
            // this reset one test's folders, settings and messages would carry into the next.
            fx.Reset();
        }

        /// <summary>
        /// Reads the private delegate field behind an event, which shows which method is
        /// subscribed; if the field name is absent, GetField yields null and the test fails with an
        /// exception rather than a failed assertion.
        /// </summary>
        private static Delegate Handler(object source, string name) =>
            (Delegate)source.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);

        [Fact]
        public void StartupPreparesFilesFoldersEventsAndTimer()
        {
            Assert.Equal(Path.Combine(fx.DataDir, "data", "WelleVo"), GlobalSetting.UserSettingPath);
            foreach (var logo in new[] { "Logo3.png", "Logo7.png", "Logo8.png" })
                Assert.True(new FileInfo(fx.LogFile(logo)).Length > 0, logo);
            Assert.Equal(fx.Inbox.FullFolderPath, GlobalSetting.folderIN.FullFolderPath);
            Assert.Equal(fx.Sent.FullFolderPath, GlobalSetting.folderSENT.FullFolderPath);

            Assert.Equal("Application_ItemSend", Handler(fx.App, "ItemSend").Method.Name);
            Assert.Equal("Application_NewMail", Handler(fx.App, "NewMail").Method.Name);
            Assert.NotNull(Handler(fx.App, "ItemLoad"));
            Assert.Equal("Stores_StoreAdd1", Handler(fx.App.Session.Stores, "StoreAdd").Method.Name);
            Assert.NotNull(Handler(fx.App.Inspectors, "NewInspector"));

            // The timer field is private, so it is read by reflection.
            var timer = (System.Windows.Forms.Timer)typeof(ThisAddIn).GetField("tmrSync", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fx.AddIn);
            Assert.True(fx.Ui(() => timer.Enabled));
            // 60 * 60 * 1000 = 3,600,000 ms, one hour between automatic syncs.
            Assert.Equal(60 * 60 * 1000, timer.Interval);
            // Single also proves the factory created exactly one ribbon.
            Assert.Same(GlobalSetting.ribbonContext, fx.Factory.GetRibbonFactory().Ribbons.Single());
        }

        [Fact]
        public async Task SyncTurnsACommunicationIntoOneInboxMailWithItsFile()
        {
            var file = fx.TempFile("report.txt", "quarterly numbers");
            // Braces and angle brackets in the text check that the body is escaped, not read as
            // markup or format placeholders.
            var communication = await fx.BobWritesAsync("Quarterly report", "Please read the report {draft}, Carol <carol@example.test> has it", file);

            fx.Sync();

            var mail = fx.MailsOf(fx.Inbox, communication).Single();
            fx.Ui(() =>
            {
                Assert.Equal("Quarterly report", mail.Subject);
                var body = new HtmlAgilityPack.HtmlDocument();
                body.LoadHtml(mail.HTMLBody);
                // DeEntitize turns entities such as &lt; back into characters, so the original
                // text can be compared.
                Assert.Contains("Please read the report {draft}, Carol <carol@example.test> has it", HtmlAgilityPack.HtmlEntity.DeEntitize(body.DocumentNode.InnerText));
                Assert.Contains("report.txt", mail.HTMLBody);
                Assert.Equal("Bob Member", mail.SentOnBehalfOfName);
                Assert.Contains("bob.member", mail.To);
                Assert.True(mail.UnRead);
                var attachment = mail.Attachments.Cast<Attachment>().Single(a => a.DisplayName == "report.txt");
                var copy = fx.TempFile("copy.txt");
                attachment.SaveAsFile(copy);
                Assert.Equal("quarterly numbers", File.ReadAllText(copy));
                Assert.Contains(mail.Attachments.Cast<Attachment>(), a => AddInFixture.Property(a, "http://schemas.microsoft.com/mapi/proptag/0x3712001E") == "Logo3432423");
            });
            Assert.Contains(communication.ToString(), File.ReadAllText(fx.LogFile("SyncData.csv")));
            Assert.Contains("ReceiveCommunication", fx.ReadLog("log.txt"));

            // The count taken here shows whether the second sync adds a duplicate mail.
            var count = fx.Ui(() => fx.Inbox.Items.Count);
            fx.Sync();
            Assert.Single(fx.MailsOf(fx.Inbox, communication));
            Assert.Equal(count, fx.Ui(() => fx.Inbox.Items.Count));
            // The sync button label carries the inbox unread count in brackets.
            Assert.Equal("Sync (" + fx.Ui(() => fx.Inbox.UnReadItemCount) + ")", fx.Button("bttSync").Label);
            Assert.Empty(fx.TakeMessages());
            Assert.Empty(fx.Errors);
        }

        [Fact]
        public async Task SyncStopsWithoutInFolderOrLoginAndSkipsDeletedCommunications()
        {
            var pending = await fx.BobWritesAsync("Pending", "Waits for a working sync");
            var deleted = await fx.BobWritesAsync("Deleted", "Never arrives");
            // The communication is deleted on the server before any sync, so no sync ever sees it.
            await (await fx.BobAsync()).DeleteCommunicationAsync(deleted);

            // An empty in-folder setting clears folderIN, so the sync button only shows a setup
            // message.
            fx.Ui(() => fx.ApplySettings(inFolder: ""));
            Assert.Null(GlobalSetting.folderIN);
            fx.Click("bttSync");
            Assert.Equal(GlobalSetting.GetProperty("ER_SETUP_INFOLDER_INCOMPLETE"), fx.WaitForMessage());
            Assert.Empty(fx.MailsOf(fx.Inbox, pending));

            fx.Ui(() => fx.ApplySettings(password: "wrong"));
            // The error log length is taken first, so the check after the sync sees only new
            // entries.
            var errors = fx.ReadLog("error.txt").Length;
            fx.Sync();
            Assert.Equal(GlobalSetting.GetProperty("ER_SYNC"), fx.WaitForMessage());
            Assert.Empty(fx.MailsOf(fx.Inbox, pending));
            Assert.True(fx.ReadLog("error.txt").Length > errors);

            // Default settings bring back a working sync, which delivers the pending mail but not
            // the deleted one.
            fx.Ui(() => fx.ApplySettings());
            fx.Sync();
            Assert.Single(fx.MailsOf(fx.Inbox, pending));
            Assert.Empty(fx.MailsOf(fx.Inbox, deleted));
            Assert.Empty(fx.TakeMessages());
            Assert.Empty(fx.Errors);
        }

        [Fact]
        public void AddedStoreGetsInAndSentFoldersInTheSettings()
        {
            // Adding a store rewrites both folder settings to point at the "context" root.
            fx.Ui(() => fx.App.Session.AddStore(@"C:\Mail\Archive.pst"));

            Assert.Equal(@"\\context\Inbox", fx.Settings["InFolder"]);
            Assert.Equal(@"\\context\Sent Items", fx.Settings["SentFolder"]);
            var root = fx.App.Session.Folders["context"];
            // The expected order has Sent Items before Inbox.
            Assert.Equal(new[] { "Sent Items", "Inbox" }, root.Folders.Cast<Folder>().Select(f => f.Name));
        }
    }
}
