using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Add Alarm Message: a user's alarm (class AlarmAdded), of the chosen severity, sent to an
    /// ARC Plus unit through its alarm list; it shows once the unit reports it back. The text is
    /// held to the alarm's text field.
    /// </summary>
    internal partial class AddAlarmDialog : Form
    {
        private readonly ArcPlusUnit m_unit;

        public AddAlarmDialog(ArcPlusUnit unit)
        {
            InitializeComponent();
            m_unit = unit;
            Text += " (" + unit + ")";
            txtMessage.MaxLength = AlarmData.TextLength - 1;
            cboSeverity.Items.Add(AlarmSeverity.Warning);
            cboSeverity.Items.Add(AlarmSeverity.Critical);
            cboSeverity.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var alarm = new ArcPlusAlarm(m_unit.AlarmList, 0)
            {
                AlarmClass = (int)ArcPlusAlarmClass.AlarmAdded,
                AlarmType = AlarmType.User,
                Severity = (AlarmSeverity)cboSeverity.SelectedItem,
                Message = txtMessage.Text,
                AlarmUtcTime = DateTime.UtcNow
            };
            m_unit.AlarmList.SendNewAlarm(alarm);
        }
    }
}
