/*
 * Contract for a form hosting an Infragistics status bar that can also marshal calls onto its
 * thread through ISynchronizeInvoke. Panels are addressed by string key to fetch them, toggle
 * their visibility, or show and hide a status icon with an optional tooltip and duration.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinStatusBar;


namespace ValreVex.AutoPilot
{
    internal interface IStatusbarHost : ISynchronizeInvoke
    {
        UltraStatusPanel GetStatusPanel(string key);
        void ToggleStatusbarPanel(string key, bool visible);
        void ShowStatusIcon(string key, int duration);
        void ShowStatusIcon(string key, string toolTip, int duration);
        void ShowStatusIcon(string key);
        void ShowStatusIcon(string key, string toolTip);
        void HideStatusIcon(string key);
    }
}
