using HtmlAgilityPack;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Net.Mail;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Principal;

namespace WelleVo
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region Sync
        private void TmrSync_Tick(object sender, EventArgs e)
        {
            GlobalSetting.LastSync = DateTime.Now;
            GlobalSetting.NextSync = DateTime.Now.AddMilliseconds(tmrSync.Interval);
            SyncThread = new System.Threading.Thread(new System.Threading.ThreadStart(MailHandling.ReadMessages));
            SyncThread.Name = "SYNC";
            SyncThread.Start();
            GlobalSetting.ribbonContext.SetMessageCountinButton();
        }

        #endregion

        #region Application
        private void Application_NewMail()
        {
           
        }

        private void Stores_StoreAdd1(Outlook.Store Store)
        {
            Store.GetRootFolder().Name = "context";
            CheckandAddFolder(Store);
        }


        private void CheckandAddFolder(Outlook.Store store)
        {
            string shouldInboxName = "";
            string shouldSentboxName = "";
            Outlook.Folder inbox = (Outlook.Folder)Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            Outlook.Folder sentBox = (Outlook.Folder)Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);

            shouldInboxName = inbox.Name;
            shouldSentboxName = sentBox.Name;

            Outlook.Folder inboxFolder = null;
            Outlook.Folder sentFolder = null;

            foreach (Outlook.Folder f in store.GetRootFolder().Folders)
            {
                if (f.Name == shouldInboxName)
                {
                    inboxFolder = f;
                }
                if (f.Name == shouldSentboxName)
                {
                    sentFolder = f;
                }
            }

            if (sentFolder == null)
            {
                sentFolder = store.GetRootFolder().Folders.Add(shouldSentboxName, Type.Missing) as Folder;
            }
            if (inboxFolder == null)
            {
                inboxFolder = store.GetRootFolder().Folders.Add(shouldInboxName, Outlook.OlDefaultFolders.olFolderInbox)  as Folder;
            }
            Properties.Settings.Default.InFolder = inboxFolder.FullFolderPath;
            Properties.Settings.Default.SentFolder = sentFolder.FullFolderPath;
            Properties.Settings.Default.Save();
        }


        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            MailItem mailItem = Item as MailItem;

            if (mailItem == null || mailItem.EntryID != null)
            {
                return;
            }



            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(mailItem.HTMLBody);

            //Check if CONTEXThere div is still in the message.
            if (doc.DocumentNode.Descendants("div").Where(n => n.Id.Equals("context-secure-messages", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() != null)
            {
                if (MessageBox.Show(GlobalSetting.GetProperty("MS_REPLY_EMAIL"),
                GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"),
                MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    Cancel = true;
                }
                return;
            }

            // Check if it is a context message
            string isContext = "0";
            try
            {
                if (mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextIsContextMsg) != null)
                {
                    isContext = mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextIsContextMsg).ToString();
                }
            }
            catch { }


            if (isContext == "1")
            {
                if (MessageBox.Show(GlobalSetting.GetProperty("MS_REPLY_EMAIL"),
                GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"),
                MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    Cancel = true;
                }
            }

        }
        #endregion


        #region ThisAddIn_InlineResponse

        string OldSenderAddress = "";
        Guid OldComGUID = Guid.Empty;

        private void InspectorActivate()
        {
            object obj = Application.ActiveWindow();

            if (obj is Inspector)
            {
                activeInspector = obj as Inspector;

                activeInspector.Activate();

                MailItem mailItemInitial = activeInspector.CurrentItem as MailItem;
            }

        }

        private void ThisAddIn_InlineResponse1(object Item)
        {
            MailItem mailItem = Item as MailItem;
        }

        private void Reply(object Response, bool bAll)
        {

            MailItem InlineResponse = Response as MailItem;

            if (InlineResponse != null)
            {
                OldComGUID = Guid.Empty;
                OldSenderAddress = "";
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(InlineResponse.HTMLBody);

                HtmlNode contextDiv = doc.DocumentNode.Descendants("div").Where(n => n.Id.Equals("context-secure-messages", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

                //Make sure the guid and sender is in the secure messages
                if (contextDiv != null)
                {
                    if (contextDiv.GetDataAttribute("comguid") != null)
                    {
                        string comGUIDString = contextDiv.GetDataAttribute("comguid").Value.ToString();
                        if (comGUIDString != "")
                        {
                            OldComGUID = new Guid(comGUIDString);
                        }
                    }
                    if (contextDiv.GetDataAttribute("comsenderaddress") != null)
                    {
                        OldSenderAddress = contextDiv.GetDataAttribute("comsenderaddress").Value.ToString();
                    }
                }




                if (OldComGUID == Guid.Empty)
                {



                    // If the command/messageguid is still not set, try again the original way 
                    try
                    {
                        if (InlineResponse.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID) != null)
                        {
                            string propGUIDCut = InlineResponse.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID).ToString();
                            if (propGUIDCut.Length > 0)
                            {
                                OldComGUID = new Guid(propGUIDCut);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // the message may not contain a context comguid property because it's no context message
                    }

                }

            }
        }

        public void ChangeMailToContext(MailItem mailItem)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(mailItem.HTMLBody);

            HtmlNode contextDiv = doc.DocumentNode.Descendants("div").Where(n => n.Id.Equals("context-secure-messages", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            //Make sure the guid and sender is in the secure messages
            if (contextDiv != null)
            {
                

                if (contextDiv.GetDataAttribute("comguid") != null)
                {
                    string comGUIDString = contextDiv.GetDataAttribute("comguid").Value.ToString();
                    if (comGUIDString != "")
                    {
                        mailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID, comGUIDString);
                    }
                }
                if (contextDiv.GetDataAttribute("comsenderaddress") != null)
                {
                    string senderaddressString = contextDiv.GetDataAttribute("comsenderaddress").Value.ToString();
                }

                MailHandling.ChangeMailToContextMail(mailItem, contextDiv, OldComGUID, OldSenderAddress);
            }



             
        }


        #endregion

        #region ThisAddIn_Activate
        private void ThisAddIn_Activate()
        {
            object obj = Application.ActiveWindow();

            if (obj is Inspector)
            {
                Inspector activeInspector = obj as Inspector;

                activeInspector.Activate();

                MailItem mailItem = activeInspector.CurrentItem as MailItem;

                //active inspector was initialized
                if (mailItem != null && mailItem.EntryID == null)
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(mailItem.HTMLBody);

                    HtmlNode contextDiv = doc.DocumentNode.Descendants("div").Where(n => n.Id.Equals("context-secure-messages", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();


                    // Only read messages, without the ReSolved logic
                    if (contextDiv != null)
                    {

                        //Make sure the guid and sender is in the secure messages
                        if (contextDiv.GetDataAttribute("comguid") != null)
                        {
                            string comGUIDString = contextDiv.GetDataAttribute("comguid").Value.ToString();
                            if (comGUIDString != "")
                            {
                                mailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID, comGUIDString);
                            }
                        }


                        MailHandling.ChangeMailToContextMail(mailItem, contextDiv, OldComGUID, OldSenderAddress);


                    }






                }

            }
        }




        private string CreateInFolder()
        {
            Outlook.Folder folder = this.Application.ActiveExplorer().CurrentFolder as Outlook.Folder;

            try
            {
                folder = folder.Folders.Add("In", Type.Missing) as Outlook.Folder;
                return folder.FolderPath;
            }
            catch (System.Exception ex)
            {
                LogWriterClass.LogError(ex);
                MessageBox.Show(GlobalSetting.GetProperty("ER_ERROR_OCCURED"));

            }
            return "";
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            try
            {
                AssemblyName assemblyName = new AssemblyName(args.Name);
            }
            catch (System.Exception ex)
            {

            }

            return null;
        }


        public static bool AcceptValidCertificates(object sender, X509Certificate certification, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            GlobalSetting.UserSettingPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelleVo");
            System.IO.Directory.CreateDirectory(GlobalSetting.UserSettingPath);
            // The logos are embedded into mails from these files (MailHandling.attachEmbeddedImage).
            Properties.Resources.Logo3.Save(System.IO.Path.Combine(GlobalSetting.UserSettingPath, "Logo3.png"), System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.Logo7.Save(System.IO.Path.Combine(GlobalSetting.UserSettingPath, "Logo7.png"), System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.Logo8.Save(System.IO.Path.Combine(GlobalSetting.UserSettingPath, "Logo8.png"), System.Drawing.Imaging.ImageFormat.Png);
            assemblyInfo = Assembly.GetExecutingAssembly();
            GlobalSetting.SyncData.LoadFromCSVFile();
            GlobalSetting.setPath();

            Application.ItemSend += Application_ItemSend;
            Application.NewMail += Application_NewMail;
            Application.Session.Stores.StoreAdd += Stores_StoreAdd1;
            Application.ItemLoad += (object Item) =>
            {
                // A reply to a loaded mail continues its communication.
                MailItem mailItem = Item as MailItem;
                if (mailItem != null)
                {
                    ((ItemEvents_10_Event)mailItem).Reply += (object Response, ref bool Cancel) => Reply(Response, false);
                    ((ItemEvents_10_Event)mailItem).ReplyAll += (object Response, ref bool Cancel) => Reply(Response, true);
                }
            };
            Application.Inspectors.NewInspector += (Inspector Inspector) => ((InspectorEvents_10_Event)Inspector).Activate += ThisAddIn_Activate;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            System.Net.ServicePointManager.ServerCertificateValidationCallback += AcceptValidCertificates;

            tmrSync.Tick += TmrSync_Tick;
            if (Properties.Settings.Default.EnableSync)
            {
                tmrSync.Interval = Properties.Settings.Default.SyncEveryMinute * 60 * 1000;
                tmrSync.Start();
                GlobalSetting.NextSync = DateTime.Now.AddMilliseconds(tmrSync.Interval);
            }
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }


        #endregion

        #region VSTO generated code

        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, System.IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Outlook.Application>(typeof(Outlook.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion
    }
}
