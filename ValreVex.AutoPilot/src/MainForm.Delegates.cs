using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot
{
    internal partial class MainForm
    {
        // The delegates the form marshals its calls to the UI thread with.
        private delegate void DisplayCustomViewDelegate(string fileName, CustomViewWindowState state, bool SetLocationAndSize, int Top, int Left, int Width, int Height);
        private delegate Form FindCustomViewWindowDelegate(String fileName);
        private delegate void ToggleStatusIconHandler(String key, String toolTip, bool visible);
    }
}
