using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using OfficeStubs;
using Application = System.Windows.Forms.Application;
using Factory = Microsoft.Office.Tools.Outlook.Factory;

namespace OutlookHost
{
    /// <summary>
    /// Plays Outlook for the add-in: builds the in-memory Outlook of stubs/Office, loads the add-in as
    /// the VSTO runtime does, runs a WinForms message loop and takes typed commands from stdin, each
    /// run on the UI thread. "help" lists the commands.
    /// </summary>
    internal static class Program
    {
        private const string Help = @"ribbon                          list the add-in's ribbon buttons
click <button>                  click a ribbon button by name
new                             a new mail in an inspector
to|cc|bcc|subject <text>        set a field of the open mail
type <text>                     type text at the editor's cursor
attach <path>                   attach a file to the open mail
send                            Outlook's plain send of the open mail
folders                         all folders with unread counts
items <folder>                  the items of a folder (path, or a name in the default store)
show <folder> <index>           an item's subject, from, to, body and attachments
reply|replyall <folder> <index> reply to an item in an inspector
contact add <name> <email> <mobile>
contact open <index>            open a contact with its form regions in a window
store add <name>                add a store (data file)
pick <folder>|cancel            the answer to the add-in's next folder picker
windows                         open windows and their controls (the user's eyes)
set <control> <text>            fill a text box, check box or list in an open window
press <control>                 press a button in an open window (by name or text)
quit                            shut the add-in down and leave";

        private static OutlookApplication app;
        private static Factory factory;
        private static IEntryPoint addIn;
        private static Control ui;

        [STAThread]
        private static void Main()
        {
            // Outlook keeps running when an add-in's handler throws; the error goes to the console.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Console.WriteLine("add-in error: " + e.Exception);
            ui = new Control(); // the target of BeginInvoke; it also installs the WinForms SynchronizationContext
            // Reading Handle creates the window handle. BeginInvoke throws without one, and the
            // stdin thread can post before any form exists.
            ui.Handle.ToString();

            app = new OutlookApplication();
            factory = new Factory();
            // These are the startup steps in the order the VSTO runtime makes them: constructor,
            // Initialize, InitializeDataBindings, FinishInitialization.
            addIn = new WelleVo.ThisAddIn(factory, app);
            addIn.Initialize(app);
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            Console.WriteLine("Outlook is running with the add-in. Type help for the commands.");

            // Commands are posted, not waited for: a modal dialog of the add-in runs its own message
            // loop, and the commands typed while it is open (pick, set, press) run inside that loop.
            new Thread(() =>
            {
                string line;
                // ReadLine gives null when stdin ends, so end of input quits the same way as the
                // quit command.
                while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
                {
                    // This copy is made per iteration. The lambda would otherwise capture line
                    // itself and could run with a later command's text.
                    string command = line;
                    ui.BeginInvoke((Action)(() => Run(command)));
                }
                // Quit is posted like any command, so it runs only after the commands typed before
                // it.
                ui.BeginInvoke((Action)Quit);
            }) { IsBackground = true, Name = "stdin" }.Start();
            Application.Run();
        }

        private static void Quit()
        {
            // OpenForms is copied first because closing a form removes it from that collection
            // during the enumeration.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // The add-in shuts down only after its windows are closed, so their FormClosed
            // handlers (such as the contact window's save) still run first.
            addIn.OnShutdown();
            Console.WriteLine("bye");
            Application.ExitThread();
        }

        private static void Run(string line)
        {
            // The command is the first word in lower case, and rest is all after it, trimmed. For
            // example, "Subject  Hi there" gives "subject" and "Hi there".
            string command = line.Split(' ')[0].ToLowerInvariant(), rest = line.Substring(command.Length).Trim();
            try
            {
                switch (command)
                {
                    // An empty line does nothing but still prints "ok: ".
                    case "": break;
                    case "help": Console.WriteLine(Help); break;
                    case "ribbon": ListRibbon(); break;
                    // First throws when no button has that name; the catch below reports it as an
                    // error.
                    case "click": Buttons().First(b => b.Name == rest).PerformClick(); break;
                    case "new": ((MailItem)app.CreateItem(OlItemType.olMailItem)).Display(); break;
                    case "to": OpenMail().To = rest; break;
                    case "cc": OpenMail().CC = rest; break;
                    case "bcc": OpenMail().BCC = rest; break;
                    case "subject": OpenMail().Subject = rest; break;
                    // OpenMail is called only for its check that a mail is open.
                    case "type": OpenMail(); ((WordDocument)app.ActiveInspector().WordEditor).TypeText(rest); break;
                    case "attach": OpenMail().Attachments.Add(rest); break;
                    case "send": OpenMail().Send(); break;
                    case "folders": ListFolders(app.Session.Folders, ""); break;
                    case "items": ListItems(FindFolder(rest)); break;
                    case "show": Show(ItemAt(rest)); break;
                    case "reply": ((MailItem)ItemAt(rest)).Reply()?.Display(); break;
                    case "replyall": ((MailItem)ItemAt(rest)).ReplyAll()?.Display(); break;
                    case "contact": Contact(rest); break;
                    // "store add X" adds the data file X.pst. "store" without "add " falls through
                    // to unknown command.
                    case "store" when rest.StartsWith("add "): app.Session.AddStore(rest.Substring(4).Trim() + ".pst"); break;
                    // This must be set before the add-in opens its picker; "cancel" leaves the
                    // answer null.
                    case "pick": ((OutlookNameSpace)app.Session).NextPickedFolder = rest == "cancel" ? null : FindFolder(rest); break;
                    case "windows": ListWindows(); break;
                    case "set": SetControl(rest); break;
                    case "press": PressButton(rest); break;
                    // Returning here skips the "ok:" line.
                    default: Console.WriteLine("unknown command; type help"); return;
                }
                Console.WriteLine("ok: " + line);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("error: " + line + ": " + ex.Message);
            }
        }

        private static IEnumerable<RibbonButton> Buttons() =>
            factory.GetRibbonFactory().Ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>();

        private static void ListRibbon()
        {
            foreach (var ribbon in factory.GetRibbonFactory().Ribbons)
                foreach (var tab in ribbon.Tabs)
                    foreach (var group in tab.Groups)
                        foreach (var button in group.Items.OfType<RibbonButton>())
                            Console.WriteLine($"{tab.Label} / {group.Label} / {button.Name}: \"{button.Label}\"{(button.Enabled ? "" : " (disabled)")}");
        }

        private static MailItem OpenMail() =>
            app.ActiveInspector()?.CurrentItem as MailItem ?? throw new InvalidOperationException("no mail is open (new, reply or the ribbon opens one)");

        private static void ListFolders(Folders folders, string indent)
        {
            foreach (Folder folder in folders)
            {
                Console.WriteLine($"{indent}{folder.FolderPath}  ({folder.Items.Count} items, {folder.UnReadItemCount} unread)");
                ListFolders(folder.Folders, indent + "  ");
            }
        }

        /// <summary>A folder by its path (\\Store\Folder\...), or by a path below the default store.</summary>
        private static Folder FindFolder(string path)
        {
            // A relative path is put below the default store's root. The first name then picks the
            // store's root from Session.Folders, and each following name goes one level down, e.g.
            // \\Store\Inbox\Sub gives Store, Inbox, Sub.
            if (!path.StartsWith(@"\\"))
                path = app.Session.DefaultStore.GetRootFolder().FolderPath + @"\" + path;
            var names = path.Substring(2).Split('\\');
            var folder = app.Session.Folders[names[0]];
            foreach (var name in names.Skip(1))
                folder = folder.Folders[name];
            return folder;
        }

        private static void ListItems(Folder folder)
        {
            // Numbering starts at 1 to match the 1-based Items indexing that show and reply use.
            int index = 0;
            foreach (OutlookItem item in folder.Items)
                Console.WriteLine($"{++index}. {(item.UnRead ? "[unread] " : "")}" + (item is ContactItem contact
                    ? $"{contact.FullName} <{contact.Email1Address}> {contact.MobileTelephoneNumber}"
                    : $"{item.Subject}  from: {(item as MailItem)?.SentOnBehalfOfName}"));
        }

        /// <summary>"folder index": the index (from 1, as items lists them) is the last word.</summary>
        private static OutlookItem ItemAt(string folderAndIndex)
        {
            // The last space splits the text, so folder names may contain spaces: "Sent Items 3"
            // gives folder "Sent Items", index 3. Without a space, Substring(0, -1) throws.
            int space = folderAndIndex.LastIndexOf(' ');
            return (OutlookItem)FindFolder(folderAndIndex.Substring(0, space)).Items[int.Parse(folderAndIndex.Substring(space + 1))];
        }

        private static void Show(OutlookItem item)
        {
            var mail = item as MailItem;
            // Showing an item marks it read.
            item.UnRead = false;
            Console.WriteLine("Subject: " + item.Subject);
            Console.WriteLine("From:    " + mail?.SentOnBehalfOfName);
            Console.WriteLine("To:      " + mail?.To);
            if (!string.IsNullOrEmpty(mail?.CC))
                Console.WriteLine("CC:      " + mail.CC);
            Console.WriteLine(item.Body);
            foreach (Attachment attachment in item.Attachments)
                Console.WriteLine($"Attachment: {attachment.DisplayName} ({attachment.FileName}, {attachment.Size} bytes)");
        }

        private static void Contact(string rest)
        {
            var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length >= 4 && words[0] == "add")
            {
                var contact = (ContactItem)app.CreateItem(OlItemType.olContactItem);
                // The name is every word between "add" and the last two: "add A B C D E" gives
                // name "A B C", e-mail D, mobile E.
                contact.FullName = string.Join(" ", words.Skip(1).Take(words.Length - 3));
                contact.Email1Address = words[words.Length - 2];
                contact.MobileTelephoneNumber = words[words.Length - 1];
                contact.Save();
            }
            else if (words.Length == 2 && words[0] == "open")
            {
                var contact = (ContactItem)app.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items[int.Parse(words[1])];
                contact.Display();
                var inspector = (OutlookInspector)app.ActiveInspector();
                var window = new Form { Text = contact.FullName + " - Contact" };
                var regions = inspector.FormRegions.OfType<Control>().ToList();
                // The window is as wide as the widest region (300 when there are none) and as high
                // as all regions stacked, plus one.
                window.ClientSize = new System.Drawing.Size(regions.Select(r => r.Width).DefaultIfEmpty(300).Max(), regions.Sum(r => r.Height) + 1);
                foreach (var region in regions)
                {
                    region.Dock = DockStyle.Top;
                    window.Controls.Add(region);
                }
                // Closing the window closes the inspector with save, so edits made in the form
                // regions are kept.
                window.FormClosed += (s, e) => inspector.Close(OlInspectorClose.olSave);
                window.Show();
            }
            else
                throw new ArgumentException("contact add <name> <email> <mobile> | contact open <index>");
        }

