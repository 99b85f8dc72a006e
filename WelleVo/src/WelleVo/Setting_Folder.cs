/*
 * Borderless form showing read-only In and Sent folder fields with select buttons.
 */
using System.Windows.Forms;

namespace WelleVo
{
    public partial class Setting_Folder : Form
    {
        public Setting_Folder()
        {
            InitializeComponent();
        }
    }
}
