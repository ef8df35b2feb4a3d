using System;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Controls
{
    /// <summary>
    /// When a site is logged and when its captures are downloaded: each on or off, the next time
    /// and the interval in minutes.
    /// </summary>
    public class LoggingScheduleEditor : UserControl
    {
        private readonly TableLayoutPanel tlpMain = new TableLayoutPanel();
        private readonly CheckBox chkLoggingEnabled = new CheckBox();
        private readonly DateTimePicker dtpNextLog = new DateTimePicker();
        private readonly NumericUpDown nudLoggingInterval = new NumericUpDown();
        private readonly CheckBox chkDownloadCapturesEnabled = new CheckBox();
        private readonly DateTimePicker dtpNextDownloadCaptures = new DateTimePicker();
        private readonly NumericUpDown nudDownloadCapturesInterval = new NumericUpDown();

        /// <summary>
        /// Shows the picker's date and time in the culture's short patterns ("g" is no custom
        /// format: Mono shows it blank), set with up-down arrows (Mono's drop-down calendar draws
        /// no days).
        /// </summary>
        internal static void ShowDateAndTime(DateTimePicker picker)
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            picker.ShowUpDown = true;
        }

        public LoggingScheduleEditor()
        {
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 2;

            chkLoggingEnabled.Text = "Log this site";
            chkDownloadCapturesEnabled.Text = "Download captures";
            foreach (DateTimePicker picker in new[] { dtpNextLog, dtpNextDownloadCaptures })
            {
                ShowDateAndTime(picker);
                picker.Width = 150;
            }
            foreach (NumericUpDown interval in new[] { nudLoggingInterval, nudDownloadCapturesInterval })
            {
                interval.Minimum = 1;
                interval.Maximum = 60 * 24 * 31;
                interval.Value = 60;
            }

            AddRow(chkLoggingEnabled, null);
            AddRow(new Label { Text = "Next log:" }, dtpNextLog);
            AddRow(new Label { Text = "Every (minutes):" }, nudLoggingInterval);
            AddRow(chkDownloadCapturesEnabled, null);
            AddRow(new Label { Text = "Next download:" }, dtpNextDownloadCaptures);
            AddRow(new Label { Text = "Every (minutes):" }, nudDownloadCapturesInterval);
            Controls.Add(tlpMain);

            chkLoggingEnabled.CheckedChanged += delegate { EnableControls(); };
            chkDownloadCapturesEnabled.CheckedChanged += delegate { EnableControls(); };
            EnableControls();
        }

        private void AddRow(Control label, Control value)
        {
            label.AutoSize = true;
            int row = tlpMain.RowCount++;
            tlpMain.Controls.Add(label, 0, row);
            if (value != null)
            {
                tlpMain.Controls.Add(value, 1, row);
            }
            else
            {
                tlpMain.SetColumnSpan(label, 2);
            }
        }

        private void EnableControls()
        {
            dtpNextLog.Enabled = nudLoggingInterval.Enabled = chkLoggingEnabled.Checked;
            dtpNextDownloadCaptures.Enabled = nudDownloadCapturesInterval.Enabled = chkDownloadCapturesEnabled.Checked;
        }

        private static DateTime InRange(DateTimePicker picker, DateTime value)
        {
            if (value < picker.MinDate) return picker.MinDate;
            if (value > picker.MaxDate) return picker.MaxDate;
            return value;
        }

        private static decimal InRange(NumericUpDown control, int value)
        {
            return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }

        public bool LoggingEnabled
        {
            get { return chkLoggingEnabled.Checked; }
            set { chkLoggingEnabled.Checked = value; }
        }

        public DateTime NextLogTime
        {
            get { return dtpNextLog.Value; }
            set { dtpNextLog.Value = InRange(dtpNextLog, value); }
        }

        public int LoggingInterval
        {
            get { return (int)nudLoggingInterval.Value; }
            set { nudLoggingInterval.Value = InRange(nudLoggingInterval, value); }
        }

        public bool DownloadCapturesEnabled
        {
            get { return chkDownloadCapturesEnabled.Checked; }
            set { chkDownloadCapturesEnabled.Checked = value; }
        }

        public DateTime NextDownloadCaptureTime
        {
            get { return dtpNextDownloadCaptures.Value; }
            set { dtpNextDownloadCaptures.Value = InRange(dtpNextDownloadCaptures, value); }
        }

        public int DownloadCapturesInterval
        {
            get { return (int)nudDownloadCapturesInterval.Value; }
            set { nudDownloadCapturesInterval.Value = InRange(nudDownloadCapturesInterval, value); }
        }
    }
}
