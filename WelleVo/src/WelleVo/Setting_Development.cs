/*
 * Provides the borderless development-settings form, whose public controls come from its designer.
 */
using System.Windows.Forms;
using WelleVo.Properties;

namespace WelleVo
{
    public partial class Setting_Development : Form
    {
        public Setting_Development()
        {
            InitializeComponent();
        }
    }
}
