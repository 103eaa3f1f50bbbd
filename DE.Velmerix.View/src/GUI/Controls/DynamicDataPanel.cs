/*
 * A fixed 124x29 control whose one label is exposed for callers to set.
 */
using System.Windows.Forms;

namespace DE.Velmerix.View.GUI.Controls
{
    public partial class DynamicDataPanel : UserControl
    {
        public Label ValueLabel => valueLabel;
        public DynamicDataPanel()
        {
            InitializeComponent();
        }
    }
}
