namespace ValreVex.AutoPilot.Wizards {
    partial class ReportWizard {
        private System.ComponentModel.IContainer components = null;
        private ValreVex.Core.UI.Wizard.Wizard wizReport;
        private ValreVex.Core.UI.Wizard.WizardPage wpgPageSettings;
        private ValreVex.Core.UI.Wizard.WizardPage wpgSelectDatabase;
        private ValreVex.Core.UI.Wizard.WizardPage wpgDateFilter;
        private ValreVex.Core.UI.Wizard.WizardPage wpgSites;
        private ValreVex.Core.UI.Wizard.WizardPage wpgChannels;
        private ValreVex.Core.UI.Wizard.WizardPage wpgHistory;
        private ValreVex.Core.UI.Wizard.WizardPage wpgEvents;
        private ValreVex.Core.UI.Wizard.WizardPage wpgHeaders;
        private ValreVex.Core.UI.Wizard.WizardPage wpgFonts;
        private ValreVex.Core.UI.Wizard.WizardPage wpgSchedule;
        // Page settings
        private System.Windows.Forms.RadioButton optPortrait;
        private System.Windows.Forms.RadioButton optLandscape;
        private System.Windows.Forms.RadioButton optSortAscending;
        private System.Windows.Forms.RadioButton optSortDescending;
        private System.Windows.Forms.NumericUpDown nudMaxColumnsPerPage;
        private System.Windows.Forms.CheckBox chkSiteNameInHeader;
        private System.Windows.Forms.CheckBox chkPageBreakEachDay;
        private System.Windows.Forms.CheckBox chkTimeIn24HourFormat;
        private System.Windows.Forms.NumericUpDown nudMarginLeft;
        private System.Windows.Forms.NumericUpDown nudMarginRight;
        private System.Windows.Forms.NumericUpDown nudMarginTop;
        private System.Windows.Forms.NumericUpDown nudMarginBottom;
        // Database
        private System.Windows.Forms.RadioButton rbCurrentDatabase;
        private System.Windows.Forms.RadioButton rbArchiveDatabase;
        private System.Windows.Forms.TextBox txtArchiveDatabasePath;
        private System.Windows.Forms.Button button3;
        // Date filter
        private System.Windows.Forms.RadioButton optAllDates;
        private System.Windows.Forms.RadioButton optFixedDates;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.RadioButton optRecentData;
        private System.Windows.Forms.NumericUpDown numRecentDataValue;
        private System.Windows.Forms.ComboBox cboRecentDataUnits;
        private System.Windows.Forms.RadioButton optPriorPeriod;
        private System.Windows.Forms.NumericUpDown numPriorPeriodValue;
        private System.Windows.Forms.ComboBox cboPriorPeriodUnits;
        private System.Windows.Forms.RadioButton optToDate;
        private System.Windows.Forms.ComboBox cboToDateUnits;
        // Sites and channels
        private System.Windows.Forms.ListView lvwSites;
        private System.Windows.Forms.ComboBox cboChannelSite;
        private System.Windows.Forms.ListView lvwAvailableChannels;
        private System.Windows.Forms.Button btnAddChannel;
        private System.Windows.Forms.Button btnRemoveChannel;
        private System.Windows.Forms.ListView lvwSelectedMeterChannels;
        private System.Windows.Forms.ListView lvwSelectedStatusChannels;
        private System.Windows.Forms.ListView lvwVirtualChannels;
        // History
        private System.Windows.Forms.CheckBox chkShowStatusChanges;
        private System.Windows.Forms.CheckBox chkShowLoggedStatus;
        private System.Windows.Forms.RadioButton optShowAllTelemetry;
        private System.Windows.Forms.RadioButton optSummarizeTelemetry;
        private System.Windows.Forms.NumericUpDown nudTelemetrySummaryValue;
        private System.Windows.Forms.CheckBox chkColorAlarms;
        private System.Windows.Forms.CheckBox chkColorEvents;
        private System.Windows.Forms.CheckBox chkColorStatus;
        private System.Windows.Forms.CheckBox chkColorTelemetry;
        // Events
        private System.Windows.Forms.FlowLayoutPanel pnlEventTypes;
        private System.Windows.Forms.FlowLayoutPanel pnlAlarmTypes;
        private System.Windows.Forms.FlowLayoutPanel pnlAlarmSeverities;
        private System.Windows.Forms.CheckBox chkAllEventTypes;
        private System.Windows.Forms.CheckBox chkAllAlarmTypes;
        private System.Windows.Forms.CheckBox chkAllAlarmSeverities;
        private System.Windows.Forms.CheckBox chkShowSubordinateAlarms;
        // Title and headers
        private System.Windows.Forms.TextBox txtReportTitle;
        private System.Windows.Forms.CheckBox chkPageNumber;
        private System.Windows.Forms.ComboBox cboPageNumberLocation;
        private System.Windows.Forms.ComboBox cboPageNumberAlign;
        private System.Windows.Forms.CheckBox chkDateRange;
        private System.Windows.Forms.ComboBox cboDateRangeLocation;
        private System.Windows.Forms.ComboBox cboDateRangeAlign;
        private System.Windows.Forms.CheckBox chkTodaysDate;
        private System.Windows.Forms.ComboBox cboTodaysDateLocation;
        private System.Windows.Forms.ComboBox cboTodaysDateAlign;
        private System.Windows.Forms.TextBox txtReportHeaderText;
        private System.Windows.Forms.TextBox txtReportFooterText;
        private System.Windows.Forms.TextBox txtPageHeaderText;
        private System.Windows.Forms.TextBox txtPageFooterText;
        // Fonts
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlReportTitleFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlHeaderFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlFooterFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlColumnHeaderFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlSectionHeaderFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlContinuedSectionHeaderFont;
        private ValreVex.AutoPilot.Controls.FontSettingsEditor ctrlRowFont;
        // Schedule
        private ValreVex.AutoPilot.Controls.ReportScheduler reportScheduler1;
        private System.Windows.Forms.CheckBox chkPreviewReport;

