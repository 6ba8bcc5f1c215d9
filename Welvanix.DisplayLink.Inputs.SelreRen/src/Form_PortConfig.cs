using System.Windows.Forms;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    /// <summary>
    /// Asks how many inputs a timer's port carries. The option panel reads numericUpDown1 after
    /// OK.
    /// </summary>
    public partial class Form_PortConfig : Form
    {
        public Form_PortConfig()
        {
            InitializeComponent();
        }
    }
}
