/*
 * Edits a macro's schedule in a modal form. The caller passes in the current schedule type,
 * interval and startup flag. OnLoad maps them onto radio buttons and detail controls, and OK maps
 * the controls back into the same three properties for the caller to read afterwards. Cancel
 * leaves the properties exactly as the constructor set them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
	public class MacroScheduleDialog : Form
	{
		private IContainer components;
		private RadioButton optRunAtStartup;
		private GroupBox groupBox1;
		private Label label2;
		private DateTimePicker dtpTime;
		private ComboBox cboCalendar;
		private Label label3;
		private RadioButton optOnDemand;
		private RadioButton optCalendar;
		private RadioButton optInterval;
		private ComboBox cboIntervalUnits;
		private NumericUpDown numInterval;
		private Label label1;
		private RadioButton optTime;
		private Button btnCancel;
		private Button btnOK;
		private TableLayoutPanel tlpMain;
		private TableLayoutPanel tableLayoutPanel4;
		private TableLayoutPanel tlpInterval;
		private TableLayoutPanel tlpCalendar;
		private TableLayoutPanel tlpTime;
		private TableLayoutPanel tableLayoutPanel1;

		public MacroScheduleType Schedule { get; private set; }
		public bool RunAtStartup { get; private set; }
		/// <summary>
		/// Its meaning depends on Schedule: seconds between runs for Interval, seconds after
		/// midnight for Time, an index into the calendar list for Calendar, and 0 for on demand
		/// once saved.
		/// </summary>
		public uint Interval { get; private set; }
		public MacroScheduleDialog(string title, MacroScheduleType schedule, uint interval, bool runAtStartup)
		{
			this.InitializeComponent();

			this.Text = title;
			this.Schedule = schedule;
			this.RunAtStartup = runAtStartup;
			this.Interval = interval;
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Defaults are set before LoadSettings so it can override them, while a schedule that
			// never touches a combo still leaves it with a valid selection.
			this.cboCalendar.SelectedIndex = 0;
			this.cboIntervalUnits.SelectedIndex = 0;

			LoadSettings();
		}
		private void LoadSettings()
		{
			// Run at startup takes precedence, so the stored schedule and interval are not shown
			// at all in that case.
			if (this.RunAtStartup)
			{
				this.optRunAtStartup.Checked = true;
			}
			else
			{
				switch (this.Schedule)
				{
					case MacroScheduleType.OnDemand:
						this.optOnDemand.Checked = true;
						break;
					case MacroScheduleType.Interval:
						this.optInterval.Checked = true;
						// Shows the interval in the largest unit that divides it evenly: 7200
						// becomes 2 hours, 120 becomes 2 minutes, and 90 stays 90 seconds.
						if ((this.Interval % 3600) == 0)
						{
							this.cboIntervalUnits.SelectedIndex = 2;
							this.numInterval.Value = this.Interval / 3600;
						}
						else if ((this.Interval % 60) == 0)
						{
							this.cboIntervalUnits.SelectedIndex = 1;
							this.numInterval.Value = this.Interval / 60;
						}
						else
						{
							this.cboIntervalUnits.SelectedIndex = 0;
							this.numInterval.Value = this.Interval;
						}
						break;
					case MacroScheduleType.Time:
						this.optTime.Checked = true;
						// For example, 3723 seconds shows as 01:02:03 on today's date.
						this.dtpTime.Value = DateTime.Today.AddSeconds(this.Interval);
						break;
					case MacroScheduleType.Calendar:
						this.optCalendar.Checked = true;
						int index = (int)this.Interval;
						// An index outside the list clears the selection instead of throwing.
						this.cboCalendar.SelectedIndex = ((index >= 0) && (index < this.cboCalendar.Items.Count)) ? index : -1;
						break;
				}
			}
		}
		private void SaveSettings()
		{
			if (this.optInterval.Checked)
			{
				this.Schedule = MacroScheduleType.Interval;
				// These indices follow the combo's item order of seconds, minutes and hours,
				// matching the multipliers 1, 60 and 3600.
				switch (this.cboIntervalUnits.SelectedIndex)
				{
					case 0:
						this.Interval = (uint)this.numInterval.Value;
						break;
					case 1:
						this.Interval = (uint)this.numInterval.Value * 60;
						break;
					case 2:
						this.Interval = (uint)this.numInterval.Value * 3600;
						break;
				}
			}
			else if (this.optTime.Checked)
			{
				this.Schedule = MacroScheduleType.Time;
				this.Interval = (uint)(this.dtpTime.Value.Hour * 60 * 60 + this.dtpTime.Value.Minute * 60 + this.dtpTime.Value.Second);
			}
			else if (this.optCalendar.Checked)
			{
				this.Schedule = MacroScheduleType.Calendar;
				this.Interval = (uint)this.cboCalendar.SelectedIndex;
			}
			else
			{
				// Both the startup and on-demand options fall through to here, so a startup macro
				// is saved as OnDemand with Interval 0 and RunAtStartup true.
				this.Schedule = MacroScheduleType.OnDemand;
				this.Interval = 0;
			}
			this.RunAtStartup = optRunAtStartup.Checked;
		}
		private void option_CheckedChanged(object sender, EventArgs e)
		{
			// Every radio button shares this handler, so only the panel of the checked option is
			// enabled, and startup or on demand disables all three panels.
			this.tlpInterval.Enabled = this.optInterval.Checked;
			this.tlpTime.Enabled = this.optTime.Checked;
			this.tlpCalendar.Enabled = this.optCalendar.Checked;
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.SaveSettings();
			// Setting DialogResult closes the modal form and reports OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.optRunAtStartup = new RadioButton();
			this.groupBox1 = new GroupBox();
			this.tlpMain = new TableLayoutPanel();
			this.tlpInterval = new TableLayoutPanel();
			this.cboIntervalUnits = new ComboBox();
			this.label1 = new Label();
			this.numInterval = new NumericUpDown();
			this.tlpCalendar = new TableLayoutPanel();
			this.cboCalendar = new ComboBox();
			this.label3 = new Label();
			this.tlpTime = new TableLayoutPanel();
			this.dtpTime = new DateTimePicker();
			this.label2 = new Label();
			this.optOnDemand = new RadioButton();
			this.optCalendar = new RadioButton();
			this.optInterval = new RadioButton();
			this.optTime = new RadioButton();
			this.btnCancel = new Button();
			this.btnOK = new Button();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.groupBox1.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.tlpInterval.SuspendLayout();
			((ISupportInitialize)(this.numInterval)).BeginInit();
			this.tlpCalendar.SuspendLayout();
			this.tlpTime.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// optRunAtStartup
			// 
			this.optRunAtStartup.Checked = true;
			this.optRunAtStartup.Location = new Point(9, 39);
			this.optRunAtStartup.Name = "optRunAtStartup";
			this.optRunAtStartup.Size = new Size(104, 24);
			this.optRunAtStartup.TabIndex = 1;
			this.optRunAtStartup.TabStop = true;
			this.optRunAtStartup.Text = "Run at startup";
			this.optRunAtStartup.CheckedChanged += new EventHandler(this.option_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.AutoSize = true;
			this.groupBox1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.groupBox1.Controls.Add(this.tlpMain);
			this.groupBox1.Location = new Point(9, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(280, 291);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.Controls.Add(this.tlpInterval, 0, 3);
			this.tlpMain.Controls.Add(this.tlpCalendar, 0, 7);
			this.tlpMain.Controls.Add(this.optRunAtStartup, 0, 1);
			this.tlpMain.Controls.Add(this.tlpTime, 0, 5);
			this.tlpMain.Controls.Add(this.optOnDemand, 0, 0);
			this.tlpMain.Controls.Add(this.optCalendar, 0, 6);
			this.tlpMain.Controls.Add(this.optInterval, 0, 2);
			this.tlpMain.Controls.Add(this.optTime, 0, 4);
			this.tlpMain.Dock = DockStyle.Fill;
			this.tlpMain.Location = new Point(3, 16);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.Padding = new Padding(6);
			this.tlpMain.RowCount = 9;
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.Size = new Size(274, 272);
			this.tlpMain.TabIndex = 0;
			// 
			// tlpInterval
			// 
			this.tlpInterval.AutoSize = true;
			this.tlpInterval.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpInterval.ColumnCount = 3;
			this.tlpInterval.ColumnStyles.Add(new ColumnStyle());
			this.tlpInterval.ColumnStyles.Add(new ColumnStyle());
			this.tlpInterval.ColumnStyles.Add(new ColumnStyle());
			this.tlpInterval.Controls.Add(this.cboIntervalUnits, 2, 0);
			this.tlpInterval.Controls.Add(this.label1, 0, 0);
			this.tlpInterval.Controls.Add(this.numInterval, 1, 0);
			this.tlpInterval.Enabled = false;
			this.tlpInterval.Location = new Point(22, 99);
			this.tlpInterval.Margin = new Padding(16, 3, 3, 9);
			this.tlpInterval.Name = "tlpInterval";
			this.tlpInterval.RowCount = 1;
			this.tlpInterval.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpInterval.Size = new Size(243, 27);
			this.tlpInterval.TabIndex = 3;
			// 
			// cboIntervalUnits
			// 
			this.cboIntervalUnits.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboIntervalUnits.Items.AddRange(new object[] {
				"Second(s)",
				"Minute(s)",
				"Hour(s)"});
			this.cboIntervalUnits.Location = new Point(119, 3);
			this.cboIntervalUnits.Name = "cboIntervalUnits";
			this.cboIntervalUnits.Size = new Size(121, 21);
			this.cboIntervalUnits.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new Point(3, 5);
			this.label1.Margin = new Padding(3, 5, 3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Run every";
			// 
			// numInterval
			// 
			this.numInterval.Location = new Point(65, 3);
			this.numInterval.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
			this.numInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numInterval.Name = "numInterval";
			this.numInterval.Size = new Size(48, 20);
			this.numInterval.TabIndex = 1;
			this.numInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// tlpCalendar
			// 
			this.tlpCalendar.AutoSize = true;
			this.tlpCalendar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpCalendar.ColumnCount = 2;
			this.tlpCalendar.ColumnStyles.Add(new ColumnStyle());
			this.tlpCalendar.ColumnStyles.Add(new ColumnStyle());
			this.tlpCalendar.Controls.Add(this.cboCalendar, 1, 0);
			this.tlpCalendar.Controls.Add(this.label3, 0, 0);
			this.tlpCalendar.Enabled = false;
			this.tlpCalendar.Location = new Point(22, 236);
			this.tlpCalendar.Margin = new Padding(16, 3, 3, 3);
			this.tlpCalendar.Name = "tlpCalendar";
			this.tlpCalendar.RowCount = 1;
			this.tlpCalendar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpCalendar.Size = new Size(156, 27);
			this.tlpCalendar.TabIndex = 7;
			// 
			// cboCalendar
			// 
			this.cboCalendar.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboCalendar.Items.AddRange(new object[] {
				"Pre-sunrise",
				"Sunrise",
				"Sunset",
				"Post-sunset",
				"User 1",
				"User 2"});
			this.cboCalendar.Location = new Point(49, 3);
			this.cboCalendar.Name = "cboCalendar";
			this.cboCalendar.Size = new Size(104, 21);
			this.cboCalendar.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new Point(3, 5);
			this.label3.Margin = new Padding(3, 5, 3, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(40, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Run at";
			// 
			// tlpTime
			// 
			this.tlpTime.AutoSize = true;
			this.tlpTime.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpTime.ColumnCount = 2;
			this.tlpTime.ColumnStyles.Add(new ColumnStyle());
			this.tlpTime.ColumnStyles.Add(new ColumnStyle());
			this.tlpTime.Controls.Add(this.dtpTime, 1, 0);
			this.tlpTime.Controls.Add(this.label2, 0, 0);
			this.tlpTime.Enabled = false;
			this.tlpTime.Location = new Point(22, 168);
			this.tlpTime.Margin = new Padding(16, 3, 3, 9);
			this.tlpTime.Name = "tlpTime";
			this.tlpTime.RowCount = 1;
			this.tlpTime.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpTime.Size = new Size(156, 26);
			this.tlpTime.TabIndex = 5;
			// 
			// dtpTime
			// 
			this.dtpTime.Format = DateTimePickerFormat.Time;
			this.dtpTime.Location = new Point(49, 3);
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.ShowUpDown = true;
			this.dtpTime.Size = new Size(104, 20);
			this.dtpTime.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new Point(3, 5);
			this.label2.Margin = new Padding(3, 5, 3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(40, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Run at";
			// 
			// optOnDemand
			// 
			this.optOnDemand.Checked = true;
			this.optOnDemand.Location = new Point(9, 9);
			this.optOnDemand.Name = "optOnDemand";
			this.optOnDemand.Size = new Size(104, 24);
			this.optOnDemand.TabIndex = 0;
			this.optOnDemand.TabStop = true;
			this.optOnDemand.Text = "Run on demand";
			this.optOnDemand.CheckedChanged += new EventHandler(this.option_CheckedChanged);
			// 
			// optCalendar
			// 
			this.optCalendar.Location = new Point(9, 206);
			this.optCalendar.Name = "optCalendar";
			this.optCalendar.Size = new Size(168, 24);
			this.optCalendar.TabIndex = 6;
			this.optCalendar.Text = "Schedule for a calendar time";
			this.optCalendar.CheckedChanged += new EventHandler(this.option_CheckedChanged);
			// 
			// optInterval
			// 
			this.optInterval.Location = new Point(9, 69);
			this.optInterval.Name = "optInterval";
			this.optInterval.Size = new Size(116, 24);
			this.optInterval.TabIndex = 2;
			this.optInterval.Text = "Run at an interval";
			this.optInterval.CheckedChanged += new EventHandler(this.option_CheckedChanged);
			// 
			// optTime
			// 
			this.optTime.Location = new Point(9, 138);
			this.optTime.Name = "optTime";
			this.optTime.Size = new Size(168, 24);
			this.optTime.TabIndex = 4;
			this.optTime.Text = "Schedule for a specific time";
			this.optTime.CheckedChanged += new EventHandler(this.option_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(143, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(80, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnOK.Location = new Point(57, 3);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(80, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.Controls.Add(this.btnOK, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.btnCancel, 1, 0);
			this.tableLayoutPanel4.Dock = DockStyle.Top;
			this.tableLayoutPanel4.Location = new Point(9, 312);
			this.tableLayoutPanel4.Margin = new Padding(3, 15, 3, 3);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 1;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.Size = new Size(280, 29);
			this.tableLayoutPanel4.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(6, 0, 6, 6);
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(298, 350);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// MacroScheduleDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(348, 417);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MacroScheduleDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Macro Schedule";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tlpInterval.ResumeLayout(false);
			((ISupportInitialize)(this.numInterval)).EndInit();
			this.tlpCalendar.ResumeLayout(false);
			this.tlpTime.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
