/*
 * Windows Forms dialog whose only content, a saving label, InitializeComponent builds.
 */
using System.Windows.Forms;

namespace ValreVex.RemoteControls.ArcSolo
{
    public partial class SaveJetDialog : Form
    {
        public SaveJetDialog()
        {
            InitializeComponent();
        }
    }
}
