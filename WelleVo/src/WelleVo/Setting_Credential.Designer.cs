namespace WelleVo
{
    partial class Setting_Credential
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
        public System.Windows.Forms.TextBox txbUser;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txbPassword;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txbRole;
        public System.Windows.Forms.Button bttCheckCredentials;
        public System.Windows.Forms.Button bttRegisterNewUser;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbRole = new System.Windows.Forms.TextBox();
            this.bttCheckCredentials = new System.Windows.Forms.Button();
            this.bttRegisterNewUser = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txbUser);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txbPassword);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txbRole);
            this.groupBox1.Controls.Add(this.bttCheckCredentials);
            this.groupBox1.Controls.Add(this.bttRegisterNewUser);
            this.groupBox1.Location = new System.Drawing.Point(2, 9);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(446, 166);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Credentials";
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
            // txbUser
            // 
            this.txbUser.Location = new System.Drawing.Point(100, 24);
            this.txbUser.Name = "txbUser";
            this.txbUser.Size = new System.Drawing.Size(200, 20);
            this.txbUser.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password";
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(100, 54);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.Size = new System.Drawing.Size(200, 20);
            this.txbPassword.TabIndex = 3;
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Role";
            // 
            // txbRole
            // 
            this.txbRole.Location = new System.Drawing.Point(100, 84);
            this.txbRole.Name = "txbRole";
            this.txbRole.ReadOnly = true;
            this.txbRole.Size = new System.Drawing.Size(200, 20);
            this.txbRole.TabIndex = 5;
            // 
            // bttCheckCredentials
            // 
            this.bttCheckCredentials.Location = new System.Drawing.Point(100, 120);
            this.bttCheckCredentials.Name = "bttCheckCredentials";
            this.bttCheckCredentials.Size = new System.Drawing.Size(120, 23);
            this.bttCheckCredentials.TabIndex = 6;
            this.bttCheckCredentials.Text = "Check login";
            this.bttCheckCredentials.UseVisualStyleBackColor = true;
            // 
            // bttRegisterNewUser
            // 
            this.bttRegisterNewUser.Location = new System.Drawing.Point(230, 120);
            this.bttRegisterNewUser.Name = "bttRegisterNewUser";
            this.bttRegisterNewUser.Size = new System.Drawing.Size(120, 23);
            this.bttRegisterNewUser.TabIndex = 7;
            this.bttRegisterNewUser.Text = "Register";
            this.bttRegisterNewUser.UseVisualStyleBackColor = true;
            // 
            // Setting_Credential
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(479, 186);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Setting_Credential";
            this.Text = "Setting_Credential";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
