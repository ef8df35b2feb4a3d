using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Add Event Message and Add Alarm Message: a user's message of the chosen severity, added to
    /// a unit's events or alarms.
    /// </summary>
    internal partial class AddMessageDialog : Form
    {
        private readonly Action m_add;

        /// <summary>
        /// A user's event, added to a unit's event list (kept locally, or sent to a unit that
        /// stores its own events). The text is held to the list's MaxMessageLength.
        /// </summary>
        public AddMessageDialog(IEventList events)
        {
            InitializeComponent();
            Text = "Add Event Message (" + events.MyUnit + ")";
            txtMessage.MaxLength = events.MaxMessageLength;
            foreach (EventSeverity severity in Enum.GetValues(typeof(EventSeverity)))
            {
                cboSeverity.Items.Add(severity);
            }
            cboSeverity.SelectedIndex = 0;
            m_add = () => events.AddNewEvent(txtMessage.Text, (EventSeverity)cboSeverity.SelectedItem, EventCategory.User);
        }

        /// <summary>
        /// A user's alarm (class AlarmAdded), sent to an ARC Plus unit through its alarm list; it
        /// shows once the unit reports it back. The text is held to the alarm's text field.
        /// </summary>
        public AddMessageDialog(ArcPlusUnit unit)
        {
            InitializeComponent();
            Text = "Add Alarm Message (" + unit + ")";
            txtMessage.MaxLength = AlarmData.TextLength - 1;
            cboSeverity.Items.Add(AlarmSeverity.Warning);
            cboSeverity.Items.Add(AlarmSeverity.Critical);
            cboSeverity.SelectedIndex = 0;
            m_add = () => unit.AlarmList.SendNewAlarm(new ArcPlusAlarm(unit.AlarmList, 0)
            {
                AlarmClass = (int)ArcPlusAlarmClass.AlarmAdded,
                AlarmType = AlarmType.User,
                Severity = (AlarmSeverity)cboSeverity.SelectedItem,
                Message = txtMessage.Text,
                AlarmUtcTime = DateTime.UtcNow
            });
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_add();
        }
    }
}
