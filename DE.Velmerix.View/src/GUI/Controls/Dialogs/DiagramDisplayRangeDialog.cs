using System.Windows.Forms;

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
    public partial class DiagramDisplayRangeDialog : Form
    {
    }
}
