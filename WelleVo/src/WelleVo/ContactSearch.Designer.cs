namespace WelleVo
{
    partial class ContactSearch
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
        public System.Windows.Forms.Button bttFindUserbyUserName;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txbEmail;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txbMobilePhone;
        public System.Windows.Forms.Button bttFindUserByNameEmail;
        public System.Windows.Forms.Button bttNewUser;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbUsername = new System.Windows.Forms.TextBox();
            this.bttFindUserbyUserName = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txbEmail = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbMobilePhone = new System.Windows.Forms.TextBox();
            this.bttFindUserByNameEmail = new System.Windows.Forms.Button();
            this.bttNewUser = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txbUsername);
            this.groupBox1.Controls.Add(this.bttFindUserbyUserName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txbEmail);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txbMobilePhone);
            this.groupBox1.Controls.Add(this.bttFindUserByNameEmail);
            this.groupBox1.Controls.Add(this.bttNewUser);
            this.groupBox1.Location = new System.Drawing.Point(2, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(480, 186);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search Context user";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Username";
            // 
            // txbUsername
            // 
            this.txbUsername.Location = new System.Drawing.Point(110, 24);
            this.txbUsername.Name = "txbUsername";
            this.txbUsername.Size = new System.Drawing.Size(200, 20);
            this.txbUsername.TabIndex = 1;
            // 
            // bttFindUserbyUserName
            // 
            this.bttFindUserbyUserName.Location = new System.Drawing.Point(320, 22);
            this.bttFindUserbyUserName.Name = "bttFindUserbyUserName";
            this.bttFindUserbyUserName.Size = new System.Drawing.Size(150, 23);
            this.bttFindUserbyUserName.TabIndex = 2;
            this.bttFindUserbyUserName.Text = "Find by username";
            this.bttFindUserbyUserName.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "E-mail";
            // 
            // txbEmail
            // 
            this.txbEmail.Location = new System.Drawing.Point(110, 64);
            this.txbEmail.Name = "txbEmail";
            this.txbEmail.Size = new System.Drawing.Size(200, 20);
            this.txbEmail.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Mobile phone";
            // 
            // txbMobilePhone
            // 
            this.txbMobilePhone.Location = new System.Drawing.Point(110, 94);
            this.txbMobilePhone.Name = "txbMobilePhone";
            this.txbMobilePhone.Size = new System.Drawing.Size(200, 20);
            this.txbMobilePhone.TabIndex = 6;
            // 
            // bttFindUserByNameEmail
            // 
            this.bttFindUserByNameEmail.Location = new System.Drawing.Point(320, 92);
            this.bttFindUserByNameEmail.Name = "bttFindUserByNameEmail";
            this.bttFindUserByNameEmail.Size = new System.Drawing.Size(150, 23);
            this.bttFindUserByNameEmail.TabIndex = 7;
            this.bttFindUserByNameEmail.Text = "Find by e-mail and mobile";
            this.bttFindUserByNameEmail.UseVisualStyleBackColor = true;
            // 
            // bttNewUser
            // 
            this.bttNewUser.Location = new System.Drawing.Point(320, 140);
            this.bttNewUser.Name = "bttNewUser";
            this.bttNewUser.Size = new System.Drawing.Size(150, 23);
            this.bttNewUser.TabIndex = 8;
            this.bttNewUser.Text = "Create new user";
            this.bttNewUser.UseVisualStyleBackColor = true;
            // 
            // ContactSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 300);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ContactSearch";
            this.Text = "ContactSearch";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
