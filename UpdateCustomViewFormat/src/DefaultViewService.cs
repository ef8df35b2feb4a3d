/*
 * Implements IDefaultViewService with three members that return without acting; Program passes one
 * instance to every EditorForm it creates while upgrading view files.
 */
using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.CustomViews.UI;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Reports;

namespace UpdateCustomViewFormat
{
    class DefaultViewService : IDefaultViewService
    {

        #region IDefaultViewService Members

        /// <summary>
        /// Requests to display a site are ignored, so no site view opens.
        /// </summary>
        public void DisplaySite(IUnit unit)
        {
            // Do nothing
        }

        public void DisplaySiteInNewWindow(IUnit unit)
        {
            // Do nothing
        }

        public void DisplayViewNewWindow(string fileName)
        {
            // Do nothing
        }

        #endregion
    }
}
