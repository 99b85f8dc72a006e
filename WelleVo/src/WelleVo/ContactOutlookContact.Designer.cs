namespace WelleVo
{
    partial class ContactOutlookContact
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
        public System.Windows.Forms.TextBox txbContactName;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txbContactEMail;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txbContactMobilePhone;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox txbContactUserID;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox txbContactGUID;
        public System.Windows.Forms.Button bttOK;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbContactName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txbContactEMail = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbContactMobilePhone = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txbContactUserID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txbContactGUID = new System.Windows.Forms.TextBox();
            this.bttOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txbContactName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txbContactEMail);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txbContactMobilePhone);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txbContactUserID);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txbContactGUID);
            this.groupBox1.Controls.Add(this.bttOK);
            this.groupBox1.Location = new System.Drawing.Point(2, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(480, 226);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Outlook contact";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // txbContactName
            // 
            this.txbContactName.Location = new System.Drawing.Point(110, 24);
            this.txbContactName.Name = "txbContactName";
            this.txbContactName.Size = new System.Drawing.Size(250, 20);
            this.txbContactName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "E-mail";
            // 
            // txbContactEMail
            // 
            this.txbContactEMail.Location = new System.Drawing.Point(110, 54);
            this.txbContactEMail.Name = "txbContactEMail";
            this.txbContactEMail.Size = new System.Drawing.Size(250, 20);
            this.txbContactEMail.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Mobile phone";
            // 
            // txbContactMobilePhone
            // 
            this.txbContactMobilePhone.Location = new System.Drawing.Point(110, 84);
            this.txbContactMobilePhone.Name = "txbContactMobilePhone";
            this.txbContactMobilePhone.Size = new System.Drawing.Size(250, 20);
            this.txbContactMobilePhone.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Context user";
            // 
            // txbContactUserID
            // 
            this.txbContactUserID.Location = new System.Drawing.Point(110, 114);
            this.txbContactUserID.Name = "txbContactUserID";
            this.txbContactUserID.ReadOnly = true;
            this.txbContactUserID.Size = new System.Drawing.Size(250, 20);
            this.txbContactUserID.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "GUID";
            // 
            // txbContactGUID
            // 
            this.txbContactGUID.Location = new System.Drawing.Point(110, 144);
            this.txbContactGUID.Name = "txbContactGUID";
            this.txbContactGUID.ReadOnly = true;
            this.txbContactGUID.Size = new System.Drawing.Size(250, 20);
            this.txbContactGUID.TabIndex = 9;
            // 
            // bttOK
            // 
            this.bttOK.Location = new System.Drawing.Point(110, 184);
            this.bttOK.Name = "bttOK";
            this.bttOK.Size = new System.Drawing.Size(120, 23);
            this.bttOK.TabIndex = 10;
            this.bttOK.Text = "Save contact";
            this.bttOK.UseVisualStyleBackColor = true;
            // 
            // ContactOutlookContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 300);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ContactOutlookContact";
            this.Text = "ContactOutlookContact";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
