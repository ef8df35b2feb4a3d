// Stand-in for the Infragistics core (Infragistics.Win.UltraMessageBox): the message box the dock manager
// shows, written from the callers in Infragistics.Win.UltraWinDock, not the maker's code. It shows the system
// message box.
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
	public static class UltraMessageBoxManager
	{
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
	}
}
