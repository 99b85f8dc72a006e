namespace WelleVo
{
    partial class ContactNewContextUser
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
        public System.Windows.Forms.TextBox txbUsername;
        public System.Windows.Forms.Button bttRefreshUser;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txbFirstName;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txbLastName;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox txbEmail;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox txbMobilePhone;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox txbSMSText;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox txbSMS2;
        public System.Windows.Forms.Button bttCreateNewUser;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbUsername = new System.Windows.Forms.TextBox();
            this.bttRefreshUser = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txbFirstName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbLastName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txbEmail = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txbMobilePhone = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txbSMSText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txbSMS2 = new System.Windows.Forms.TextBox();
            this.bttCreateNewUser = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txbUsername);
            this.groupBox1.Controls.Add(this.bttRefreshUser);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txbFirstName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txbLastName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txbEmail);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txbMobilePhone);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txbSMSText);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txbSMS2);
            this.groupBox1.Controls.Add(this.bttCreateNewUser);
            this.groupBox1.Location = new System.Drawing.Point(2, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(480, 282);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New Context user";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Username";
            // 
            // txbUsername
            // 
            this.txbUsername.Location = new System.Drawing.Point(110, 20);
            this.txbUsername.Name = "txbUsername";
            this.txbUsername.Size = new System.Drawing.Size(200, 20);
            this.txbUsername.TabIndex = 1;
            // 
            // bttRefreshUser
            // 
            this.bttRefreshUser.Location = new System.Drawing.Point(320, 18);
            this.bttRefreshUser.Name = "bttRefreshUser";
            this.bttRefreshUser.Size = new System.Drawing.Size(100, 23);
            this.bttRefreshUser.TabIndex = 2;
            this.bttRefreshUser.Text = "New username";
            this.bttRefreshUser.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "First name";
            // 
            // txbFirstName
            // 
            this.txbFirstName.Location = new System.Drawing.Point(110, 46);
            this.txbFirstName.Name = "txbFirstName";
            this.txbFirstName.Size = new System.Drawing.Size(200, 20);
            this.txbFirstName.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Last name";
            // 
            // txbLastName
            // 
            this.txbLastName.Location = new System.Drawing.Point(110, 72);
            this.txbLastName.Name = "txbLastName";
            this.txbLastName.Size = new System.Drawing.Size(200, 20);
            this.txbLastName.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "E-mail";
            // 
            // txbEmail
            // 
            this.txbEmail.Location = new System.Drawing.Point(110, 98);
            this.txbEmail.Name = "txbEmail";
            this.txbEmail.Size = new System.Drawing.Size(200, 20);
            this.txbEmail.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Mobile phone";
            // 
            // txbMobilePhone
            // 
            this.txbMobilePhone.Location = new System.Drawing.Point(110, 124);
            this.txbMobilePhone.Name = "txbMobilePhone";
            this.txbMobilePhone.Size = new System.Drawing.Size(200, 20);
            this.txbMobilePhone.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 153);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "SMS text";
            // 
            // txbSMSText
            // 
            this.txbSMSText.Location = new System.Drawing.Point(110, 150);
            this.txbSMSText.Multiline = true;
            this.txbSMSText.Name = "txbSMSText";
            this.txbSMSText.Size = new System.Drawing.Size(360, 40);
            this.txbSMSText.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 199);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Second SMS";
            // 
            // txbSMS2
            // 
            this.txbSMS2.Location = new System.Drawing.Point(110, 196);
            this.txbSMS2.Multiline = true;
            this.txbSMS2.Name = "txbSMS2";
            this.txbSMS2.Size = new System.Drawing.Size(360, 40);
            this.txbSMS2.TabIndex = 14;
            // 
            // bttCreateNewUser
            // 
            this.bttCreateNewUser.Location = new System.Drawing.Point(110, 246);
            this.bttCreateNewUser.Name = "bttCreateNewUser";
            this.bttCreateNewUser.Size = new System.Drawing.Size(120, 23);
            this.bttCreateNewUser.TabIndex = 15;
            this.bttCreateNewUser.Text = "Create user";
            this.bttCreateNewUser.UseVisualStyleBackColor = true;
            // 
            // ContactNewContextUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 300);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ContactNewContextUser";
            this.Text = "ContactNewContextUser";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
