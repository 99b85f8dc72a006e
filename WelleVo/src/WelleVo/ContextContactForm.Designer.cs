namespace WelleVo
{
    partial class ContextContactForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txbContextUserID;
        private System.Windows.Forms.Label lblContextUserId;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button bttChangeUser;
        private System.Windows.Forms.Button bttRemoveUser;
        private System.Windows.Forms.TextBox txbGUID;

        /// <summary>
        /// The contact shown, set by the factory when Outlook asks whether the region is displayed.
        /// </summary>
        internal static Microsoft.Office.Interop.Outlook.ContactItem myItem;

        internal ContextContactFormFactory Factory { get; set; }

        public partial class ContextContactFormFactory
        {
            private Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;
        }
    }
}
