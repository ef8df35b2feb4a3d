using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Logging of a loggable source (the virtual channels together, a unit): on or off, the next
    /// log time and the interval in minutes. OK writes them back to the source.
    /// </summary>
    internal class EditLoggingDialog : Form
    {
        private readonly ILoggable m_loggable;
        private CheckBox chkLoggingEnabled;
        private Label lblNextLog;
        private DateTimePicker dtpNextLog;
        private Label lblInterval;
        private NumericUpDown nudInterval;
        private Button btnOK;
        private Button btnCancel;

        public EditLoggingDialog(ILoggable loggable)
        {
            m_loggable = loggable;
            InitializeComponent();
            chkLoggingEnabled.Checked = loggable.LoggingEnabled;
            DateTime next = loggable.NextLog < dtpNextLog.MinDate ? DateTime.Now : loggable.NextLog;
            dtpNextLog.Value = next > dtpNextLog.MaxDate ? dtpNextLog.MaxDate : next;
            nudInterval.Value = Math.Max(nudInterval.Minimum, Math.Min(nudInterval.Maximum, loggable.LoggingInterval));
            EnableControls();
        }

        private void EnableControls()
        {
            dtpNextLog.Enabled = nudInterval.Enabled = chkLoggingEnabled.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_loggable.LoggingEnabled = chkLoggingEnabled.Checked;
            m_loggable.NextLog = dtpNextLog.Value;
            m_loggable.LoggingInterval = (int)nudInterval.Value;
        }

        private void InitializeComponent()
        {
            this.chkLoggingEnabled = new CheckBox();
            this.lblNextLog = new Label();
            this.dtpNextLog = new DateTimePicker();
            this.lblInterval = new Label();
            this.nudInterval = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.SuspendLayout();
            this.chkLoggingEnabled.AutoSize = true;
            this.chkLoggingEnabled.Location = new Point(12, 12);
            this.chkLoggingEnabled.Text = "Enable logging";
            this.chkLoggingEnabled.CheckedChanged += delegate { EnableControls(); };
            this.lblNextLog.AutoSize = true;
            this.lblNextLog.Location = new Point(12, 44);
            this.lblNextLog.Text = "Next log:";
            ValreVex.AutoPilot.Controls.LoggingScheduleEditor.ShowDateAndTime(this.dtpNextLog);
            this.dtpNextLog.Location = new Point(120, 40);
            this.dtpNextLog.Size = new Size(150, 20);
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new Point(12, 74);
            this.lblInterval.Text = "Every (minutes):";
            this.nudInterval.Location = new Point(120, 70);
            this.nudInterval.Maximum = 60 * 24 * 31;
            this.nudInterval.Minimum = 1;
            this.nudInterval.Size = new Size(80, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(114, 106);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(195, 106);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(282, 141);
            this.Controls.AddRange(new Control[] { chkLoggingEnabled, lblNextLog, dtpNextLog, lblInterval, nudInterval, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Logging";
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
