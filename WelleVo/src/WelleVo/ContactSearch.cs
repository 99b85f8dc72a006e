using System.Windows.Forms;

namespace WelleVo
{
    public partial class ContactSearch : Form
    {
        /// <summary>
        /// Borderless page of the contact dialog; the constructor only builds the designer controls.
        /// </summary>
        public ContactSearch()
        {
            InitializeComponent();
        }
    }
}
