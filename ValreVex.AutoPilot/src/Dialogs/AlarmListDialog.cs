using System.Drawing;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// The alarms of one network, site or unit (View Network Alarms, View Site Alarms).
    /// </summary>
    internal class AlarmListDialog : Form
    {
        private readonly AlarmGrid alarmGrid = new AlarmGrid();

        private AlarmListDialog(string name)
        {
            Text = "Alarms - " + name;
            ClientSize = new Size(720, 320);
            StartPosition = FormStartPosition.CenterScreen;
            alarmGrid.Dock = DockStyle.Fill;
            Controls.Add(alarmGrid);
        }

        public AlarmListDialog(INetwork network)
            : this(network.NetworkName)
        {
            alarmGrid.SetAlarmSource(network);
            alarmGrid.LoadAlarms();
        }

        public AlarmListDialog(IRemoteControlSite site)
            : this(site.ToString())
        {
            alarmGrid.SetAlarmSource(site);
            alarmGrid.LoadAlarms();
        }

        public AlarmListDialog(IUnit unit)
            : this(unit.UnitName)
        {
            alarmGrid.SetAlarmSource(unit);
            alarmGrid.LoadAlarms();
        }
    }
}
