/*
 * Runs the add-in for the whole test assembly on a dedicated STA thread with its own WinForms
 * message loop, and lets test threads drive it. The constructor points settings and data at a temp
 * dir and a ServerFixture, starts the add-in through IEntryPoint, and then blocks until the loop
 * is about to start. After that, every call that touches Outlook objects, forms or settings goes
 * through Ui or Post, which marshal onto that thread via a hidden control. A 50 ms timer on the
 * same thread records and answers each message box. Tests then read these texts with TakeMessages
 * or WaitForMessage.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ContextSDK;
using ContextSDK.Model;
using ContextSDK.Tests;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using OfficeStubs;
using Xunit;
using Application = System.Windows.Forms.Application;
using Factory = Microsoft.Office.Tools.Outlook.Factory;

namespace WelleVo.Tests
{
    /// <summary>
    /// One add-in for the whole assembly (Globals.ThisAddIn is write-once), loaded into the Office
    /// stand-in as the VSTO runtime loads it, on an STA thread running a WinForms message loop,
    /// with its settings pointed at a ContextServer on a free port and its files under a temp dir.
    /// A WinForms timer on that thread answers every MessageBox with Answer and keeps its text.
    /// </summary>
    public sealed class AddInFixture : IDisposable
    {
        /// <summary>
        /// Default account written by ApplySettings; BobWritesAsync looks this user name up as the
        /// participant it invites.
        /// </summary>
        public const string User = "alice.member", Password = "Alice-Pass-1";
        /// <summary>
        /// Found by reflection on the WinForms assembly; it is null when that nested form type or
        /// field does not exist, and AnswerMessageBoxes then falls back to the box's caption.
        /// </summary>
        private static readonly FieldInfo MessageText =
            typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm")?.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Background STA thread that owns every add-in object and form; it lives until Dispose
        /// exits its message loop.
        /// </summary>
        private readonly Thread thread;
        /// <summary>
        /// Box texts in the order they appeared; filled on the UI thread and drained from test
        /// threads, so every access takes its lock.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Boxes already recorded, so a box still visible on the next tick is not recorded or
        /// answered twice.
        /// </summary>
        private readonly List<Form> answered = new List<Form>();
        /// <summary>
        /// Hidden control created on the add-in thread; Ui and Post marshal through its handle.
        /// </summary>
        private Control ui;

        public ServerFixture Server { get; }
        public string DataDir { get; }
        public OutlookApplication App { get; private set; }
        public Factory Factory { get; private set; }
        public ThisAddIn AddIn { get; private set; }
        /// <summary>
        /// Read on the UI thread when a box is answered, so a test sets it before the action that
        /// raises the box.
        /// </summary>
        public DialogResult Answer { get; set; } = DialogResult.OK;
        /// <summary>
        /// Collects exceptions raised on the UI thread through Application.ThreadException; guarded
        /// by locking the list itself.
        /// </summary>
        public List<System.Exception> Errors { get; } = new List<System.Exception>();

        /// <summary>The add-in's Properties.Settings.Default (internal to the add-in).</summary>
        public ApplicationSettingsBase Settings { get; } = (ApplicationSettingsBase)typeof(ThisAddIn).Assembly
            .GetType("WelleVo.Properties.Settings").GetProperty("Default").GetValue(null);

        public AddInFixture()
        {
            // A fresh, unique directory each run, removed again in Dispose.
            DataDir = Path.Combine(Path.GetTempPath(), "WelleVo.Tests-" + Guid.NewGuid().ToString("N"));
            // Anything that resolves user data or config through these variables ends up under
            // DataDir.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(DataDir, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(DataDir, "config"));
            Server = new ServerFixture();

            var ready = new ManualResetEventSlim();
            System.Exception failure = null;
            thread = new Thread(() =>
            {
                try
                {
                    // With CatchException, an exception on the UI thread goes to ThreadException
                    // instead of ending the loop, and the handler below keeps it for tests to
                    // assert on.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    Application.ThreadException += (s, e) => { lock (Errors) Errors.Add(e.Exception); };
                    ui = new Control();
                    ui.CreateControl();
                    // Reading Handle forces the window handle to exist on this thread; without it,
                    // Invoke and BeginInvoke from test threads would have nothing to marshal to.
                    ui.Handle.ToString();
                    App = new OutlookApplication();
                    Factory = new Factory();
                    // Runs before the add-in exists, so ApplySettings skips GlobalSetting.setPath
                    // here.
                    ApplySettings();
                    AddIn = new ThisAddIn(Factory, App);
                    var entry = (IEntryPoint)AddIn;
                    // Initialize, InitializeDataBindings and FinishInitialization run in this
                    // order before the message loop starts, so the add-in's startup work happens
                    // on this thread.
                    entry.Initialize(App);
                    entry.InitializeDataBindings();
                    entry.FinishInitialization();
                    var closer = new System.Windows.Forms.Timer { Interval = 50 };
                    closer.Tick += (s, e) => AnswerMessageBoxes();
                    closer.Start();
                }
                catch (System.Exception ex)
                {
                    // Kept for the waiting constructor, which rethrows it wrapped; the thread then
                    // ends without a message loop.
                    failure = ex;
                }
                // Set on success and on failure alike, so the constructor never waits forever; the
                // loop starts only when startup did not fail.
                ready.Set();
                if (failure == null)
                    Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if Dispose never ends the
            // loop.
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            if (failure != null)
                throw new InvalidOperationException("The add-in did not start", failure);
        }

        private void AnswerMessageBoxes()
        {
            // The list is copied first because setting DialogResult closes the modal box and
            // changes OpenForms while it is being walked.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && !answered.Contains(form))
                {
                    answered.Add(form);
                    // When the reflected field is unavailable, MessageText?.GetValue yields null
                    // and the caption is recorded instead.
                    lock (messages) messages.Add((string)MessageText?.GetValue(form) ?? form.Text);
                    // Assigning DialogResult to a modal form ends its ShowDialog with that result,
                    // so the add-in code that opened the box continues.
                    form.DialogResult = Answer;
                }
        }

        /// <summary>The settings as the settings dialog stores them: this account, Inbox and Sent Items, hourly sync, log on.</summary>
        public void ApplySettings(string user = User, string password = Password, string inFolder = null)
        {
            Settings["username"] = user;
            // The password is stored encrypted with Secure, in the same form the settings dialog
            // uses, and the add-in decrypts it when it reads the setting.
            Settings["password"] = Secure.EncryptString(Secure.ToSecureString(password));
            Settings["APIURI"] = Server.Uri;
            Settings["APIKEY"] = Server.ApiKey;
            // Without inFolder, the Inbox is used; a test can pass another folder path to change
            // it.
            Settings["InFolder"] = inFolder ?? Inbox.FullFolderPath;
            Settings["SentFolder"] = Sent.FullFolderPath;
            Settings["EnableSync"] = true;
            Settings["SyncEveryMinute"] = 60;
            Settings["Log"] = true;
            Settings["SMSSignature"] = "";
            // Save persists the values so that a Reload, as in the settings test, reads back these
            // values.
            Settings.Save();
            // GlobalSetting.setPath runs only once the add-in exists; callers other than the
            // constructor run this method on the UI thread.
            if (AddIn != null)
                GlobalSetting.setPath();
        }

        /// <summary>Called by each test first: default settings, no open windows, no kept messages.</summary>
        public void Reset()
        {
            Ui(() =>
            {
                // The list is copied because Close removes forms from OpenForms; only live
                // top-level windows are closed.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.TopLevel && !f.IsDisposed).ToList())
                    form.Close();
                // Open mail and contact inspectors are closed without saving, so a test never
                // starts with an item left open by an earlier one.
                foreach (Inspector inspector in App.Inspectors)
                    inspector.Close(OlInspectorClose.olDiscard);
                ApplySettings();
            });
            // Done after the UI work, so a Cancel answer left by an earlier test cannot answer a
            // box raised while closing windows.
            Answer = DialogResult.OK;
            TakeMessages();
            lock (Errors) Errors.Clear();
        }

        public Folder Inbox => App.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
        public Folder Sent => App.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);

        /// <summary>
        /// Invoke blocks until the action has run on the UI thread and passes its exceptions back
        /// to the caller.
        /// </summary>
        public void Ui(Action action) => ui.Invoke(action);
        public T Ui<T>(Func<T> func) => (T)ui.Invoke(func);

        /// <summary>Runs an action that may open a modal window without waiting for it.</summary>
        public void Post(Action action) => ui.BeginInvoke(action);

        public void Click(string button) => Ui(() => Button(button).PerformClick());

        /// <summary>
        /// Single throws when no ribbon button, or more than one, has that name.
        /// </summary>
        public RibbonButton Button(string name) => Factory.GetRibbonFactory().Ribbons.SelectMany(r => r.Tabs)
            .SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().Single(b => b.Name == name);

        /// <summary>Waits (checking on the UI thread) until the condition holds.</summary>
        public void WaitFor(Func<bool> condition, string what, int milliseconds = 20000)
        {
            // The condition is evaluated on the UI thread every 50 ms. With the default 20000 it
            // fails once waited reaches 20050 with the condition still false, after about 400
            // checks; the exception lists the recorded boxes and errors.
            for (var waited = 0; !Ui(condition); waited += 50)
            {
                if (waited > milliseconds)
                    throw new TimeoutException("Waited in vain for " + what + "; messages: " + string.Join(" | ", messages) +
                                               "; errors: " + string.Join(" | ", Errors.Select(e => e.Message)));
                Thread.Sleep(50);
            }
        }

        /// <summary>The texts of the message boxes shown since the last call.</summary>
        public string[] TakeMessages()
        {
            lock (messages)
            {
                // Copying and clearing under one lock means a box recorded in between is neither
                // lost nor returned twice.
                var taken = messages.ToArray();
                messages.Clear();
                return taken;
            }
        }

        public string WaitForMessage()
        {
            WaitFor(() => { lock (messages) return messages.Count > 0; }, "a message box");
            // Single makes the test fail when two or more boxes came up instead of one.
            return TakeMessages().Single();
        }

        public string LogFile(string name) => Path.Combine(GlobalSetting.UserSettingPath, name);

        public string ReadLog(string name)
        {
            try
            {
                // FileShare.ReadWrite lets the log be read while the add-in still has it open for
                // writing.
                using (var stream = new FileStream(LogFile(name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return new StreamReader(stream).ReadToEnd();
            }
            catch (IOException)
            {
                // A missing file or directory, or any other IOException, reads as empty text, so
                // callers polling before the first log line see zero markers.
                return "";
            }
        }

        /// <summary>Clicks the sync button and waits until the sync has logged its end.</summary>
        public void Sync()
        {
            // The end markers already in the log are counted before the click, so an earlier
            // sync's end cannot satisfy the wait.
            var ends = Count(ReadLog("log.txt"), ":99-");
            Click("bttSync");
            WaitFor(() => Count(ReadLog("log.txt"), ":99-") > ends, "the end of the sync");
        }

        /// <summary>
        /// Split yields one more piece than there are matches; for "a:99-b:99-" it gives "a", "b"
        /// and "" and returns 2.
        /// </summary>
        private static int Count(string text, string part) => text.Split(new[] { part }, StringSplitOptions.None).Length - 1;

        /// <summary>The mails of a folder that belong to a communication.</summary>
        public List<MailItem> MailsOf(Folder folder, Guid communication) => Ui(() => folder.Items.Cast<object>().OfType<MailItem>()
            .Where(m => Property(m, GlobalSetting.PropContextCommGUID) == communication.ToString()).ToList());

        /// <summary>
        /// Uses dynamic binding so mails, replies and attachments can all be read through their
        /// PropertyAccessor.
        /// </summary>
        public static string Property(dynamic item, string name)
        {
            try
            {
                return Convert.ToString(item.PropertyAccessor.GetProperty(name));
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // Any COMException from the accessor yields null rather than failing the test.
                return null;
            }
        }

        public Task<ContextApi> BobAsync() => Server.LoginAsync(1);

        /// <summary>Bob opens a communication with this account, writes a message and, if given, a file.</summary>
        public async Task<Guid> BobWritesAsync(string subject, string text, string file = null)
        {
            var bob = await BobAsync();
            // The account that ApplySettings stores is looked up by user name to get the
            // participant GUID to invite.
            var alice = (await bob.FindParticipantAsync(User)).ParticipantGuId;
            var communication = await bob.CreateCommunicationAsync(new CreateCommunicationModel
            {
                Title = subject, Description = "", LifeTime = 30, InvitationsAllowed = CommunicationInvitationRole.All
            });
            // The invitation is added before the message, so both the message and the optional
            // file land in a communication this account can see.
            await bob.AddParticipantToCommunicationAsync(communication, alice, false);
            await bob.AddMessageToCommunicationAsync(communication, new CreateMessageModel { Content = text });
            if (file != null)
                await bob.CreateFileAndUploadToCommunicationAsync(communication,
                    new CreateMessageWithFileModel { FilePath = file, FileDisplayName = Path.GetFileName(file), Content = "" });
            return communication;
        }

        /// <summary>Bob as an Outlook contact that carries his Context user (as the Contact dialog stores it).</summary>
        public async Task<Guid> BobContactAsync()
        {
            var bob = await BobAsync();
            var guid = bob.CurrentLoggedInUserId;
            Ui(() =>
            {
                var contacts = App.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                // Returns early when a contact with that e-mail address exists, so repeated calls
                // in one run leave a single contact; the user GUID is still returned.
                if (contacts.Items.Cast<object>().OfType<ContactItem>().Any(c => c.Email1Address == "bob@example.test"))
                    return;
                var contact = (ContactItem)App.CreateItem(OlItemType.olContactItem);
                contact.FullName = "Bob Member";
                contact.Email1Address = "bob@example.test";
                contact.MobileTelephoneNumber = "+436641000002";
                contact.ItemProperties.Add("ContextUserID", OlUserPropertyType.olText).Value = "BOB.MEMBER";
                // The GUID is stored in upper case, the form the contact dialog writes and the
                // form region shows.
                contact.ItemProperties.Add("ContextUserGUID", OlUserPropertyType.olText).Value = guid.ToString().ToUpper();
                contact.Save();
            });
            return guid;
        }

        /// <summary>A file under the fixture's temp dir.</summary>
        public string TempFile(string name, string content = "")
        {
            // A new subdirectory per call lets tests reuse a file name while the file keeps
            // exactly the name given, which attachment checks compare against.
            var path = Path.Combine(DataDir, Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            try
            {
                // The add-in is shut down and the message loop ended on its own thread; any
                // failure is swallowed so the server and temp dir are still cleaned up.
                Ui(() =>
                {
                    ((IEntryPoint)AddIn).OnShutdown();
                    Application.ExitThread();
                });
            }
            catch (System.Exception)
            {
            }
            Server.Dispose();
            try
            {
                // When an IOException occurs, the temp dir stays in place and disposal carries on.
                Directory.Delete(DataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// With this collection, xUnit shares one AddInFixture across every test class marked
    /// [Collection("addin")] and runs those classes one after another instead of in parallel.
    /// </summary>
    [CollectionDefinition("addin")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }
}
