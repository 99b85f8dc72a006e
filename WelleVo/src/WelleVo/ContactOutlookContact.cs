using System.Windows.Forms;

namespace WelleVo
{
    public partial class ContactOutlookContact : Form
    {
        /// <summary>
        /// Borderless page of the contact dialog; the constructor only builds the designer controls.
        /// </summary>
        public ContactOutlookContact()
        {
            InitializeComponent();
        }
    }
}
