// Stands in for Outlook's items: mails, posts and contacts held in memory, with their recipients,
// attachments (file contents copied in), MAPI properties (PropertyAccessor), user properties and
// inspector. Unsaved items have no EntryID; Save files them in their folder (or the default one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace OfficeStubs
{
    public abstract class OutlookItemBase : OutlookItem
    {
        internal OutlookApplication App;
        internal OutlookFolder Folder;
        internal OutlookPropertyAccessor Properties = new OutlookPropertyAccessor();
        private OutlookUserProperties userProperties = new OutlookUserProperties();
        private OutlookAttachments attachments = new OutlookAttachments();
        private OutlookInspector inspector;
        private string htmlBody = "";

        internal abstract OlItemType Kind { get; }

        internal static string NewId() => Guid.NewGuid().ToString("N").ToUpperInvariant();

        internal static OlItemType KindOf(string messageClass) =>
            messageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) ? OlItemType.olContactItem
            : messageClass.StartsWith("IPM.Post", StringComparison.OrdinalIgnoreCase) ? OlItemType.olPostItem
            : OlItemType.olMailItem;

        /// <summary>A new item of a kind (or the same item shown as another kind), announced through ItemLoad.</summary>
        internal static OutlookItemBase Create(OutlookApplication application, OlItemType kind, OutlookFolder folder, OutlookItemBase copyOf = null)
        {
            OutlookItemBase item = kind == OlItemType.olContactItem ? new OutlookContactItem()
                : kind == OlItemType.olPostItem ? (OutlookItemBase)new OutlookPostItem() : new OutlookMailItem();
            item.App = application;
            item.Folder = folder;
            item.MessageClass = kind == OlItemType.olContactItem ? "IPM.Contact" : kind == OlItemType.olPostItem ? "IPM.Post" : "IPM.Note";
            if (copyOf != null)
            {
                item.EntryID = copyOf.EntryID;
                item.MessageClass = copyOf.MessageClass;
                item.Subject = copyOf.Subject;
                item.htmlBody = copyOf.htmlBody;
                item.UnRead = copyOf.UnRead;
                item.Importance = copyOf.Importance;
                item.Properties = copyOf.Properties;
                item.userProperties = copyOf.userProperties;
                item.attachments = copyOf.attachments;
            }
            application.OnItemLoad(item);
            return item;
        }

        public string EntryID { get; private set; }
        public string MessageClass { get; set; }
        public string Subject { get; set; } = "";
        public bool UnRead { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public PropertyAccessor PropertyAccessor => Properties;
        public UserProperties UserProperties => userProperties;
        public ItemProperties ItemProperties => new OutlookItemProperties(userProperties);
        public Attachments Attachments => attachments;
        public Inspector GetInspector => inspector ?? (inspector = new OutlookInspector(App, this));

        public string HTMLBody { get => htmlBody; set => htmlBody = value ?? ""; }

        /// <summary>The body as plain text (the HTML body without markup).</summary>
        public string Body => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(htmlBody, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")).Trim();

        /// <summary>Files an unsaved item in its folder, or in the default folder for its kind.</summary>
        public void Save()
        {
            // An item that already has an EntryID is left as it is here, so saving it again writes
            // nothing, where Outlook would store the changes made since the last save.
            if (EntryID != null)
                return;
            EntryID = NewId();
            Folder = Folder ?? (OutlookFolder)App.Session.GetDefaultFolder(
                Kind == OlItemType.olContactItem ? OlDefaultFolders.olFolderContacts
                : Kind == OlItemType.olPostItem ? OlDefaultFolders.olFolderInbox : OlDefaultFolders.olFolderDrafts);
            Folder.Put(this);
        }

        /// <summary>Opens the item's inspector (with the add-ins' form regions for it) and activates it.</summary>
        public void Display(object Modal = null) => App.Show((OutlookInspector)GetInspector);

        public void Close(OlInspectorClose SaveMode)
        {
            if (inspector != null && App.Inspectors.Cast<object>().Contains(inspector))
                inspector.Close(SaveMode);
            else if (SaveMode == OlInspectorClose.olSave)
                Save();
        }

        internal void MoveTo(OutlookFolder folder)
        {
            Folder?.Remove(this);
            Folder = folder;
            EntryID = EntryID ?? NewId();
            folder.Put(this);
        }
    }

    public class OutlookMailItem : OutlookItemBase, MailItem
    {
        private ItemEvents_10_ReplyEventHandler reply;
        private ItemEvents_10_ReplyAllEventHandler replyAll;

        internal override OlItemType Kind => OlItemType.olMailItem;

        public string To { get; set; } = "";
        public string CC { get; set; } = "";
        public string BCC { get; set; } = "";
        public string SentOnBehalfOfName { get; set; } = "";
        public bool Sent { get; private set; }
        public Recipients Recipients => new OutlookRecipients(this);

        event ItemEvents_10_ReplyEventHandler ItemEvents_10_Event.Reply { add => reply += value; remove => reply -= value; }
        event ItemEvents_10_ReplyAllEventHandler ItemEvents_10_Event.ReplyAll { add => replyAll += value; remove => replyAll -= value; }

        /// <summary>Raises Application.ItemSend; unless cancelled the mail closes and lands in Sent Items.</summary>
        public void Send()
        {
            if (Sent)
                throw new COMException("The item has been moved or deleted.");
            if (!App.OnItemSend(this))
                return;
            Sent = true;
            Close(OlInspectorClose.olDiscard);
            MoveTo((OutlookFolder)App.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        public MailItem Reply() => Respond(false);
        public MailItem ReplyAll() => Respond(true);

        /// <summary>A new mail quoting this one; the Reply/ReplyAll event sees it first and may cancel it.</summary>
        private MailItem Respond(bool all)
        {
            var response = (OutlookMailItem)Create(App, OlItemType.olMailItem, null);
            response.Subject = "RE: " + Subject;
            response.To = all ? string.Join(";", new[] { SentOnBehalfOfName, To }.Where(s => s.Length > 0)) : SentOnBehalfOfName;
            response.CC = all ? CC : "";
            response.HTMLBody = "<p></p><hr>" + HTMLBody;
            bool cancel = false;
            if (all)
                replyAll?.Invoke(response, ref cancel);
            else
                reply?.Invoke(response, ref cancel);
            return cancel ? null : response;
        }
    }

    public class OutlookPostItem : OutlookItemBase, PostItem
    {
        internal override OlItemType Kind => OlItemType.olPostItem;
    }

    public class OutlookContactItem : OutlookItemBase, ContactItem
    {
        internal override OlItemType Kind => OlItemType.olContactItem;

        public string FullName { get; set; } = "";
        public string Email1Address { get; set; } = "";
        public string MobileTelephoneNumber { get; set; } = "";
    }

    /// <summary>MAPI properties by DASL name; a string property's type tag (/0000001f) may be left off.</summary>
    public class OutlookPropertyAccessor : PropertyAccessor
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private static string Key(string name) => Regex.Replace(name, @"^(.*/mapi/string/\{[^}]+\}/[^/]+)/(0x)?[0-9a-fA-F]{8}$", "$1");

        public dynamic GetProperty(string SchemaName) =>
            TryGet(SchemaName, out var value) ? value : throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");

        public void SetProperty(string SchemaName, object Value)
        {
            lock (values) values[Key(SchemaName)] = Value;
        }

        internal bool TryGet(string name, out object value)
        {
            lock (values) return values.TryGetValue(Key(name), out value);
        }
    }

    public class OutlookUserProperty : UserProperty, ItemProperty
    {
        internal OutlookUserProperty(string name)
        {
            Name = name;
        }

        public string Name { get; }
        /// <summary>
        /// Value starts as an empty string whatever type the property was added with (that argument
        /// is dropped in Add), where Outlook starts each type at its own empty value, such as 0 for
        /// a number.
        /// </summary>
        public dynamic Value { get; set; } = "";
    }

    public class OutlookUserProperties : UserProperties
    {
        private readonly List<OutlookUserProperty> list = new List<OutlookUserProperty>();

        public UserProperty Find(string Name, object Custom = null) =>
            list.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds a property (an existing one of that name is returned as it is).</summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            lock (list)
            {
                if (Find(Name) is OutlookUserProperty existing)
                    return existing;
                var property = new OutlookUserProperty(Name);
                list.Add(property);
                return property;
            }
        }
    }

    /// <summary>An item's properties; those added here are its user properties.</summary>
    public class OutlookItemProperties : ItemProperties
    {
        private readonly OutlookUserProperties userProperties;

        internal OutlookItemProperties(OutlookUserProperties userProperties) { this.userProperties = userProperties; }

        public ItemProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null) =>
            (OutlookUserProperty)userProperties.Add(Name, Type);
    }

    /// <summary>The recipients named in a mail's To, CC and BCC lines (separated by ';').</summary>
    public class OutlookRecipients : Recipients
    {
        private readonly List<OutlookRecipient> list;

        internal OutlookRecipients(OutlookMailItem mail)
        {
            list = new[] { mail.To, mail.CC, mail.BCC }
                .SelectMany((line, i) => (line ?? "").Split(';').Where(s => s.Trim().Length > 0)
                    .Select(s => new OutlookRecipient(mail.App, s.Trim(), i + 1)))
                .ToList();
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
        public bool ResolveAll() => list.All(r => r.Resolved);
    }

    /// <summary>
    /// A recipient resolves to an SMTP address written as "Name &lt;address&gt;", as a bare address, or
    /// through a contact of that full name in the default Contacts folder.
    /// </summary>
    public class OutlookRecipient : Recipient
    {
        private const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private readonly OutlookPropertyAccessor properties = new OutlookPropertyAccessor();

        internal OutlookRecipient(OutlookApplication application, string text, int type)
        {
            Name = text;
            Type = type;
            var named = Regex.Match(text, @"^(.*?)\s*<([^<>\s]+@[^<>\s]+)>$");
            if (named.Success)
            {
                Name = named.Groups[1].Value.Length > 0 ? named.Groups[1].Value : named.Groups[2].Value;
                Address = named.Groups[2].Value;
            }
            else if (Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+$"))
                Address = text;
            else
                Address = application.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Cast<object>()
                    .OfType<OutlookContactItem>()
                    .FirstOrDefault(c => string.Equals(c.FullName, text, StringComparison.OrdinalIgnoreCase) && c.Email1Address.Length > 0)
                    ?.Email1Address ?? "";
            // This accessor only ever holds the SMTP address, and only for a resolved recipient,
            // where Outlook's recipient PropertyAccessor answers for many other MAPI properties of
            // its address entry.
            if (Resolved)
                properties.SetProperty(PR_SMTP_ADDRESS, Address);
        }

        public string Name { get; }
        public string Address { get; }
        public int Type { get; }
        public bool Resolved => Address.Length > 0;
        public PropertyAccessor PropertyAccessor => properties;
    }

    public class OutlookAttachments : Attachments
    {
        private readonly List<OutlookAttachment> list = new List<OutlookAttachment>();

        public int Count => list.Count;

        public Attachment this[object Index] =>
            Index is string name ? list.First(a => a.FileName == name || a.DisplayName == name) : list[Convert.ToInt32(Index) - 1];

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

        /// <summary>Attaches a copy of the file at Source; DisplayName defaults to its file name.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string path = Convert.ToString(Source);
            // Type and Position are ignored, so the file is always copied in by value, which is
            // Outlook's default kind of attachment.
            var attachment = new OutlookAttachment(path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1), File.ReadAllBytes(path));
            attachment.DisplayName = DisplayName as string ?? attachment.FileName;
            lock (list) list.Add(attachment);
            return attachment;
        }
    }

    public class OutlookAttachment : Attachment
    {
        private readonly byte[] content;
        private readonly OutlookPropertyAccessor properties = new OutlookPropertyAccessor();

        internal OutlookAttachment(string fileName, byte[] content)
        {
            FileName = fileName;
            this.content = content;
        }

        public string DisplayName { get; set; }
        public string FileName { get; }
        public int Size => content.Length;
        public PropertyAccessor PropertyAccessor => properties;

        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, content);
    }
}
