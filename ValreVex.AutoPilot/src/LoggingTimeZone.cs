/*
 * Lets the user turn automatic logging on, pick an interval in hours or minutes and a first log
 * time, and choose a time zone. It moves those values to and from any settings object that is both
 * ILoggable and IDefinesTimeZone. Intervals are stored in minutes: LoadSettings picks the units
 * that show them whole, and SaveSettings converts back and rolls the next log time forward.
 * Toggling the checkbox enables the interval controls and raises LoggingEnabledChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
	public class LoggingTimeZone : UserControl
	{
		private IContainer components;

		private UltraTimeZoneEditor tzTimeZone;
		private Label lblTimeZone;
		private TableLayoutPanel tlpLogging;
		private Label label4;
		private NumericUpDown nudLogInterval;
		private Label label6;
		private DateTimePicker dtpNextLog;
		private CheckBox chkEnableLogging;
		private ComboBox cboLogIntervalUnits;
		private HelpProvider helpProvider1;

		[Category("Property Changed")]
		public event EventHandler LoggingEnabledChanged;

		public LoggingTimeZone()
		{
			InitializeComponent();

			cboLogIntervalUnits.SelectedIndex = 0;
			// Defaults the next log to the top of the coming hour, e.g. 14:37 becomes 15:00.
			dtpNextLog.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0).AddHours(1);
		}

		public int TimeZoneIndex => tzTimeZone.SelectedIndex;

		/// <summary>
		/// The result is in minutes either way: index 0 is Hours, so 4 hours gives 240.
		/// </summary>
		public int Interval => cboLogIntervalUnits.SelectedIndex != 0 ? (int)nudLogInterval.Value : (int)(nudLogInterval.Value * 60);

		public DateTime NextLog => dtpNextLog.Value;

		public bool LoggingEnabled => chkEnableLogging.Checked;

		public string CheckBoxCaption { get { return chkEnableLogging.Text; } set { chkEnableLogging.Text = value; } }

		public string TimeZoneLabelCaption { get { return lblTimeZone.Text; } set { lblTimeZone.Text = value; } }

		public void LoadSettings<T>(T settings) where T : ILoggable, IDefinesTimeZone
		{
			chkEnableLogging.Checked = settings.LoggingEnabled;

			if (settings.LoggingEnabled)
			{
				// An interval that divides by 60 is shown in hours, e.g. 120 as 2 Hours, while 90
				// stays 90 Minutes; either value must fit the picker's 1 to 999 range.
				if (settings.LoggingInterval % 60 == 0)
				{
					cboLogIntervalUnits.SelectedIndex = 0;
					nudLogInterval.Value = settings.LoggingInterval / 60;
				}
				else
				{
					cboLogIntervalUnits.SelectedIndex = 1;
					nudLogInterval.Value = settings.LoggingInterval;
				}

				if (settings.NextLog > DateTime.MinValue)
				{
					dtpNextLog.Value = settings.NextLog;
				}
			}

			// Selects the zone whose standard name matches, ignoring case; with no match the
			// editor keeps its current selection.
			foreach (ValueListItem item in tzTimeZone.Items)
			{
				if (((Infragistics.Win.TimeZoneInfo)item.DataValue).StandardName.Equals(settings.TimeZoneName, StringComparison.CurrentCultureIgnoreCase))
				{
					tzTimeZone.SelectedItem = item;
					break;
				}
			}
		}

		public void SaveSettings<T>(T settings) where T : ILoggable, IDefinesTimeZone
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			settings.LoggingEnabled = chkEnableLogging.Checked;

			if (settings.LoggingEnabled)
			{
				settings.LoggingInterval = (int)nudLogInterval.Value;

				if (cboLogIntervalUnits.SelectedIndex == 0)
				{
					settings.LoggingInterval = settings.LoggingInterval * 60;
				}

				// Only the picker's hour and minute count: today at that time is stepped by the
				// interval until it is at least 10 minutes ahead, e.g. 09:00 every 240 minutes at
				// 14:05 gives 13:00, then 17:00.
				DateTime nextLog = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, dtpNextLog.Value.Hour, dtpNextLog.Value.Minute, 0);
				while (nextLog < DateTime.Now.AddMinutes(10))
				{
					nextLog = nextLog.AddMinutes(settings.LoggingInterval);
				}

				settings.NextLog = nextLog;
			}

			Infragistics.Win.TimeZoneInfo tz = tzTimeZone.Value as Infragistics.Win.TimeZoneInfo ?? Infragistics.Win.TimeZoneInfo.CurrentTimeZone;

			// Stored negated in minutes, so UTC-05:00 becomes 300.
			settings.UtcOffset = -(int)tz.UtcOffset.TotalMinutes;
			settings.TimeZoneName = tz.StandardName;
		}

		private void chkEnableLogging_CheckedChanged(object sender, EventArgs e)
		{
			tlpLogging.Enabled = chkEnableLogging.Checked;

			OnLoggingEnabledChanged();
		}

		protected void OnLoggingEnabledChanged()
		{
			this.LoggingEnabledChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tzTimeZone = new Infragistics.Win.UltraWinEditors.UltraTimeZoneEditor();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.tlpLogging = new System.Windows.Forms.TableLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.nudLogInterval = new System.Windows.Forms.NumericUpDown();
			this.cboLogIntervalUnits = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.dtpNextLog = new System.Windows.Forms.DateTimePicker();
			this.chkEnableLogging = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.tzTimeZone)).BeginInit();
			this.tlpLogging.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// tzTimeZone
			// 
			this.helpProvider1.SetHelpString(this.tzTimeZone, "The time zone in which this site is located.");
			this.tzTimeZone.Location = new System.Drawing.Point(0, 120);
			this.tzTimeZone.Name = "tzTimeZone";
			this.helpProvider1.SetShowHelp(this.tzTimeZone, true);
			this.tzTimeZone.Size = new System.Drawing.Size(368, 21);
			this.tzTimeZone.TabIndex = 9;
			this.tzTimeZone.Text = "(GMT-05:00) Eastern Time (US & Canada)";
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.AutoSize = true;
			this.lblTimeZone.Location = new System.Drawing.Point(0, 104);
			this.lblTimeZone.Name = "lblTimeZone";
			this.lblTimeZone.Size = new System.Drawing.Size(177, 13);
			this.lblTimeZone.TabIndex = 10;
			this.lblTimeZone.Text = "Time zone where this site is located:";
			// 
			// tlpLogging
			// 
			this.tlpLogging.ColumnCount = 3;
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.Controls.Add(this.label4, 0, 0);
			this.tlpLogging.Controls.Add(this.nudLogInterval, 1, 0);
			this.tlpLogging.Controls.Add(this.cboLogIntervalUnits, 2, 0);
			this.tlpLogging.Controls.Add(this.label6, 0, 1);
			this.tlpLogging.Controls.Add(this.dtpNextLog, 1, 1);
			this.tlpLogging.Enabled = false;
			this.tlpLogging.Location = new System.Drawing.Point(-3, 24);
			this.tlpLogging.Name = "tlpLogging";
			this.tlpLogging.RowCount = 2;
			this.tlpLogging.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLogging.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLogging.Size = new System.Drawing.Size(312, 64);
			this.tlpLogging.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 6);
			this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Log every";
			// 
			// nudLogInterval
			// 
			this.helpProvider1.SetHelpString(this.nudLogInterval, "The rate at which AutoPilot will take a log.");
			this.nudLogInterval.Location = new System.Drawing.Point(67, 3);
			this.nudLogInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudLogInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudLogInterval.Name = "nudLogInterval";
			this.helpProvider1.SetShowHelp(this.nudLogInterval, true);
			this.nudLogInterval.Size = new System.Drawing.Size(59, 20);
			this.nudLogInterval.TabIndex = 1;
			this.nudLogInterval.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			// 
			// cboLogIntervalUnits
			// 
			this.cboLogIntervalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLogIntervalUnits.FormattingEnabled = true;
			this.helpProvider1.SetHelpString(this.cboLogIntervalUnits, "The units for the rate at which AutoPilot will log.");
			this.cboLogIntervalUnits.Items.AddRange(new object[] {
            "Hours",
            "Minutes"});
			this.cboLogIntervalUnits.Location = new System.Drawing.Point(132, 3);
			this.cboLogIntervalUnits.Name = "cboLogIntervalUnits";
			this.helpProvider1.SetShowHelp(this.cboLogIntervalUnits, true);
			this.cboLogIntervalUnits.Size = new System.Drawing.Size(121, 21);
			this.cboLogIntervalUnits.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 33);
			this.label6.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "Next log at";
			// 
			// dtpNextLog
			// 
			this.tlpLogging.SetColumnSpan(this.dtpNextLog, 2);
			this.dtpNextLog.CustomFormat = "HH:mm";
			this.dtpNextLog.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.helpProvider1.SetHelpString(this.dtpNextLog, "The time of day when AutoPilot will next log this site. AutoPilot will use this va" +
        "lue to establish a logging pattern for consistency.");
			this.dtpNextLog.Location = new System.Drawing.Point(67, 30);
			this.dtpNextLog.Name = "dtpNextLog";
			this.helpProvider1.SetShowHelp(this.dtpNextLog, true);
			this.dtpNextLog.ShowUpDown = true;
			this.dtpNextLog.Size = new System.Drawing.Size(59, 20);
			this.dtpNextLog.TabIndex = 4;
			// 
			// chkEnableLogging
			// 
			this.chkEnableLogging.AutoSize = true;
			this.helpProvider1.SetHelpString(this.chkEnableLogging, "When checked, AutoPilot will automatically log this site.");
			this.chkEnableLogging.Location = new System.Drawing.Point(0, 0);
			this.chkEnableLogging.Name = "chkEnableLogging";
			this.helpProvider1.SetShowHelp(this.chkEnableLogging, true);
			this.chkEnableLogging.Size = new System.Drawing.Size(149, 17);
			this.chkEnableLogging.TabIndex = 7;
			this.chkEnableLogging.Text = "Enable logging on this site";
			this.chkEnableLogging.UseVisualStyleBackColor = true;
			this.chkEnableLogging.CheckedChanged += new System.EventHandler(this.chkEnableLogging_CheckedChanged);
			// 
			// LoggingTimeZone
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tzTimeZone);
			this.Controls.Add(this.lblTimeZone);
			this.Controls.Add(this.tlpLogging);
			this.Controls.Add(this.chkEnableLogging);
			this.Name = "LoggingTimeZone";
			this.Size = new System.Drawing.Size(370, 144);
			((System.ComponentModel.ISupportInitialize)(this.tzTimeZone)).EndInit();
			this.tlpLogging.ResumeLayout(false);
			this.tlpLogging.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
