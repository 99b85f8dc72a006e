// Stands in for the VSTO runtime's add-in side (Microsoft.Office.Tools.Outlook): the base class a
// ThisAddIn derives from, the Factory the designer code calls, and the entry point through which a
// host loads the add-in as the VSTO runtime does:
//   var addIn = new ThisAddIn(new Factory(), application);   // application: OfficeStubs.OutlookApplication
//   var entry = (IEntryPoint)addIn;
//   entry.Initialize(application); entry.InitializeDataBindings(); entry.FinishInitialization(); // raises Startup, loads ribbons
//   ... entry.OnShutdown();                                                                      // raises Shutdown
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using OfficeStubs;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }
        public int Index { get; }
    }

    /// <summary>The calls the runtime makes on a loaded add-in, in this order.</summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>Cached data of a document; an Outlook add-in has none, so its DataHost is null.</summary>
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    /// <summary>The add-in's task panes (the add-in adds none).</summary>
    public sealed class CustomTaskPaneCollection : ISupportInitialize, IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        /// <summary>Also lists the ribbons made with it (RibbonFactory.Ribbons), for the host to click.</summary>
        public RibbonFactory GetRibbonFactory() => ribbonFactory;

        public Microsoft.Office.Tools.CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider,
            object hostItemProvider, string primaryCookie, string identifier, object containerComponent) =>
            new Microsoft.Office.Tools.CustomTaskPaneCollection();

        public FormRegionManifest CreateFormRegionManifest() => new FormRegionManifest();

        public FormRegionInitializingEventArgs CreateFormRegionInitializingEventArgs(object outlookItem,
            OlFormRegionMode formRegionMode, OlFormRegionSize formRegionSize, bool cancel) =>
            new FormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, cancel);
    }

    public class OutlookAddInBase : IEntryPoint
    {
        private readonly IServiceProvider serviceProvider;
        private readonly List<IFormRegion> formRegions = new List<IFormRegion>();

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected Microsoft.Office.Tools.ICachedDataHost DataHost => null;

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
        protected void BeginInit() { }
        protected void EndInit() { }

        /// <summary>The host's object of the given type (Outlook's Application), from the service provider.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie) => (T)serviceProvider.GetService(type);

        protected virtual IRibbonExtension[] CreateRibbonObjects() => new IRibbonExtension[0];

        /// <summary>The form regions of this add-in that are open now (a live list).</summary>
        public IList<IFormRegion> GetFormRegions() => formRegions;

        void IEntryPoint.Initialize(IServiceProvider hostContext) => Initialize();
        void IEntryPoint.InitializeDataBindings() => InitializeDataBindings();
        void IEntryPoint.OnShutdown() => OnShutdown();

        /// <summary>Finishes loading: Startup, then the form region factories go to Outlook and the ribbons load.</summary>
        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
            var application = serviceProvider.GetService(typeof(Application)) as OutlookApplication;
            foreach (var type in GetType().Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IFormRegionFactory).IsAssignableFrom(t)))
            {
                var messageClass = type.GetCustomAttribute<FormRegionMessageClassAttribute>()?.MessageClass;
                if (messageClass != null)
                    application?.FormRegionFactories.Add(Tuple.Create(messageClass, (IFormRegionFactory)Activator.CreateInstance(type), (IList<IFormRegion>)formRegions));
            }
            foreach (var ribbon in CreateRibbonObjects().OfType<RibbonBase>())
                ribbon.OnLoad();
        }
    }
}