        /// <summary>Puts a control on a page at a place and width (the pages are laid out by hand).</summary>
        private static T Place<T>(System.Windows.Forms.Control parent, T control, int x, int y, int width, string text) where T : System.Windows.Forms.Control {
            control.Location = new System.Drawing.Point(x, y);
            if (width > 0) control.Width = width;
            if (text != null) control.Text = text;
            if (control is System.Windows.Forms.Label || control is System.Windows.Forms.CheckBox || control is System.Windows.Forms.RadioButton) control.AutoSize = width <= 0;
            parent.Controls.Add(control);
            return control;
        }

        private static ValreVex.Core.UI.Wizard.WizardPage NewPage(string title, string description) {
            var page = new ValreVex.Core.UI.Wizard.WizardPage();
            page.Dock = System.Windows.Forms.DockStyle.Fill;
            var header = new ValreVex.Core.UI.Wizard.Header();
            header.Dock = System.Windows.Forms.DockStyle.Top;
            header.Title = title;
            header.Description = description;
            page.Controls.Add(header);
            return page;
        }

        private static System.Windows.Forms.ListView NewListView(bool checkBoxes, params string[] columns) {
            var list = new System.Windows.Forms.ListView();
            list.View = System.Windows.Forms.View.Details;
            list.FullRowSelect = true;
            list.CheckBoxes = checkBoxes;
            list.HideSelection = false;
            foreach (string column in columns) list.Columns.Add(column, 150);
            return list;
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.wizReport = new ValreVex.Core.UI.Wizard.Wizard();
            this.SuspendLayout();
            //
            // wpgPageSettings
            //
            this.wpgPageSettings = NewPage("Page Settings", "How the report is laid out on the page.");
            this.optPortrait = Place(wpgPageSettings, new System.Windows.Forms.RadioButton(), 20, 80, 0, "Portrait");
            this.optLandscape = Place(wpgPageSettings, new System.Windows.Forms.RadioButton(), 120, 80, 0, "Landscape");
            var pnlSort = Place(wpgPageSettings, new System.Windows.Forms.Panel(), 20, 105, 300, null);
            pnlSort.Height = 24;
            this.optSortAscending = Place(pnlSort, new System.Windows.Forms.RadioButton(), 0, 0, 0, "Oldest first");
            this.optSortDescending = Place(pnlSort, new System.Windows.Forms.RadioButton(), 100, 0, 0, "Newest first");
            Place(wpgPageSettings, new System.Windows.Forms.Label(), 20, 137, 0, "Columns per page:");
            this.nudMaxColumnsPerPage = Place(wpgPageSettings, new System.Windows.Forms.NumericUpDown(), 160, 135, 60, null);
            this.nudMaxColumnsPerPage.Minimum = 1;
            this.nudMaxColumnsPerPage.Maximum = 100;
            this.chkSiteNameInHeader = Place(wpgPageSettings, new System.Windows.Forms.CheckBox(), 20, 165, 0, "Site name in column headers");
            this.chkPageBreakEachDay = Place(wpgPageSettings, new System.Windows.Forms.CheckBox(), 20, 190, 0, "New page for each day");
            this.chkTimeIn24HourFormat = Place(wpgPageSettings, new System.Windows.Forms.CheckBox(), 20, 215, 0, "24-hour times");
            Place(wpgPageSettings, new System.Windows.Forms.Label(), 20, 247, 0, "Margins (inches) left, right, top, bottom:");
            this.nudMarginLeft = Place(wpgPageSettings, new System.Windows.Forms.NumericUpDown(), 20, 267, 60, null);
            this.nudMarginRight = Place(wpgPageSettings, new System.Windows.Forms.NumericUpDown(), 90, 267, 60, null);
            this.nudMarginTop = Place(wpgPageSettings, new System.Windows.Forms.NumericUpDown(), 160, 267, 60, null);
            this.nudMarginBottom = Place(wpgPageSettings, new System.Windows.Forms.NumericUpDown(), 230, 267, 60, null);
            foreach (var margin in new[] { nudMarginLeft, nudMarginRight, nudMarginTop, nudMarginBottom }) {
                margin.DecimalPlaces = 2;
                margin.Increment = 0.25M;
                margin.Maximum = 5;
            }
            //
            // wpgSelectDatabase
            //
            this.wpgSelectDatabase = NewPage("Database", "The logged data the report reads.");
            this.rbCurrentDatabase = Place(wpgSelectDatabase, new System.Windows.Forms.RadioButton(), 20, 80, 0, "The current log database");
            this.rbArchiveDatabase = Place(wpgSelectDatabase, new System.Windows.Forms.RadioButton(), 20, 105, 0, "An archive:");
            this.txtArchiveDatabasePath = Place(wpgSelectDatabase, new System.Windows.Forms.TextBox(), 40, 130, 330, null);
            this.button3 = Place(wpgSelectDatabase, new System.Windows.Forms.Button(), 380, 128, 75, "Browse...");
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.wpgSelectDatabase.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgSelectDatabase_ClosingFromNext);
            //
            // wpgDateFilter
            //
            this.wpgDateFilter = NewPage("Dates", "The period of logged data the report shows.");
            this.optAllDates = Place(wpgDateFilter, new System.Windows.Forms.RadioButton(), 20, 80, 0, "All data");
            this.optFixedDates = Place(wpgDateFilter, new System.Windows.Forms.RadioButton(), 20, 105, 0, "From");
            this.dtpStartDate = Place(wpgDateFilter, new System.Windows.Forms.DateTimePicker(), 120, 103, 150, null);
            Place(wpgDateFilter, new System.Windows.Forms.Label(), 280, 107, 0, "to");
            this.dtpEndDate = Place(wpgDateFilter, new System.Windows.Forms.DateTimePicker(), 305, 103, 150, null);
            this.optRecentData = Place(wpgDateFilter, new System.Windows.Forms.RadioButton(), 20, 135, 0, "The last");
            this.numRecentDataValue = Place(wpgDateFilter, new System.Windows.Forms.NumericUpDown(), 120, 133, 60, null);
            this.cboRecentDataUnits = Place(wpgDateFilter, new System.Windows.Forms.ComboBox(), 190, 133, 120, null);
            this.optPriorPeriod = Place(wpgDateFilter, new System.Windows.Forms.RadioButton(), 20, 165, 0, "The previous");
            this.numPriorPeriodValue = Place(wpgDateFilter, new System.Windows.Forms.NumericUpDown(), 120, 163, 60, null);
            this.cboPriorPeriodUnits = Place(wpgDateFilter, new System.Windows.Forms.ComboBox(), 190, 163, 120, null);
            this.optToDate = Place(wpgDateFilter, new System.Windows.Forms.RadioButton(), 20, 195, 0, "This");
            this.cboToDateUnits = Place(wpgDateFilter, new System.Windows.Forms.ComboBox(), 120, 193, 120, null);
            foreach (var units in new[] { cboRecentDataUnits, cboPriorPeriodUnits, cboToDateUnits }) units.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.numRecentDataValue.Maximum = this.numPriorPeriodValue.Maximum = 9999;
            this.numRecentDataValue.Minimum = this.numPriorPeriodValue.Minimum = 1;
            //
            // wpgSites
            //
            this.wpgSites = NewPage("Sites", "The sites whose logged data the report shows.");
            this.lvwSites = Place(wpgSites, NewListView(true, "", "Network", "Site"), 20, 75, 440, null);
            this.lvwSites.Height = 250;
            //
            // wpgChannels
            //
            this.wpgChannels = NewPage("Channels", "The channels of the chosen sites, and the virtual channels, the report shows.");
            this.cboChannelSite = Place(wpgChannels, new System.Windows.Forms.ComboBox(), 20, 75, 200, null);
            this.cboChannelSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChannelSite.SelectedIndexChanged += new System.EventHandler(this.cboChannelSite_SelectedIndexChanged);
            this.lvwAvailableChannels = Place(wpgChannels, NewListView(false, "Channel"), 20, 102, 200, null);
            this.lvwAvailableChannels.Height = 120;
            this.btnAddChannel = Place(wpgChannels, new System.Windows.Forms.Button(), 228, 120, 30, ">");
            this.btnAddChannel.Click += new System.EventHandler(this.btnAddChannel_Click);
            this.btnRemoveChannel = Place(wpgChannels, new System.Windows.Forms.Button(), 228, 150, 30, "<");
            this.btnRemoveChannel.Click += new System.EventHandler(this.btnRemoveChannel_Click);
            this.lvwSelectedMeterChannels = Place(wpgChannels, NewListView(false, "Meter channels"), 265, 75, 195, null);
            this.lvwSelectedMeterChannels.Height = 72;
            this.lvwSelectedStatusChannels = Place(wpgChannels, NewListView(false, "Status channels"), 265, 150, 195, null);
            this.lvwSelectedStatusChannels.Height = 72;
            this.lvwVirtualChannels = Place(wpgChannels, NewListView(true, "", "Virtual channel"), 20, 230, 440, null);
            this.lvwVirtualChannels.Height = 95;
            //
            // wpgHistory
            //
            this.wpgHistory = NewPage("History", "Which logged rows the report shows, and their colours.");
            this.chkShowStatusChanges = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 80, 0, "Status changes");
            this.chkShowLoggedStatus = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 105, 0, "Logged status values");
            this.optShowAllTelemetry = Place(wpgHistory, new System.Windows.Forms.RadioButton(), 20, 135, 0, "Every telemetry row");
            this.optSummarizeTelemetry = Place(wpgHistory, new System.Windows.Forms.RadioButton(), 20, 160, 0, "At most this many telemetry rows:");
            this.nudTelemetrySummaryValue = Place(wpgHistory, new System.Windows.Forms.NumericUpDown(), 260, 158, 70, null);
            this.nudTelemetrySummaryValue.Minimum = 1;
            this.nudTelemetrySummaryValue.Maximum = 100000;
            this.chkColorAlarms = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 195, 0, "Colour alarms");
            this.chkColorEvents = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 220, 0, "Colour events");
            this.chkColorStatus = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 245, 0, "Colour status");
            this.chkColorTelemetry = Place(wpgHistory, new System.Windows.Forms.CheckBox(), 20, 270, 0, "Colour telemetry");
            //
            // wpgEvents
            //
            this.wpgEvents = NewPage("Alarms and Events", "The alarms and events the report shows.");
            this.pnlEventTypes = Place(wpgEvents, new System.Windows.Forms.FlowLayoutPanel(), 20, 75, 140, null);
            this.pnlAlarmTypes = Place(wpgEvents, new System.Windows.Forms.FlowLayoutPanel(), 170, 75, 140, null);
            this.pnlAlarmSeverities = Place(wpgEvents, new System.Windows.Forms.FlowLayoutPanel(), 320, 75, 140, null);
            foreach (var panel in new[] { pnlEventTypes, pnlAlarmTypes, pnlAlarmSeverities }) {
                panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
                panel.WrapContents = false;
                panel.AutoScroll = true;
                panel.Height = 225;
            }
            this.chkAllEventTypes = Place(pnlEventTypes, new System.Windows.Forms.CheckBox(), 0, 0, 0, "All event types");
            this.chkAllAlarmTypes = Place(pnlAlarmTypes, new System.Windows.Forms.CheckBox(), 0, 0, 0, "All alarm types");
            this.chkAllAlarmSeverities = Place(pnlAlarmSeverities, new System.Windows.Forms.CheckBox(), 0, 0, 0, "All severities");
            this.chkAllEventTypes.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            this.chkAllAlarmTypes.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            this.chkAllAlarmSeverities.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            this.chkShowSubordinateAlarms = Place(wpgEvents, new System.Windows.Forms.CheckBox(), 20, 305, 0, "Show subordinate alarms");
            //
            // wpgHeaders
            //
            this.wpgHeaders = NewPage("Title and Headers", "The report's title and the text at the top and bottom of its pages.");
            Place(wpgHeaders, new System.Windows.Forms.Label(), 20, 78, 0, "Title:");
            this.txtReportTitle = Place(wpgHeaders, new System.Windows.Forms.TextBox(), 140, 75, 320, null);
            this.chkPageNumber = Place(wpgHeaders, new System.Windows.Forms.CheckBox(), 20, 105, 0, "Page number");
            this.cboPageNumberLocation = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 140, 103, 150, null);
            this.cboPageNumberAlign = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 300, 103, 160, null);
            this.chkDateRange = Place(wpgHeaders, new System.Windows.Forms.CheckBox(), 20, 133, 0, "Date range");
            this.cboDateRangeLocation = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 140, 131, 150, null);
            this.cboDateRangeAlign = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 300, 131, 160, null);
            this.chkTodaysDate = Place(wpgHeaders, new System.Windows.Forms.CheckBox(), 20, 161, 0, "Today's date");
            this.cboTodaysDateLocation = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 140, 159, 150, null);
            this.cboTodaysDateAlign = Place(wpgHeaders, new System.Windows.Forms.ComboBox(), 300, 159, 160, null);
            foreach (var combo in new[] { cboPageNumberLocation, cboPageNumberAlign, cboDateRangeLocation, cboDateRangeAlign, cboTodaysDateLocation, cboTodaysDateAlign }) combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Place(wpgHeaders, new System.Windows.Forms.Label(), 20, 193, 0, "Report header:");
            this.txtReportHeaderText = Place(wpgHeaders, new System.Windows.Forms.TextBox(), 140, 190, 320, null);
            Place(wpgHeaders, new System.Windows.Forms.Label(), 20, 221, 0, "Report footer:");
            this.txtReportFooterText = Place(wpgHeaders, new System.Windows.Forms.TextBox(), 140, 218, 320, null);
            Place(wpgHeaders, new System.Windows.Forms.Label(), 20, 249, 0, "Page header:");
            this.txtPageHeaderText = Place(wpgHeaders, new System.Windows.Forms.TextBox(), 140, 246, 320, null);
            Place(wpgHeaders, new System.Windows.Forms.Label(), 20, 277, 0, "Page footer:");
            this.txtPageFooterText = Place(wpgHeaders, new System.Windows.Forms.TextBox(), 140, 274, 320, null);
            //
            // wpgFonts
            //
            this.wpgFonts = NewPage("Fonts", "The fonts of the report's parts.");
            string[] fontNames = { "Title:", "Header:", "Footer:", "Column header:", "Section header:", "Continued section:", "Rows:" };
            this.ctrlReportTitleFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlHeaderFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlFooterFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlColumnHeaderFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlSectionHeaderFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlContinuedSectionHeaderFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            this.ctrlRowFont = new ValreVex.AutoPilot.Controls.FontSettingsEditor();
            var fontEditors = new System.Windows.Forms.Control[] { ctrlReportTitleFont, ctrlHeaderFont, ctrlFooterFont, ctrlColumnHeaderFont, ctrlSectionHeaderFont, ctrlContinuedSectionHeaderFont, ctrlRowFont };
            for (int i = 0; i < fontEditors.Length; i++) {
                Place(wpgFonts, new System.Windows.Forms.Label(), 20, 80 + i * 34, 0, fontNames[i]);
                Place(wpgFonts, fontEditors[i], 150, 75 + i * 34, 310, null);
            }
            //
            // wpgSchedule
            //
            this.wpgSchedule = NewPage("Schedule", "Print or e-mail the report on its own.");
            this.wpgSchedule.IsFinishPage = true;
            this.reportScheduler1 = Place(wpgSchedule, new ValreVex.AutoPilot.Controls.ReportScheduler(), 20, 75, 0, null);
            this.chkPreviewReport = Place(wpgSchedule, new System.Windows.Forms.CheckBox(), 20, 332, 0, "Preview the report when done");
            //
            // wizReport
            //
            this.wizReport.Dock = System.Windows.Forms.DockStyle.Fill;
            foreach (var page in new[] { wpgPageSettings, wpgSelectDatabase, wpgDateFilter, wpgSites, wpgChannels, wpgHistory, wpgEvents, wpgHeaders, wpgFonts, wpgSchedule }) {
                this.wizReport.Controls.Add(page);
                this.wizReport.Pages.Add(page);
            }
            this.wpgChannels.ShowFromNext += new System.EventHandler(this.wpgChannels_ShowFromNext);
            //
            // ReportWizard
            //
            this.ClientSize = new System.Drawing.Size(484, 420);
            this.Controls.Add(this.wizReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Wizard";
            this.ResumeLayout(false);
        }
    }
}
