using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelleVo
{
    partial class Setting_Development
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

        public System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.TextBox txbPath;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox chkbLog;
        public System.Windows.Forms.Button bttClearSync;
        public System.Windows.Forms.Button bttShowLog;
        public System.Windows.Forms.Button bttShowErrorLog;
        public System.Windows.Forms.CheckBox chkTestsystem;
        public System.Windows.Forms.Button bttChangeSystem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txbPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkbLog = new System.Windows.Forms.CheckBox();
            this.bttClearSync = new System.Windows.Forms.Button();
            this.bttShowLog = new System.Windows.Forms.Button();
            this.bttShowErrorLog = new System.Windows.Forms.Button();
            this.bttChangeSystem = new System.Windows.Forms.Button();
            this.chkTestsystem = new System.Windows.Forms.CheckBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkTestsystem);
            this.groupBox3.Controls.Add(this.bttChangeSystem);
            this.groupBox3.Controls.Add(this.txbPath);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.chkbLog);
            this.groupBox3.Controls.Add(this.bttClearSync);
            this.groupBox3.Controls.Add(this.bttShowLog);
            this.groupBox3.Controls.Add(this.bttShowErrorLog);
            this.groupBox3.Location = new System.Drawing.Point(2, 9);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(446, 166);
            this.groupBox3.TabIndex = 50;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Development";
            // 
            // txbPath
            // 
            this.txbPath.Location = new System.Drawing.Point(64, 62);
            this.txbPath.Margin = new System.Windows.Forms.Padding(2);
            this.txbPath.Name = "txbPath";
            this.txbPath.ReadOnly = true;
            this.txbPath.Size = new System.Drawing.Size(354, 20);
            this.txbPath.TabIndex = 47;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(12, 62);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 46;
            this.label3.Text = "Path";
            // 
            // chkbLog
            // 
            this.chkbLog.AutoSize = true;
            this.chkbLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkbLog.Location = new System.Drawing.Point(64, 87);
            this.chkbLog.Name = "chkbLog";
            this.chkbLog.Size = new System.Drawing.Size(44, 17);
            this.chkbLog.TabIndex = 42;
            this.chkbLog.Text = "Log";
            this.chkbLog.UseVisualStyleBackColor = true;
            // 
            // bttClearSync
            // 
            this.bttClearSync.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bttClearSync.Location = new System.Drawing.Point(312, 115);
            this.bttClearSync.Margin = new System.Windows.Forms.Padding(2);
            this.bttClearSync.Name = "bttClearSync";
            this.bttClearSync.Size = new System.Drawing.Size(106, 23);
            this.bttClearSync.TabIndex = 41;
            this.bttClearSync.Text = "Clear Cache";
            this.bttClearSync.UseVisualStyleBackColor = true;
            // 
            // bttShowLog
            // 
            this.bttShowLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bttShowLog.Location = new System.Drawing.Point(62, 115);
            this.bttShowLog.Name = "bttShowLog";
            this.bttShowLog.Size = new System.Drawing.Size(114, 23);
            this.bttShowLog.TabIndex = 43;
            this.bttShowLog.Text = "Show Log";
            this.bttShowLog.UseVisualStyleBackColor = true;
            // 
            // bttShowErrorLog
            // 
            this.bttShowErrorLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bttShowErrorLog.Location = new System.Drawing.Point(191, 115);
            this.bttShowErrorLog.Name = "bttShowErrorLog";
            this.bttShowErrorLog.Size = new System.Drawing.Size(116, 23);
            this.bttShowErrorLog.TabIndex = 45;
            this.bttShowErrorLog.Text = "Show Errorlog";
            this.bttShowErrorLog.UseVisualStyleBackColor = true;
            // 
            // bttChangeSystem
            // 
            this.bttChangeSystem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bttChangeSystem.Location = new System.Drawing.Point(158, 14);
            this.bttChangeSystem.Name = "bttChangeSystem";
            this.bttChangeSystem.Size = new System.Drawing.Size(149, 23);
            this.bttChangeSystem.TabIndex = 48;
            this.bttChangeSystem.Text = "Change";
            this.bttChangeSystem.UseVisualStyleBackColor = true;
            // 
            // chkTestsystem
            // 
            this.chkTestsystem.AutoSize = true;
            this.chkTestsystem.Enabled = false;
            this.chkTestsystem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkTestsystem.Location = new System.Drawing.Point(64, 18);
            this.chkTestsystem.Name = "chkTestsystem";
            this.chkTestsystem.Size = new System.Drawing.Size(79, 17);
            this.chkTestsystem.TabIndex = 49;
            this.chkTestsystem.Text = "Testsystem";
            this.chkTestsystem.UseVisualStyleBackColor = true;
            // 
            // Setting_Development
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(479, 186);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Setting_Development";
            this.Text = "Setting_Development";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
