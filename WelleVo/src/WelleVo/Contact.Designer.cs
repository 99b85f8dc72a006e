using WelleVo.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelleVo
{
    partial class Contact
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        private Button button1;
        private Label lblError;
        private Panel pnlMain;
        private Button bttBack;
        private Button bttSearch;
        private Button bttCreate;
        private Button bttSave;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Contact));
            this.button1 = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.bttBack = new System.Windows.Forms.Button();
            this.bttSearch = new System.Windows.Forms.Button();
            this.bttCreate = new System.Windows.Forms.Button();
            this.bttSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "lblError");
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Name = "lblError";
            // 
            // pnlMain
            // 
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Name = "pnlMain";
            // 
            // bttBack
            // 
            resources.ApplyResources(this.bttBack, "bttBack");
            this.bttBack.Name = "bttBack";
            this.bttBack.UseMnemonic = false;
            this.bttBack.UseVisualStyleBackColor = true;
            this.bttBack.Click += new System.EventHandler(this.bttBack_Click);
            // 
            // bttSearch
            // 
            resources.ApplyResources(this.bttSearch, "bttSearch");
            this.bttSearch.BackColor = System.Drawing.Color.LightSteelBlue;
            this.bttSearch.Image = global::WelleVo.Properties.Resources.usersearch32;
            this.bttSearch.Name = "bttSearch";
            this.bttSearch.UseVisualStyleBackColor = false;
            this.bttSearch.Click += new System.EventHandler(this.bttSearch_Click);
            // 
            // bttCreate
            // 
            resources.ApplyResources(this.bttCreate, "bttCreate");
            this.bttCreate.Image = global::WelleVo.Properties.Resources.adduser32;
            this.bttCreate.Name = "bttCreate";
            this.bttCreate.UseVisualStyleBackColor = true;
            this.bttCreate.Click += new System.EventHandler(this.bttCreate_Click);
            // 
            // bttSave
            // 
            resources.ApplyResources(this.bttSave, "bttSave");
            this.bttSave.Image = global::WelleVo.Properties.Resources.userOk32;
            this.bttSave.Name = "bttSave";
            this.bttSave.UseVisualStyleBackColor = true;
            this.bttSave.Click += new System.EventHandler(this.bttSave_Click);
            // 
            // Contact
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bttSave);
            this.Controls.Add(this.bttCreate);
            this.Controls.Add(this.bttSearch);
            this.Controls.Add(this.bttBack);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.button1);
            this.Name = "Contact";
            this.Load += new System.EventHandler(this.Contact_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
