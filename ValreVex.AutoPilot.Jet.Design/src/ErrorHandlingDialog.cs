using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Edits what the Jet engine does when the flowchart stops on an error: restart it after a
    /// delay (in seconds), and e-mail the addresses listed (separated by ';' or ',').
    /// </summary>
    public class ErrorHandlingDialog : Form
    {
        private readonly CheckBox m_restart = new CheckBox();
        private readonly NumericUpDown m_delay = new NumericUpDown();
        private readonly TextBox m_addresses = new TextBox();

        public ErrorHandlingDialog(ActiveFlowchart flowchart)
        {
            if (flowchart == null)
            {
                throw new ArgumentNullException("flowchart");
            }

            Text = "Error Handling";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            m_restart.Text = "Restart the flowchart after an error, waiting (seconds):";
            m_restart.SetBounds(12, 12, 300, 20);
            m_restart.Checked = flowchart.ErrorRestartDelay >= 0;
            m_restart.CheckedChanged += delegate { m_delay.Enabled = m_restart.Checked; };

            m_delay.SetBounds(312, 12, 56, 20);
            m_delay.Maximum = int.MaxValue;
            m_delay.Value = Math.Max(0, flowchart.ErrorRestartDelay);
            m_delay.Enabled = m_restart.Checked;

            var label = new Label { Text = "E-mail the error to:", AutoSize = true, Location = new Point(12, 46) };
            m_addresses.SetBounds(12, 66, 356, 20);
            m_addresses.Text = flowchart.ErrorNotificationList ?? "";

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(212, 112, 75, 24) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(293, 112, 75, 24) };

            Controls.AddRange(new Control[] { m_restart, m_delay, label, m_addresses, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Seconds to wait before restarting; -1 leaves the flowchart stopped.</summary>
        public int ErrorRestartDelay
        {
            get { return m_restart.Checked ? (int)m_delay.Value : -1; }
        }

        /// <summary>The addresses to e-mail, as typed.</summary>
        public string NotificationList
        {
            get { return m_addresses.Text.Trim(); }
        }
    }
}
