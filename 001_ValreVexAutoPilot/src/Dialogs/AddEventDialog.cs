using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Add Event Message: a user's event, of the chosen severity, added to a unit's event list
    /// (kept locally, or sent to a unit that stores its own events). The text is held to the
    /// list's MaxMessageLength.
    /// </summary>
    internal partial class AddEventDialog : Form
    {
        private readonly IEventList m_events;

        public AddEventDialog(IEventList events)
        {
            InitializeComponent();
            m_events = events;
            Text += " (" + events.MyUnit + ")";
            txtMessage.MaxLength = events.MaxMessageLength;
            foreach (EventSeverity severity in Enum.GetValues(typeof(EventSeverity)))
            {
                cboSeverity.Items.Add(severity);
            }
            cboSeverity.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_events.AddNewEvent(txtMessage.Text, (EventSeverity)cboSeverity.SelectedItem, EventCategory.User);
        }
    }
}
