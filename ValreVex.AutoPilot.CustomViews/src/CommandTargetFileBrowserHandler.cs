/*
 * Callback signature for browsing for a file over an owner window, with fileName passed by
 * reference.
 */
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
    public delegate bool CommandTargetFileBrowserHandler(IWin32Window owner, ref string fileName);
}
