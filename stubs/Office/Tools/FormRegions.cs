// Stands in for VSTO's Outlook form regions (Microsoft.Office.Tools.Outlook): the UserControl base of a
// form region, its factory interface, manifest and attributes. Outlook (OfficeStubs.OutlookApplication)
// asks the factories for each item it displays and shows the created regions in the item's inspector
// (OutlookInspector.FormRegions), raising FormRegionShowing, and FormRegionClosed when it closes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Tools.Outlook
{
    public enum FormRegionType { Separate, Adjoining, Replacement, ReplaceAll }

    public enum FormRegionKindConstants { WindowsForms }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionMessageClassAttribute : Attribute
    {
        public FormRegionMessageClassAttribute(string messageClass) { MessageClass = messageClass; }
        public string MessageClass { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionNameAttribute : Attribute
    {
        public FormRegionNameAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class FormRegionManifest
    {
        public string FormRegionName { get; set; }
        public FormRegionType FormRegionType { get; set; }
    }

    public class FormRegionInitializingEventArgs : CancelEventArgs
    {
        public FormRegionInitializingEventArgs(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize, bool cancel)
            : base(cancel)
        {
            OutlookItem = outlookItem;
            FormRegionMode = formRegionMode;
            FormRegionSize = formRegionSize;
        }

        public object OutlookItem { get; }
        public OlFormRegionMode FormRegionMode { get; }
        public OlFormRegionSize FormRegionSize { get; }
    }

    public delegate void FormRegionInitializingEventHandler(object sender, FormRegionInitializingEventArgs e);

    public interface IFormRegion
    {
    }

    public interface IFormRegionFactory
    {
        FormRegionManifest Manifest { get; }
        FormRegionKindConstants Kind { get; }
        IFormRegion CreateFormRegion(FormRegion formRegion);
        byte[] GetFormRegionStorage(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize);
        bool IsDisplayedForItem(object outlookItem, OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize);
    }

    public class FormRegionBase : UserControl, IFormRegion
    {
        /// <summary>
        /// Both arguments are dropped, so this base keeps neither the Outlook form region nor its
        /// item, both of which VSTO's form region base exposes to the derived region.
        /// </summary>
        public FormRegionBase(Factory factory, FormRegion formRegion)
        {
        }

        public event EventHandler FormRegionShowing;
        public event EventHandler FormRegionClosed;

        internal void OnFormRegionShowing() => FormRegionShowing?.Invoke(this, EventArgs.Empty);
        internal void OnFormRegionClosed() => FormRegionClosed?.Invoke(this, EventArgs.Empty);
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }
}
