using System.Linq;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    /// <summary>
    /// Helper to close custom view windows.
    /// </summary>
    [ExecutionHelper(FlowchartSettingsObjectType.CloseCustomViewWindow)]
    public class CloseCustomViewWindowHelper : ExecutionHelperBase<CloseCustomViewWindowSettings> {

        public CloseCustomViewWindowHelper(IFlowchartObjectSettings settings)
            : base(settings as CloseCustomViewWindowSettings) {
        }

        /// <summary>
        /// Always continues to the primary branch, whether or not a window with this file was
        /// found.
        /// </summary>
        protected override ActionExecutionResult Tick() {
            // Dispose existing window
            var window = JetEngine.Instance.CustomViewDisplayer.FindCustomViewWindow(MySettings.CustomViewFile);
            if (window != null) {
                CloseWindow(window);
            }
            return ActionExecutionResult.GotoPrimary;
        }

        /// <summary>
        /// Closes a custom view window that was opened as a non-modal window.  This funciton
        /// is thread safe and will call a delegate to make the call on the UI thread if 
        /// invoked from a non-UI thread.
        /// </summary>
        /// <param name="window">The window to be closed.</param>
        private void CloseWindow(Form window) {
            // Form methods must run on the thread that owns the form. Invoke blocks until the UI
            // thread has closed the window.
            if (window.InvokeRequired) {
                window.Invoke(new CloseWindowDelegate(CloseWindow), new object[] { window });
                return;
            }
            window.Close();
        }

        private delegate void CloseWindowDelegate(Form Window);
    }
}
