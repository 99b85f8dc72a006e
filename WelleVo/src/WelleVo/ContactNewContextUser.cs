using System.Windows.Forms;

namespace WelleVo
{
    public partial class ContactNewContextUser : Form
    {
        /// <summary>
        /// Borderless page of the contact dialog; the constructor only builds the designer controls.
        /// </summary>
        public ContactNewContextUser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the first SMS with the current username and the signature from the settings, for
        /// example "Your username: KB48213" followed by the signature on the next line.
        /// </summary>
        public void SetSMSText()
        {
            txbSMSText.Text = GlobalSetting.GetProperty("TX_SMS_USERNAME") + " " + txbUsername.Text;
            if (Properties.Settings.Default.SMSSignature.Length > 0)
            {
                txbSMSText.Text += "\r\n" + Properties.Settings.Default.SMSSignature;
            }
        }
    }
}