        /// <summary>
        /// This walks depth first, listing each control before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        private static void ListWindows()
        {
            // Only top-level forms are listed; a form hosted inside another control is reached
            // through its parent's controls.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.TopLevel))
            {
                Console.WriteLine($"window \"{form.Text}\"");
                // Only visible controls a user could act on or read are listed.
                foreach (var control in AllControls(form).Where(c => c.Visible && (c is ButtonBase || c is TextBoxBase || c is ListControl || c.Text.Length > 0)))
                    Console.WriteLine($"  {control.Name} ({control.GetType().Name}): {(control is CheckBox box ? box.Checked.ToString() : control.Text)}");
            }
        }

        /// <summary>The control of that name (or, failing that, text) in the open windows; a visible one first.</summary>
        private static Control FindControl(string name) =>
            Application.OpenForms.Cast<Form>().Where(f => f.TopLevel).Reverse().SelectMany(AllControls)
                .Where(c => c.Name == name || c.Text == name).OrderBy(c => c.Visible ? 0 : 1).FirstOrDefault()
            ?? throw new ArgumentException("no control " + name + " in the open windows");

        private static void SetControl(string rest)
        {
            int space = rest.IndexOf(' ');
            // "set name" with no text sets empty text. A check box needs "true" or "false";
            // anything else makes bool.Parse throw.
            string name = space < 0 ? rest : rest.Substring(0, space), text = space < 0 ? "" : rest.Substring(space + 1);
            var control = FindControl(name);
            if (control is CheckBox box)
                box.Checked = bool.Parse(text);
            else
                control.Text = text;
        }

        private static void PressButton(string name)
        {
            if (!(FindControl(name) is Button button))
                throw new ArgumentException(name + " is not a button");
            // PerformClick silently does nothing on a hidden or disabled button, so this case is
            // reported instead.
            if (!button.Visible || !button.Enabled)
                throw new InvalidOperationException(name + " is hidden or disabled");
            button.PerformClick();
        }
    }
}
