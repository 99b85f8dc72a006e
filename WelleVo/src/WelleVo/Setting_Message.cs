/*
 * Borderless form holding a drop-down list for the message lifetime.
 */
using System.Windows.Forms;

namespace WelleVo
{
    public partial class Setting_Message : Form
    {
        public Setting_Message()
        {
            InitializeComponent();
        }
    }
}
