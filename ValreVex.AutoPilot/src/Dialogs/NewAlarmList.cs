using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// The window AlarmManager shows when a new alarm arrives (Options: show new alarm message):
    /// the standing alarms of every network, new ones drawn as new; its caption counts them.
    /// </summary>
    internal class NewAlarmList : Form
    {
        private readonly AlarmGrid alarmGrid;

        public NewAlarmList()
        {
            Text = "No New Alarms";
            ClientSize = new Size(640, 240);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;

            alarmGrid = new AlarmGrid();
            alarmGrid.Dock = DockStyle.Fill;
            alarmGrid.ShowClearedAlarms = false;
            Controls.Add(alarmGrid);
            alarmGrid.SetAlarmSource(SiteManager.Networks);
            alarmGrid.LoadAlarms();
        }
    }
}
