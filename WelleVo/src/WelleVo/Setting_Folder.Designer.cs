namespace WelleVo
{
    partial class Setting_Folder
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

        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txbINfolder;
        public System.Windows.Forms.Button bttSelectINFolder;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txbSentFolder;
        public System.Windows.Forms.Button bttSelectSentFolder;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbINfolder = new System.Windows.Forms.TextBox();
            this.bttSelectINFolder = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txbSentFolder = new System.Windows.Forms.TextBox();
            this.bttSelectSentFolder = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txbINfolder);
            this.groupBox1.Controls.Add(this.bttSelectINFolder);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txbSentFolder);
            this.groupBox1.Controls.Add(this.bttSelectSentFolder);
            this.groupBox1.Location = new System.Drawing.Point(2, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(446, 166);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Folders";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Inbox folder";
            // 
            // txbINfolder
            // 
            this.txbINfolder.Location = new System.Drawing.Point(100, 24);
            this.txbINfolder.Name = "txbINfolder";
            this.txbINfolder.ReadOnly = true;
            this.txbINfolder.Size = new System.Drawing.Size(250, 20);
            this.txbINfolder.TabIndex = 1;
            // 
            // bttSelectINFolder
            // 
            this.bttSelectINFolder.Location = new System.Drawing.Point(360, 22);
            this.bttSelectINFolder.Name = "bttSelectINFolder";
            this.bttSelectINFolder.Size = new System.Drawing.Size(75, 23);
            this.bttSelectINFolder.TabIndex = 2;
            this.bttSelectINFolder.Text = "Select";
            this.bttSelectINFolder.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Sent folder";
            // 
            // txbSentFolder
            // 
            this.txbSentFolder.Location = new System.Drawing.Point(100, 54);
            this.txbSentFolder.Name = "txbSentFolder";
            this.txbSentFolder.ReadOnly = true;
            this.txbSentFolder.Size = new System.Drawing.Size(250, 20);
            this.txbSentFolder.TabIndex = 4;
            // 
            // bttSelectSentFolder
            // 
            this.bttSelectSentFolder.Location = new System.Drawing.Point(360, 52);
            this.bttSelectSentFolder.Name = "bttSelectSentFolder";
            this.bttSelectSentFolder.Size = new System.Drawing.Size(75, 23);
            this.bttSelectSentFolder.TabIndex = 5;
            this.bttSelectSentFolder.Text = "Select";
            this.bttSelectSentFolder.UseVisualStyleBackColor = true;
            // 
            // Setting_Folder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(479, 186);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Setting_Folder";
            this.Text = "Setting_Folder";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
