// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the interfaces, enums and
// event delegates the add-in calls. Attachment, Attachments and the Application event delegates come
// from WelleVo/src/Microsoft. Members that return a VARIANT in Outlook are `dynamic`, as with
// embedded interop types. The in-memory classes behind them are in OfficeStubs (Outlook*.cs).
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Each enum holds only some of Outlook's members, at Outlook's values; OlImportance, for one,
    /// has no olImportanceHigh and OlInspectorClose no olPromptForSave, so those values cannot be
    /// used here.
    /// </summary>
    public enum OlDefaultFolders { olFolderSentMail = 5, olFolderInbox = 6, olFolderContacts = 10, olFolderDrafts = 16 }
    public enum OlItemType { olMailItem = 0, olContactItem = 2, olPostItem = 6 }
    public enum OlAttachmentType { olEmbeddeditem = 5 }
    public enum OlUserPropertyType { olText = 1 }
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1 }
    public enum OlMailRecipientType { olBCC = 3 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1 }
    public enum OlFormRegionMode { olFormRegionRead = 0, olFormRegionCompose = 1 }
    public enum OlFormRegionSize { olFormRegionTypeAdjoining = 1 }

    public delegate void StoresEvents_12_StoreAddEventHandler(Store Store);
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public delegate void InspectorEvents_10_ActivateEventHandler();
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_NewMailEventHandler NewMail;
        event ApplicationEvents_11_ItemLoadEventHandler ItemLoad;
    }

    public interface Application : ApplicationEvents_11_Event
    {
        NameSpace Session { get; }
        Inspectors Inspectors { get; }
        NameSpace GetNamespace(string Type);
        dynamic CreateItem(OlItemType ItemType);
        dynamic ActiveWindow();
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
    }

    public interface NameSpace
    {
        Folders Folders { get; }
        Stores Stores { get; }
        Store DefaultStore { get; }
        Folder GetDefaultFolder(OlDefaultFolders FolderType);
        Folder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null);
        dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null);
        Folder PickFolder();
        void AddStore(object Store);
    }

    public interface Stores
    {
        event StoresEvents_12_StoreAddEventHandler StoreAdd;
    }

    public interface Store
    {
        string DisplayName { get; }
        string StoreID { get; }
        Folder GetRootFolder();
    }

    public interface Folders : IEnumerable
    {
        Folder this[object Index] { get; }
        Folder Add(string Name, object Type = null);
    }

    public interface Folder
    {
        string Name { get; set; }
        string EntryID { get; }
        string StoreID { get; }
        string FolderPath { get; }
        string FullFolderPath { get; }
        string DefaultMessageClass { get; }
        int UnReadItemCount { get; }
        View CurrentView { get; }
        Folders Folders { get; }
        Items Items { get; }
        void Display();
    }

    public interface View
    {
        string Name { get; }
    }

    public interface Items : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        dynamic Add(object Type = null);
        dynamic Find(string Filter);
    }

    public interface PropertyAccessor
    {
        dynamic GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
    }

    public interface UserProperty
    {
        dynamic Value { get; set; }
    }

    public interface UserProperties
    {
        UserProperty Find(string Name, object Custom = null);
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
    }

    public interface ItemProperty
    {
        dynamic Value { get; set; }
    }

    public interface ItemProperties
    {
        ItemProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
    }

    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        int Type { get; }
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface Recipients : IEnumerable
    {
        bool ResolveAll();
    }

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_ReplyAllEventHandler ReplyAll;
    }

    /// <summary>What every Outlook item offers (in Outlook each item interface repeats these).</summary>
    public interface OutlookItem
    {
        string EntryID { get; }
        string MessageClass { get; set; }
        string Subject { get; set; }
        /// <summary>
        /// Body is read-only here, while Outlook's item Body can also be set, so in this stub body
        /// text can be assigned only through a MailItem's HTMLBody.
        /// </summary>
        string Body { get; }
        bool UnRead { get; set; }
        OlImportance Importance { get; set; }
        PropertyAccessor PropertyAccessor { get; }
        UserProperties UserProperties { get; }
        ItemProperties ItemProperties { get; }
        Attachments Attachments { get; }
        Inspector GetInspector { get; }
        void Save();
        void Display(object Modal = null);
        void Close(OlInspectorClose SaveMode);
    }

    public interface MailItem : OutlookItem, ItemEvents_10_Event
    {
        string To { get; set; }
        string CC { get; set; }
        string BCC { get; set; }
        string HTMLBody { get; set; }
        string SentOnBehalfOfName { get; set; }
        bool Sent { get; }
        Recipients Recipients { get; }
        void Send();
        new MailItem Reply();
        new MailItem ReplyAll();
    }

    public interface PostItem : OutlookItem
    {
    }

    public interface ContactItem : OutlookItem
    {
        string FullName { get; set; }
        string Email1Address { get; set; }
        string MobileTelephoneNumber { get; set; }
    }

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;
    }

    public interface Inspector : InspectorEvents_10_Event
    {
        dynamic CurrentItem { get; }
        dynamic WordEditor { get; }
        new void Activate();
        void Close(OlInspectorClose SaveMode);
    }

    public interface Inspectors : IEnumerable
    {
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }

    public interface Explorer
    {
        Folder CurrentFolder { get; set; }
    }

    /// <summary>The Outlook side of a form region, handed to the region's factory.</summary>
    public interface FormRegion
    {
    }
}
