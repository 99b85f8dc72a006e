/*
 * Drives the add-in's settings dialog, contact dialog and contact form region through their
 * controls, as a user would, against the shared add-in and server. Each test class instance resets
 * the fixture in its constructor, so windows, settings and recorded message boxes start clean for
 * each test. A modal dialog is opened with Post, found once it is visible in OpenForms, and then
 * handled by control name through Find, always inside fx.Ui. Message boxes are answered by the
 * fixture's timer, and their texts are compared with GlobalSetting.GetProperty values.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OfficeStubs;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace WelleVo.Tests
{
    [Collection("addin")]
    public class DialogTests
    {
        private readonly AddInFixture fx;

        public DialogTests(AddInFixture fx)
        {
            this.fx = fx;
            fx.Reset();
        }

        /// <summary>
        /// Controls.Find with true searches nested pages too; Single fails the test when the name
        /// is missing or appears more than once. Callers run it on the UI thread.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private void SetText(Control parent, string name, string text) => fx.Ui(() => Find<Control>(parent, name).Text = text);

        private string Text(Control parent, string name) => fx.Ui(() => Find<Control>(parent, name).Text);

        private void Press(Control parent, string name) => fx.Ui(() => Find<Button>(parent, name).PerformClick());

        /// <summary>Runs an action that opens a modal dialog and returns the dialog once it is shown.</summary>
        private T OpenModal<T>(Action open) where T : Form
        {
            // Posted rather than invoked, because the action blocks in ShowDialog until the dialog
            // closes.
            fx.Post(open);
            T dialog = null;
            // The condition runs on the UI thread and stores the first visible dialog of type T as
            // a side effect, so the caller gets it back once the wait ends.
            fx.WaitFor(() => (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name);
            // Every page in pnlMain must be enabled; a disabled page fails the test, and the
            // message names that page.
            Assert.All(fx.Ui(() => Find<Panel>(dialog, "pnlMain").Controls.Cast<Control>().Where(p => !p.Enabled).Select(p => p.Name).ToList()),
                page => Assert.Fail("The page " + page + " of the modal " + typeof(T).Name + " is disabled"));
            return dialog;
        }

        /// <summary>A contact opened in its inspector; the add-in's form region in it.</summary>
        private Control OpenContact(ContactItem contact) => fx.Ui(() =>
        {
            contact.Display();
            // The active inspector is cast to OutlookInspector to reach its form regions; Single
            // expects exactly one, the add-in's region, returned as its control.
            return (Control)((OutlookInspector)fx.App.ActiveInspector()).FormRegions.Single();
        });

        private ContactItem NewContact(string name, string id = null, string guid = null) => fx.Ui(() =>
        {
            var contact = (ContactItem)fx.App.CreateItem(OlItemType.olContactItem);
            contact.FullName = name;
            if (id != null)
            {
                // The two user properties are written only when an id is given; guid may then
                // still be null.
                contact.ItemProperties.Add("ContextUserID", OlUserPropertyType.olText).Value = id;
                contact.ItemProperties.Add("ContextUserGUID", OlUserPropertyType.olText).Value = guid;
            }
            contact.Save();
            return contact;
        });

        /// <summary>
        /// Find returns null for a property the contact does not have, and the ?. then yields null
        /// instead of throwing.
        /// </summary>
        private static string UserProperty(ContactItem contact, string name) => contact.UserProperties.Find(name)?.Value;

        [Fact]
        public void SettingsCheckCredentialsAndSave()
        {
            var setting = OpenModal<Setting>(() => fx.Button("bttSettings").PerformClick());
            var pages = fx.Ui(() => Find<Panel>(setting, "pnlMain").Controls.Cast<Control>().ToList());
            // The dialog has seven pages, and on opening only the credentials page is visible.
            Assert.Equal(7, pages.Count);
            Assert.Equal(AddInFixture.User, Text(setting, "txbUser"));
            Assert.Equal(AddInFixture.Password, Text(setting, "txbPassword"));
            Assert.Equal(new[] { "Setting_Credential" }, fx.Ui(() => pages.Where(p => p.Visible).Select(p => p.Name)));

            // A wrong password must produce the login error box and mark the user box pink; the
            // right credentials of another account then show its role and mark the password green.
            SetText(setting, "txbPassword", "wrong");
            Press(setting, "bttCheckCredentials");
            Assert.Equal(GlobalSetting.GetProperty("ER_LOGIN_NOT_CORRECT"), fx.WaitForMessage());
            Assert.Equal(Color.LightPink, fx.Ui(() => Find<TextBox>(setting, "txbUser").BackColor));
            SetText(setting, "txbPassword", "Bob-Pass-2");
            SetText(setting, "txbUser", "bob.member");
            Press(setting, "bttCheckCredentials");
            fx.WaitFor(() => Find<TextBox>(setting, "txbRole").Text == "Member", "the role");
            Assert.Equal(Color.LightGreen, fx.Ui(() => Find<TextBox>(setting, "txbPassword").BackColor));

            Press(setting, "bttFolder");
            Assert.Equal(new[] { "Setting_Folder" }, fx.Ui(() => pages.Where(p => p.Visible).Select(p => p.Name)));
            var drafts = fx.Ui(() => fx.App.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts));
            // The next folder pick returns Drafts, so pressing the folder button fills the
            // In-folder box without any picker window.
            fx.Ui(() => ((OutlookNameSpace)fx.App.Session).NextPickedFolder = drafts);
            Press(setting, "bttSelectINFolder");
            Assert.Equal(drafts.FullFolderPath, Text(setting, "txbINfolder"));
            Press(setting, "bttSync");
            // The saved interval (60 minutes) is preselected, so saving without touching it keeps it.
            Assert.Equal(4, fx.Ui(() => Find<ComboBox>(setting, "cmbSyncEvery").SelectedIndex));
            Press(setting, "bttMessage");
            // Index 6 of the lifetime list is saved as MessageLifetime 7, as the final assertion
            // checks.
            fx.Ui(() => Find<ComboBox>(setting, "cmbLifetime").SelectedIndex = 6);
            Press(setting, "txbSMS");
            SetText(setting, "txbSMSSignature", "Bob's office");

            // The sync timer is stopped before Save, so a running timer with a 3,600,000 ms
            // interval (60 × 60 × 1000) afterwards shows that Save restarted it with the saved 60
            // minutes.
            var timer = (Timer)typeof(ThisAddIn).GetField("tmrSync", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fx.AddIn);
            fx.Ui(() => timer.Stop());
            Press(setting, "bttSave");

            fx.WaitFor(() => !setting.Visible, "the dialog to close");
            // Reload rereads the stored values, so the checks below see what Save wrote, not
            // values still held in memory. The next test's Reset restores the default account.
            fx.Ui(() => fx.Settings.Reload());
            Assert.Equal("bob.member", fx.Settings["username"]);
            Assert.Equal("Bob-Pass-2", Secure.ToInsecureString(Secure.DecryptString((string)fx.Settings["password"])));
            // The stored password must differ from the plain text, while decrypting it gives the
            // plain text back.
            Assert.NotEqual("Bob-Pass-2", fx.Settings["password"]);
            Assert.Equal(drafts.FullFolderPath, fx.Settings["InFolder"]);
            Assert.Equal(drafts.FullFolderPath, GlobalSetting.folderIN.FullFolderPath);
            Assert.Equal(fx.Sent.FullFolderPath, fx.Settings["SentFolder"]);
            Assert.Equal((true, 60, 7, "Bob's office"),
                ((bool)fx.Settings["EnableSync"], (int)fx.Settings["SyncEveryMinute"], (int)fx.Settings["MessageLifetime"], (string)fx.Settings["SMSSignature"]));
            Assert.True(fx.Ui(() => timer.Enabled && timer.Interval == 60 * 60 * 1000), "Save restarts the sync timer");
        }

        [Fact]
        public void ContactDialogFindsAContextUserAndStoresIt()
        {
            var contact = NewContact("");
            var region = OpenContact(contact);
            var dialog = OpenModal<Contact>(() => Find<Button>(region, "bttChangeUser").PerformClick());
            var search = fx.Ui(() => Find<Control>(dialog, "ContactSearch"));

            // Each search failure is one message box: an empty name, an unknown name and, under a
            // customer account, missing search permission. The default settings are applied again
            // afterwards.
            SetText(search, "txbUsername", "");
            Press(search, "bttFindUserbyUserName");
            Assert.Equal(GlobalSetting.GetProperty("ER_MANDATORY_USERNAME"), fx.WaitForMessage());
            SetText(search, "txbUsername", "nobody.here");
            Press(search, "bttFindUserbyUserName");
            Assert.Equal(GlobalSetting.GetProperty("ER_USER_NOT_FOUND"), fx.WaitForMessage());
            fx.Ui(() => fx.ApplySettings("carol.customer", "Carol-Pass-3"));
            SetText(search, "txbUsername", "bob.member");
            Press(search, "bttFindUserbyUserName");
            Assert.Equal(GlobalSetting.GetProperty("ER_SEARCH_PERMISSION"), fx.WaitForMessage());
            fx.Ui(() => fx.ApplySettings());

            // The mobile number is typed with spaces, and the search by e-mail and mobile must
            // still find the user.
            SetText(search, "txbEmail", "bob@example.test");
            SetText(search, "txbMobilePhone", "+43 664 1000002");
            Press(search, "bttFindUserByNameEmail");
            fx.WaitFor(() => Find<TextBox>(dialog, "txbContactUserID").Text == "bob.member", "bob found by e-mail and mobile");
            var guid = Text(dialog, "txbContactGUID");

            // With both user id and e-mail cleared, OK shows the error in lblError instead of a
            // message box and leaves the dialog open.
            SetText(dialog, "txbContactUserID", "");
            SetText(dialog, "txbContactEMail", "");
            Press(dialog, "bttOK");
            Assert.Equal(GlobalSetting.GetProperty("ER_MANDATORY_EMAIL"), Text(dialog, "lblError"));
            Assert.True(fx.Ui(() => dialog.Visible));

            Press(dialog, "bttSearch");
            Assert.Equal(new[] { "ContactSearch" }, fx.Ui(() => Find<Panel>(dialog, "pnlMain").Controls.Cast<Control>().Where(p => p.Visible).Select(p => p.Name)));
            // txbUsername still holds the name typed earlier, so this search by user name finds
            // the same user again.
            Press(search, "bttFindUserbyUserName");
            fx.WaitFor(() => Find<TextBox>(dialog, "txbContactUserID").Text == "bob.member", "bob found by user name");
            Press(dialog, "bttOK");

            // The form region reloads after the dialog closes and shows the id in upper case; the
            // contact also takes over the found user's name and e-mail address.
            fx.WaitFor(() => Find<TextBox>(region, "txbContextUserID").Text == "BOB.MEMBER", "the region to reload after the dialog");
            fx.Ui(() =>
            {
                Assert.Equal(("Bob Member", "bob@example.test"), (contact.FullName, contact.Email1Address));
                Assert.Equal("BOB.MEMBER", UserProperty(contact, "ContextUserID"));
                Assert.Equal(guid.ToUpper(), UserProperty(contact, "ContextUserGUID"));
            });
            // No box is left unread, so the successful steps raised none.
            Assert.Empty(fx.TakeMessages());
        }

        [Fact]
        public void ContactDialogCreatesAContextUser()
        {
            var contact = NewContact("Erin Example");
            var dialog = OpenModal<Contact>(() => Find<Button>(OpenContact(contact), "bttChangeUser").PerformClick());
            var newUser = fx.Ui(() => Find<Control>(dialog, "ContactNewContextUser"));
            // Random digits from 2000000 to 9999998 give a different mobile number on each run.
            var mobile = "+43664" + new Random().Next(2000000, 9999999);
            // The server's output count taken here means OutputSince covers only what this user
            // creation sends.
            var outbox = fx.Server.OutputCount;

            Press(dialog, "bttNewUser");
            // bttNewUser fills in a suggested user name, and the SMS text must contain it.
            var user = Text(newUser, "txbUsername");
            SetText(dialog, "txbFirstName", "Erin");
            SetText(dialog, "txbLastName", "Example");
            SetText(newUser, "txbEmail", "erin@example.test");
            SetText(newUser, "txbMobilePhone", mobile);
            Assert.Contains(user, Text(dialog, "txbSMSText"));
            Press(dialog, "bttCreateNewUser");

            fx.WaitFor(() => Find<TextBox>(dialog, "txbContactUserID").Text == user, "the new user");
            Assert.Contains(user, fx.Server.OutputSince(outbox));
            Press(dialog, "bttOK");
            fx.WaitFor(() => !dialog.Visible, "the dialog to close");
            // OK stores the new user name in upper case together with a parseable GUID.
            Assert.Equal(user.ToUpper(), fx.Ui(() => UserProperty(contact, "ContextUserID")));
            Assert.True(Guid.TryParse(fx.Ui(() => UserProperty(contact, "ContextUserGUID")), out _));
            Assert.Empty(fx.TakeMessages());
        }

        [Fact]
        public void ContactFormRegionShowsAndRemovesTheContextUser()
        {
            var guid = Guid.NewGuid().ToString().ToUpper();
            var contact = NewContact("Bob Member", "BOB.MEMBER", guid);

            var region = OpenContact(contact);

            Assert.Equal(("BOB.MEMBER", guid), fx.Ui(() => (Find<TextBox>(region, "txbContextUserID").Text, Find<TextBox>(region, "txbGUID").Text)));
            // The removal is checked right after the click without waiting, so it clears the
            // region's boxes and the contact's properties before PerformClick returns.
            fx.Ui(() => Find<Button>(region, "bttRemoveUser").PerformClick());
            fx.Ui(() =>
            {
                Assert.Equal(("", ""), (Find<TextBox>(region, "txbContextUserID").Text, Find<TextBox>(region, "txbGUID").Text));
                Assert.Equal(("", ""), (UserProperty(contact, "ContextUserID"), UserProperty(contact, "ContextUserGUID")));
            });
        }
    }
}
