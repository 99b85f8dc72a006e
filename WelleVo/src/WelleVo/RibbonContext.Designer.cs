namespace WelleVo
{
    partial class RibbonContext : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RibbonContext()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabContext = this.Factory.CreateRibbonTab();
            this.grpContext = this.Factory.CreateRibbonGroup();
            this.bttNewMessage = this.Factory.CreateRibbonButton();
            this.bttSendSecure = this.Factory.CreateRibbonButton();
            this.bttSync = this.Factory.CreateRibbonButton();
            this.bttSettings = this.Factory.CreateRibbonButton();
            // 
            // tabContext
            // 
            this.tabContext.Groups.Add(this.grpContext);
            this.tabContext.Label = "Context";
            this.tabContext.Name = "tabContext";
            // 
            // grpContext
            // 
            this.grpContext.Items.Add(this.bttNewMessage);
            this.grpContext.Items.Add(this.bttSendSecure);
            this.grpContext.Items.Add(this.bttSync);
            this.grpContext.Items.Add(this.bttSettings);
            this.grpContext.Label = "Secure messages";
            this.grpContext.Name = "grpContext";
            // 
            // bttNewMessage
            // 
            this.bttNewMessage.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bttNewMessage.Image = global::WelleVo.Properties.Resources.emailsetting32;
            this.bttNewMessage.Label = "New secure message";
            this.bttNewMessage.Name = "bttNewMessage";
            this.bttNewMessage.ShowImage = true;
            this.bttNewMessage.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bttNewMessage_Click);
            // 
            // bttSendSecure
            // 
            this.bttSendSecure.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bttSendSecure.Image = global::WelleVo.Properties.Resources.userOk32;
            this.bttSendSecure.Label = "Send secure";
            this.bttSendSecure.Name = "bttSendSecure";
            this.bttSendSecure.ShowImage = true;
            this.bttSendSecure.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bttSendSecure_Click);
            // 
            // bttSync
            // 
            this.bttSync.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bttSync.Image = global::WelleVo.Properties.Resources.syncsetting32;
            this.bttSync.Label = "Sync";
            this.bttSync.Name = "bttSync";
            this.bttSync.ShowImage = true;
            this.bttSync.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bttSync_Click);
            // 
            // bttSettings
            // 
            this.bttSettings.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.bttSettings.Image = global::WelleVo.Properties.Resources.configure32;
            this.bttSettings.Label = "Settings";
            this.bttSettings.Name = "bttSettings";
            this.bttSettings.ShowImage = true;
            this.bttSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.bttSettings_Click);
            // 
            // RibbonContext
            // 
            this.Name = "RibbonContext";
            this.RibbonType = "Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Compose, Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.tabContext);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.RibbonContext_Load);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabContext;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpContext;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bttNewMessage;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bttSendSecure;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bttSync;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton bttSettings;
    }

    partial class ThisRibbonCollection
    {
        internal RibbonContext RibbonContext
        {
            get { return this.GetRibbon<RibbonContext>(); }
        }
    }
}
