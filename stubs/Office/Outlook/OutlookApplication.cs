// Stands in for Outlook itself: an in-memory Application with its session, stores, folders, item
// collections, explorer and inspectors. A host builds it with `new OutlookApplication()` (a default
// store with Inbox, Drafts, Sent Items and Contacts) and hands it to the add-in as its service provider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;

namespace OfficeStubs
{
    public class OutlookApplication : Application, IServiceProvider
    {
        private readonly OutlookNameSpace session;
        private readonly OutlookInspectors inspectors = new OutlookInspectors();
        private readonly OutlookExplorer explorer = new OutlookExplorer();
        private object activeWindow;
        internal readonly List<Tuple<string, IFormRegionFactory, IList<IFormRegion>>> FormRegionFactories =
            new List<Tuple<string, IFormRegionFactory, IList<IFormRegion>>>();

        public OutlookApplication()
        {
            session = new OutlookNameSpace(this);
            var store = session.NewStore("Personal Folders");
            var root = (OutlookFolder)store.GetRootFolder();
            foreach (var kind in new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderDrafts,
                         OlDefaultFolders.olFolderSentMail, OlDefaultFolders.olFolderContacts })
                root.AddFolder(OutlookFolder.DefaultName(kind), kind);
            session.DefaultStoreObject = store;
            explorer.CurrentFolder = session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            activeWindow = explorer;
        }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_NewMailEventHandler NewMail;
        public event ApplicationEvents_11_ItemLoadEventHandler ItemLoad;

        public NameSpace Session => session;
        public Inspectors Inspectors => inspectors;
        public NameSpace GetNamespace(string Type) => session;
        public dynamic ActiveWindow() => activeWindow;
        public Explorer ActiveExplorer() => explorer;
        public Inspector ActiveInspector() => activeWindow as Inspector ?? inspectors.Open.LastOrDefault();

        public dynamic CreateItem(OlItemType ItemType) => OutlookItemBase.Create(this, ItemType, null);

        /// <summary>The add-in's service provider: the host item it asks for is this Application.</summary>
        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;

        internal void OnItemLoad(object item) => ItemLoad?.Invoke(item);
        internal void OnNewMail() => NewMail?.Invoke();

