using System.Windows.Forms;

namespace WelleVo
{
    public partial class Setting_Sync : Form
    {
        /// <summary>
        /// Borderless settings form; the constructor only builds the designer controls.
        /// </summary>
        public Setting_Sync()
        {
            InitializeComponent();
        }
    }
}
