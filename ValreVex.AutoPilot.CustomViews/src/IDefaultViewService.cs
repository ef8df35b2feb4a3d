/*
 * Contract for showing a unit's default view, in place or in a new window, or a view file in a new
 * window.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    public interface IDefaultViewService
    {
        void DisplaySite(IUnit unit);
        void DisplaySiteInNewWindow(IUnit unit);
        void DisplayViewNewWindow(string fileName);
    }
}
