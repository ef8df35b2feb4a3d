using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.Calendars;
using ValreVex.AutoPilot.Jet.Engine;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Edits when the Jet engine runs an AutoPilot flowchart. The schedule's Interval holds
    /// milliseconds for Interval, seconds after midnight for Time, and the calendar and its time
    /// (JetTime.GetCalendarIntervalValue) for Calendar. The schedule changes only on OK.
    /// </summary>
    public class FlowchartScheduleDialog : Form
    {
        private readonly FlowchartSchedule m_schedule;

        private RadioButton optOnDemand;
        private RadioButton optAtStartup;
        private RadioButton optInterval;
        private NumericUpDown numInterval;
        private ComboBox cboIntervalUnits;
        private RadioButton optTime;
        private DateTimePicker dtpTime;
        private RadioButton optCalendar;
        private ComboBox cboCalendar;
        private ComboBox cboCalendarTime;
        private Button btnOK;
        private Button btnCancel;

        public FlowchartScheduleDialog(FlowchartSchedule schedule)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException("schedule");
            }
            m_schedule = schedule;
            InitializeComponent();
            LoadSettings();
        }

        private void LoadSettings()
        {
            if (CalendarManager.Calendars != null)
            {
                foreach (string name in CalendarManager.Calendars.GetNames())
                {
                    cboCalendar.Items.Add(name);
                }
            }
            cboIntervalUnits.SelectedIndex = 0;
            cboCalendarTime.SelectedIndex = 0;
            if (cboCalendar.Items.Count > 0)
            {
                cboCalendar.SelectedIndex = 0;
            }

            int interval = m_schedule.Interval;
            switch (m_schedule.Schedule)
            {
                case ScheduleType.AtStartup:
                    optAtStartup.Checked = true;
                    break;
                case ScheduleType.Interval:
                    optInterval.Checked = true;
                    // The largest unit that divides the interval evenly: 7200000 shows as 2 hours.
                    if (interval > 0 && interval % 3600000 == 0)
                    {
                        cboIntervalUnits.SelectedIndex = 2;
                        numInterval.Value = interval / 3600000;
                    }
                    else if (interval > 0 && interval % 60000 == 0)
                    {
                        cboIntervalUnits.SelectedIndex = 1;
                        numInterval.Value = interval / 60000;
                    }
                    else
                    {
                        numInterval.Value = Math.Max(numInterval.Minimum, Math.Min(numInterval.Maximum, interval / 1000));
                    }
                    break;
                case ScheduleType.Time:
                    optTime.Checked = true;
                    dtpTime.Value = DateTime.Today.AddSeconds(interval);
                    break;
                case ScheduleType.Calendar:
                    optCalendar.Checked = true;
                    int calendarId;
                    FlowchartCalendarTime calendarTime;
                    JetTime.ParseCalendarIntervalValue(interval, out calendarId, out calendarTime);
                    ICalendar calendar = CalendarManager.Calendars == null ? null : CalendarManager.Calendars.GetCalendarById(calendarId);
                    if (calendar != null)
                    {
                        cboCalendar.SelectedItem = calendar.Name;
                    }
                    if ((int)calendarTime >= 0 && (int)calendarTime < cboCalendarTime.Items.Count)
                    {
                        cboCalendarTime.SelectedIndex = (int)calendarTime;
                    }
                    break;
                default:
                    optOnDemand.Checked = true;
                    break;
            }
            option_CheckedChanged(this, EventArgs.Empty);
        }

        private void SaveSettings()
        {
            if (optAtStartup.Checked)
            {
                m_schedule.Schedule = ScheduleType.AtStartup;
                m_schedule.Interval = 0;
            }
            else if (optInterval.Checked)
            {
                int[] unitMilliseconds = { 1000, 60000, 3600000 };
                m_schedule.Schedule = ScheduleType.Interval;
                m_schedule.Interval = (int)numInterval.Value * unitMilliseconds[cboIntervalUnits.SelectedIndex];
            }
            else if (optTime.Checked)
            {
                m_schedule.Schedule = ScheduleType.Time;
                m_schedule.Interval = (int)dtpTime.Value.TimeOfDay.TotalSeconds;
            }
            else if (optCalendar.Checked)
            {
                ICalendar calendar = CalendarManager.FindCalendar(cboCalendar.SelectedItem as string);
                m_schedule.Schedule = ScheduleType.Calendar;
                m_schedule.Interval = JetTime.GetCalendarIntervalValue(calendar == null ? 0 : calendar.Id, (FlowchartCalendarTime)cboCalendarTime.SelectedIndex);
            }
            else
            {
                m_schedule.Schedule = ScheduleType.OnDemand;
                m_schedule.Interval = 0;
            }
            m_schedule.Dirty = true;
        }

        private void option_CheckedChanged(object sender, EventArgs e)
        {
            numInterval.Enabled = cboIntervalUnits.Enabled = optInterval.Checked;
            dtpTime.Enabled = optTime.Checked;
            cboCalendar.Enabled = cboCalendarTime.Enabled = optCalendar.Checked;
            btnOK.Enabled = !optCalendar.Checked || cboCalendar.SelectedItem != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.optOnDemand = new RadioButton();
            this.optAtStartup = new RadioButton();
            this.optInterval = new RadioButton();
            this.numInterval = new NumericUpDown();
            this.cboIntervalUnits = new ComboBox();
            this.optTime = new RadioButton();
            this.dtpTime = new DateTimePicker();
            this.optCalendar = new RadioButton();
            this.cboCalendar = new ComboBox();
            this.cboCalendarTime = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // optOnDemand
            // 
            this.optOnDemand.Checked = true;
            this.optOnDemand.Location = new Point(12, 12);
            this.optOnDemand.Name = "optOnDemand";
            this.optOnDemand.Size = new Size(200, 24);
            this.optOnDemand.TabIndex = 0;
            this.optOnDemand.Text = "Run on demand";
            this.optOnDemand.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // optAtStartup
            // 
            this.optAtStartup.Location = new Point(12, 38);
            this.optAtStartup.Name = "optAtStartup";
            this.optAtStartup.Size = new Size(200, 24);
            this.optAtStartup.TabIndex = 1;
            this.optAtStartup.Text = "Run at startup";
            this.optAtStartup.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // optInterval
            // 
            this.optInterval.Location = new Point(12, 64);
            this.optInterval.Name = "optInterval";
            this.optInterval.Size = new Size(100, 24);
            this.optInterval.TabIndex = 2;
            this.optInterval.Text = "Run every";
            this.optInterval.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // numInterval
            // 
            this.numInterval.Location = new Point(116, 66);
            this.numInterval.Maximum = new decimal(new int[] { 596, 0, 0, 0 });
            this.numInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new Size(60, 20);
            this.numInterval.TabIndex = 3;
            this.numInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cboIntervalUnits
            // 
            this.cboIntervalUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboIntervalUnits.Items.AddRange(new object[] { "Second(s)", "Minute(s)", "Hour(s)" });
            this.cboIntervalUnits.Location = new Point(182, 65);
            this.cboIntervalUnits.Name = "cboIntervalUnits";
            this.cboIntervalUnits.Size = new Size(90, 21);
            this.cboIntervalUnits.TabIndex = 4;
            // 
            // optTime
            // 
            this.optTime.Location = new Point(12, 92);
            this.optTime.Name = "optTime";
            this.optTime.Size = new Size(100, 24);
            this.optTime.TabIndex = 5;
            this.optTime.Text = "Run daily at";
            this.optTime.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // dtpTime
            // 
            this.dtpTime.Format = DateTimePickerFormat.Time;
            this.dtpTime.Location = new Point(116, 94);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new Size(104, 20);
            this.dtpTime.TabIndex = 6;
            // 
            // optCalendar
            // 
            this.optCalendar.Location = new Point(12, 120);
            this.optCalendar.Name = "optCalendar";
            this.optCalendar.Size = new Size(100, 24);
            this.optCalendar.TabIndex = 7;
            this.optCalendar.Text = "Run at calendar";
            this.optCalendar.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // cboCalendar
            // 
            this.cboCalendar.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCalendar.Location = new Point(116, 121);
            this.cboCalendar.Name = "cboCalendar";
            this.cboCalendar.Size = new Size(156, 21);
            this.cboCalendar.TabIndex = 8;
            this.cboCalendar.SelectedIndexChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // cboCalendarTime
            // 
            this.cboCalendarTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCalendarTime.Items.AddRange(new object[] { "Pre-sunrise", "Sunrise", "Sunset", "Post-sunset", "User 1", "User 2" });
            this.cboCalendarTime.Location = new Point(116, 148);
            this.cboCalendarTime.Name = "cboCalendarTime";
            this.cboCalendarTime.Size = new Size(156, 21);
            this.cboCalendarTime.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(116, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "&Cancel";
            // 
            // FlowchartScheduleDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 219);
            this.Controls.AddRange(new Control[] { this.optOnDemand, this.optAtStartup, this.optInterval, this.numInterval, this.cboIntervalUnits, this.optTime, this.dtpTime, this.optCalendar, this.cboCalendar, this.cboCalendarTime, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlowchartScheduleDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Flowchart Schedule";
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