        internal bool OnItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }

        /// <summary>Shows an item's inspector with the form regions the add-ins display for it.</summary>
        internal void Show(OutlookInspector inspector)
        {
            if (!inspectors.Open.Contains(inspector))
            {
                inspectors.Add(inspector);
                var item = inspector.Item;
                var mode = item.EntryID == null ? OlFormRegionMode.olFormRegionCompose : OlFormRegionMode.olFormRegionRead;
                foreach (var registration in FormRegionFactories.Where(f => item.MessageClass.StartsWith(f.Item1, StringComparison.OrdinalIgnoreCase)))
                {
                    if (!registration.Item2.IsDisplayedForItem(item, mode, OlFormRegionSize.olFormRegionTypeAdjoining))
                        continue;
                    var region = registration.Item2.CreateFormRegion(new OutlookFormRegion());
                    registration.Item3.Add(region);
                    inspector.FormRegions.Add(region);
                    ((FormRegionBase)region).OnFormRegionShowing();
                }
            }
            inspector.Activate();
        }

        internal void Closed(OutlookInspector inspector)
        {
            inspectors.Open.Remove(inspector);
            foreach (var region in inspector.FormRegions)
            {
                ((FormRegionBase)region).OnFormRegionClosed();
                foreach (var registration in FormRegionFactories)
                    registration.Item3.Remove(region);
                ((FormRegionBase)region).Dispose();
            }
            inspector.FormRegions.Clear();
            if (activeWindow == inspector)
                activeWindow = inspectors.Open.Count > 0 ? (object)inspectors.Open.Last() : explorer;
        }

        internal bool Activate(object window)
        {
            bool changed = activeWindow != window;
            activeWindow = window;
            return changed;
        }
    }

    public class OutlookNameSpace : NameSpace
    {
        private readonly OutlookApplication application;
        private readonly OutlookStores stores = new OutlookStores();

        internal OutlookNameSpace(OutlookApplication application) { this.application = application; }

        internal OutlookStore DefaultStoreObject { get; set; }

        public Stores Stores => stores;
        public Store DefaultStore => DefaultStoreObject;

        /// <summary>The top folders of all stores, by name.</summary>
        public Folders Folders => new OutlookFolders(null, stores.All.Select(s => (OutlookFolder)s.GetRootFolder()));

        /// <summary>What PickFolder answers next (the host plays the user's choice); null is a cancel.</summary>
        public Folder NextPickedFolder { get; set; }

        /// <summary>
        /// In Outlook this shows a folder-picking dialog; this stub shows nothing and returns
        /// whatever the host last put in NextPickedFolder, then resets it to null, so a second call
        /// without a new value acts as a cancel.
        /// </summary>
        public Folder PickFolder()
        {
            var picked = NextPickedFolder;
            NextPickedFolder = null;
            return picked;
        }

        public Folder GetDefaultFolder(OlDefaultFolders FolderType) =>
            DefaultStoreObject.AllFolders().FirstOrDefault(f => f.DefaultKind == FolderType)
            ?? throw new COMException("The default folder " + FolderType + " does not exist.");

        public Folder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null) =>
            stores.All.SelectMany(s => s.AllFolders()).FirstOrDefault(f => f.EntryID == EntryIDFolder)
            ?? throw new COMException("The folder could not be found.");

        /// <summary>Finds a saved item; an item is returned as the kind its MessageClass names.</summary>
        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            foreach (var folder in stores.All.SelectMany(s => s.AllFolders()))
            {
                var item = folder.Find(EntryIDItem);
                if (item != null)
                    return folder.AsMessageClass(item);
            }
            throw new COMException("The item could not be found.");
        }

        /// <summary>Adds a store (a data file path or name) and raises Stores.StoreAdd.</summary>
        public void AddStore(object Store)
        {
            // Outlook's AddStore opens or creates a .pst data file and adds it to the profile;
            // here no file is touched and only the file name without folder or extension is kept,
            // e.g. C:\Mail\Old.pst gives a new in-memory store named Old with only its root
            // folder, and StoreAdd is raised for it.
            string name = System.IO.Path.GetFileNameWithoutExtension(Convert.ToString(Store).Replace('\\', '/'));
            stores.OnStoreAdd(NewStore(name));
        }

        internal OutlookStore NewStore(string name)
        {
            var store = new OutlookStore(application, name);
            stores.All.Add(store);
            return store;
        }
    }

    public class OutlookStores : Stores
    {
        internal readonly List<OutlookStore> All = new List<OutlookStore>();

        public event StoresEvents_12_StoreAddEventHandler StoreAdd;

        internal void OnStoreAdd(OutlookStore store) => StoreAdd?.Invoke(store);
    }

    public class OutlookStore : Store
    {
        private readonly OutlookFolder root;

        internal OutlookStore(OutlookApplication application, string displayName)
        {
            DisplayName = displayName;
            root = new OutlookFolder(application, this, null, displayName, null);
        }

        public string DisplayName { get; }
        public string StoreID { get; } = OutlookItemBase.NewId();
        public Folder GetRootFolder() => root;

        internal IEnumerable<OutlookFolder> AllFolders() => root.WithSubfolders();
    }

    public class OutlookFolders : Folders
    {
        private readonly OutlookFolder parent;
        private readonly IEnumerable<OutlookFolder> folders;

        internal OutlookFolders(OutlookFolder parent, IEnumerable<OutlookFolder> folders)
        {
            this.parent = parent;
            this.folders = folders;
        }

        public Folder this[object Index] =>
            (Index is string name ? folders.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                : folders.ElementAtOrDefault(Convert.ToInt32(Index) - 1))
            ?? throw new COMException("The attempted operation failed. An object could not be found.");

        public IEnumerator GetEnumerator() => folders.ToList().GetEnumerator();

        /// <summary>Adds a subfolder; Type may be an OlDefaultFolders value naming the kind of items it holds.</summary>
        public Folder Add(string Name, object Type = null)
        {
            if (parent == null)
                throw new COMException("Folders cannot be added here.");
            if (folders.Any(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new COMException("Cannot create the folder " + Name + ": it exists.");
            return parent.AddFolder(Name, Type is OlDefaultFolders kind ? kind : (OlDefaultFolders?)null, false);
        }
    }

    public class OutlookFolder : Folder
    {
        private readonly OutlookApplication application;
        private readonly OutlookStore store;
        private readonly OutlookFolder parent;
        private readonly List<OutlookFolder> subfolders = new List<OutlookFolder>();
        private readonly List<OutlookItemBase> items = new List<OutlookItemBase>();

        internal OutlookFolder(OutlookApplication application, OutlookStore store, OutlookFolder parent, string name, OlDefaultFolders? kind)
        {
            this.application = application;
            this.store = store;
            this.parent = parent;
            Name = name;
            DefaultKind = kind;
        }

        /// <summary>The default folder this one is (set for a store's own Inbox, Drafts...).</summary>
        internal OlDefaultFolders? DefaultKind { get; }
        /// <summary>The kind of items the folder holds.</summary>
        internal OlItemType ItemKind { get; private set; }

        internal static string DefaultName(OlDefaultFolders kind) =>
            kind == OlDefaultFolders.olFolderSentMail ? "Sent Items" : kind.ToString().Substring("olFolder".Length);

        public string Name { get; set; }
        public string EntryID { get; } = OutlookItemBase.NewId();
        public string StoreID => store.StoreID;
        public string FolderPath => parent == null ? @"\\" + Name : parent.FolderPath + @"\" + Name;
        public string FullFolderPath => FolderPath;
        public string DefaultMessageClass => ItemKind == OlItemType.olContactItem ? "IPM.Contact" : "IPM.Note";
        public int UnReadItemCount { get { lock (items) return items.Count(i => i.UnRead); } }
        /// <summary>
        /// The view name is fixed by item kind (Business Card for contact folders, Compact
        /// otherwise) and is a new object on each call, whereas Outlook returns the view actually
        /// applied to the folder, which the user can change.
        /// </summary>
        public View CurrentView => new OutlookView(ItemKind == OlItemType.olContactItem ? "Business Card" : "Compact");
        public Folders Folders => new OutlookFolders(this, subfolders);
        public Items Items => new OutlookItems(this);

        public void Display()
        {
            application.ActiveExplorer().CurrentFolder = this;
            application.Activate(application.ActiveExplorer());
        }

        internal OutlookFolder AddFolder(string name, OlDefaultFolders? kind, bool isDefault = true)
        {
            var folder = new OutlookFolder(application, store, this, name, isDefault ? kind : null)
            {
                ItemKind = kind == OlDefaultFolders.olFolderContacts ? OlItemType.olContactItem : OlItemType.olMailItem
            };
            lock (subfolders) subfolders.Add(folder);
            return folder;
        }

        internal IEnumerable<OutlookFolder> WithSubfolders() => new[] { this }.Concat(subfolders.ToList().SelectMany(f => f.WithSubfolders()));

        internal OutlookItemBase[] Snapshot() { lock (items) return items.ToArray(); }

        internal OutlookItemBase Find(string entryId) => Snapshot().FirstOrDefault(i => i.EntryID == entryId);

        internal void Remove(OutlookItemBase item)
        {
            lock (items) items.Remove(item);
        }

        internal void Put(OutlookItemBase item)
        {
            lock (items) items.Add(item);
            if (DefaultKind == OlDefaultFolders.olFolderInbox && item is MailItem && store == ((OutlookNameSpace)application.Session).DefaultStoreObject)
                application.OnNewMail();
        }

        /// <summary>Outlook shows an item as the kind its message class names: a post saved as IPM.Note is a mail.</summary>
        internal OutlookItemBase AsMessageClass(OutlookItemBase item)
        {
            var kind = OutlookItemBase.KindOf(item.MessageClass);
            if (kind == item.Kind)
                return item;
            var changed = OutlookItemBase.Create(application, kind, this, item);
            lock (items) items[items.IndexOf(item)] = changed;
            return changed;
        }

        internal OutlookItemBase NewItem(OlItemType? kind) => OutlookItemBase.Create(application, kind ?? ItemKind, this);
    }

    public class OutlookView : View
    {
        internal OutlookView(string name) { Name = name; }
        public string Name { get; }
    }

    public class OutlookItems : Items
    {
        private readonly OutlookFolder folder;

        internal OutlookItems(OutlookFolder folder) { this.folder = folder; }

        public int Count => folder.Snapshot().Length;
        public dynamic this[object Index] => folder.Snapshot()[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => folder.Snapshot().GetEnumerator();

        /// <summary>A new, unsaved item of the given OlItemType (the folder's kind by default) in this folder.</summary>
        public dynamic Add(object Type = null) => folder.NewItem(Type is OlItemType kind ? kind : (OlItemType?)null);

        /// <summary>
        /// The first item matching a DASL filter of the form
        /// @SQL="property" = 'value' [AND "property" = 'value' ...] on PropertyAccessor properties; else null.
        /// </summary>
        public dynamic Find(string Filter)
        {
            // Outlook's Items.Find also takes Jet filters such as [Subject] = 'x' and DASL
            // operators other than equality; this stub throws COMException for anything but @SQL=
            // with "name" = 'value' terms joined by AND, and matches values as exact,
            // case-sensitive strings read through the item's Properties.
            if (!Filter.StartsWith("@SQL=", StringComparison.OrdinalIgnoreCase))
                throw new COMException("Only @SQL filters are supported: " + Filter);
            var conditions = Regex.Split(Filter.Substring(5), @"\s+AND\s+", RegexOptions.IgnoreCase)
                .Select(c => Regex.Match(c, "^\\s*\"([^\"]+)\"\\s*=\\s*'([^']*)'\\s*$"))
                .ToList();
            if (conditions.Any(m => !m.Success))
                throw new COMException("Cannot parse the filter " + Filter);
            return folder.Snapshot().FirstOrDefault(item => conditions.All(m =>
                item.Properties.TryGet(m.Groups[1].Value, out var value) && Convert.ToString(value) == m.Groups[2].Value));
        }
    }

    public class OutlookExplorer : Explorer
    {
        public Folder CurrentFolder { get; set; }
    }

    public class OutlookInspectors : Inspectors
    {
        internal readonly List<OutlookInspector> Open = new List<OutlookInspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public IEnumerator GetEnumerator() => Open.ToList().GetEnumerator();

        internal void Add(OutlookInspector inspector)
        {
            Open.Add(inspector);
            NewInspector?.Invoke(inspector);
        }
    }

    /// <summary>An item's window. Its WordEditor edits the item's HTML body; FormRegions are the add-ins' panes shown in it.</summary>
    public class OutlookInspector : Inspector
    {
        private readonly OutlookApplication application;
        private InspectorEvents_10_ActivateEventHandler activate;

        internal OutlookInspector(OutlookApplication application, OutlookItemBase item)
        {
            this.application = application;
            Item = item;
            WordEditor = new WordDocument(() => Item.HTMLBody, html => Item.HTMLBody = html);
        }

        internal OutlookItemBase Item { get; set; }

        public dynamic CurrentItem => Item;
        public dynamic WordEditor { get; }
        public List<IFormRegion> FormRegions { get; } = new List<IFormRegion>();

        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate
        {
            add => activate += value;
            remove => activate -= value;
        }

        /// <summary>Brings the window to the front; Activate is raised when it was not the active window.</summary>
        public void Activate()
        {
            if (application.Activate(this))
                activate?.Invoke();
        }

        public void Close(OlInspectorClose SaveMode)
        {
            if (SaveMode == OlInspectorClose.olSave)
                Item.Save();
            application.Closed(this);
        }
    }

    public class OutlookFormRegion : FormRegion
    {
    }
}
