namespace WelleVo
{
    partial class Setting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setting));
            this.bttSave = new System.Windows.Forms.Button();
            this.bttCancel = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.bttCredentials = new System.Windows.Forms.Button();
            this.bttMessage = new System.Windows.Forms.Button();
            this.bttFolder = new System.Windows.Forms.Button();
            this.bttDevelopment = new System.Windows.Forms.Button();
            this.bttSync = new System.Windows.Forms.Button();
            this.txbSMS = new System.Windows.Forms.Button();
            this.bttAbout = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bttSave
            // 
            resources.ApplyResources(this.bttSave, "bttSave");
            this.bttSave.Name = "bttSave";
            this.bttSave.UseVisualStyleBackColor = true;
            this.bttSave.Click += new System.EventHandler(this.bttSave_Click);
            // 
            // bttCancel
            // 
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            this.bttCancel.Click += new System.EventHandler(this.bttCancel_Click);
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMain.Name = "pnlMain";
            // 
            // bttCredentials
            // 
            this.bttCredentials.Image = global::WelleVo.Properties.Resources.configure32;
            resources.ApplyResources(this.bttCredentials, "bttCredentials");
            this.bttCredentials.Name = "bttCredentials";
            this.bttCredentials.UseVisualStyleBackColor = true;
            this.bttCredentials.Click += new System.EventHandler(this.bttCredentials_Click);
            // 
            // bttMessage
            // 
            this.bttMessage.Image = global::WelleVo.Properties.Resources.emailsetting32;
            resources.ApplyResources(this.bttMessage, "bttMessage");
            this.bttMessage.Name = "bttMessage";
            this.bttMessage.UseVisualStyleBackColor = true;
            this.bttMessage.Click += new System.EventHandler(this.bttMessage_Click);
            // 
            // bttFolder
            // 
            this.bttFolder.Image = global::WelleVo.Properties.Resources.foldersetting32;
            resources.ApplyResources(this.bttFolder, "bttFolder");
            this.bttFolder.Name = "bttFolder";
            this.bttFolder.UseVisualStyleBackColor = true;
            this.bttFolder.Click += new System.EventHandler(this.bttFolder_Click);
            // 
            // bttDevelopment
            // 
            this.bttDevelopment.Image = global::WelleVo.Properties.Resources.coding32;
            resources.ApplyResources(this.bttDevelopment, "bttDevelopment");
            this.bttDevelopment.Name = "bttDevelopment";
            this.bttDevelopment.UseVisualStyleBackColor = true;
            this.bttDevelopment.Click += new System.EventHandler(this.bttDevelopment_Click);
            // 
            // bttSync
            // 
            this.bttSync.Image = global::WelleVo.Properties.Resources.syncsetting32;
            resources.ApplyResources(this.bttSync, "bttSync");
            this.bttSync.Name = "bttSync";
            this.bttSync.UseVisualStyleBackColor = true;
            this.bttSync.Click += new System.EventHandler(this.bttSync_Click);
            // 
            // txbSMS
            // 
            this.txbSMS.Image = global::WelleVo.Properties.Resources.sms32;
            resources.ApplyResources(this.txbSMS, "txbSMS");
            this.txbSMS.Name = "txbSMS";
            this.txbSMS.UseVisualStyleBackColor = true;
            this.txbSMS.Click += new System.EventHandler(this.txbSMS_Click);
            // 
            // bttAbout
            // 
            this.bttAbout.Image = global::WelleVo.Properties.Resources.info32;
            resources.ApplyResources(this.bttAbout, "bttAbout");
            this.bttAbout.Name = "bttAbout";
            this.bttAbout.UseVisualStyleBackColor = true;
            this.bttAbout.Click += new System.EventHandler(this.bttAbout_Click);
            // 
            // Setting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bttAbout);
            this.Controls.Add(this.txbSMS);
            this.Controls.Add(this.bttSync);
            this.Controls.Add(this.bttDevelopment);
            this.Controls.Add(this.bttFolder);
            this.Controls.Add(this.bttMessage);
            this.Controls.Add(this.bttCredentials);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.bttCancel);
            this.Controls.Add(this.bttSave);
            this.KeyPreview = true;
            this.Name = "Setting";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Setting_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Setting_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bttSave;
        private System.Windows.Forms.Button bttCancel;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button bttCredentials;
        private System.Windows.Forms.Button bttMessage;
        private System.Windows.Forms.Button bttFolder;
        private System.Windows.Forms.Button bttDevelopment;
        private System.Windows.Forms.Button bttSync;
        private System.Windows.Forms.Button txbSMS;
        private System.Windows.Forms.Button bttAbout;
    }
}
