using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Poll Channels: whether a unit is polled, how often, and which of its meter and status
    /// channels each poll reads. On OK the caller copies PollEnabled, PollRate and the checked
    /// channels (IChannel items) to the unit.
    /// </summary>
    internal class SelectPollChannels : Form
    {
        private CheckBox chkPollEnabled;
        private Label lblPollRate;
        private NumericUpDown nudPollRate;
        private Label lblMeters;
        private CheckedListBox clbMeters;
        private Label lblStatus;
        private CheckedListBox clbStatus;
        private Button btnOK;
        private Button btnCancel;

        public SelectPollChannels(ISupportsPolling unit)
        {
            InitializeComponent();
            Text = "Poll Channels - " + unit.UnitName;
            chkPollEnabled.Checked = unit.PollEnabled;
            nudPollRate.Value = Math.Max(nudPollRate.Minimum, Math.Min(nudPollRate.Maximum, (decimal)unit.PollRate.TotalSeconds));
            foreach (IChannel channel in unit.MeterChannels)
            {
                clbMeters.Items.Add(channel, unit.MeterChannelsToPoll.Contains(channel.ChannelNumber));
            }
            foreach (IChannel channel in unit.StatusChannels)
            {
                clbStatus.Items.Add(channel, unit.StatusChannelsToPoll.Contains(channel.ChannelNumber));
            }
        }

        public bool PollEnabled
        {
            get { return chkPollEnabled.Checked; }
        }

        public TimeSpan PollRate
        {
            get { return TimeSpan.FromSeconds((double)nudPollRate.Value); }
        }

        public IList PollMeterChannels
        {
            get { return clbMeters.CheckedItems; }
        }

        public IList PollStatusChannels
        {
            get { return clbStatus.CheckedItems; }
        }

        private void InitializeComponent()
        {
            this.chkPollEnabled = new CheckBox();
            this.lblPollRate = new Label();
            this.nudPollRate = new NumericUpDown();
            this.lblMeters = new Label();
            this.clbMeters = new CheckedListBox();
            this.lblStatus = new Label();
            this.clbStatus = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPollRate)).BeginInit();
            this.SuspendLayout();
            this.chkPollEnabled.AutoSize = true;
            this.chkPollEnabled.Location = new Point(12, 12);
            this.chkPollEnabled.Text = "Poll this unit";
            this.lblPollRate.AutoSize = true;
            this.lblPollRate.Location = new Point(180, 14);
            this.lblPollRate.Text = "Every (seconds):";
            this.nudPollRate.Location = new Point(290, 11);
            this.nudPollRate.Minimum = 1;
            this.nudPollRate.Maximum = 86400;
            this.nudPollRate.Size = new Size(80, 20);
            this.lblMeters.AutoSize = true;
            this.lblMeters.Location = new Point(12, 44);
            this.lblMeters.Text = "Meter channels:";
            this.clbMeters.CheckOnClick = true;
            this.clbMeters.Location = new Point(12, 62);
            this.clbMeters.Size = new Size(175, 244);
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(195, 44);
            this.lblStatus.Text = "Status channels:";
            this.clbStatus.CheckOnClick = true;
            this.clbStatus.Location = new Point(195, 62);
            this.clbStatus.Size = new Size(175, 244);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(214, 316);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(295, 316);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(382, 351);
            this.Controls.AddRange(new Control[] { chkPollEnabled, lblPollRate, nudPollRate, lblMeters, clbMeters, lblStatus, clbStatus, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nudPollRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
