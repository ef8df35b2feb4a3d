/*
 * A Windows Forms wizard for editing one report definition and saving it to a file. The
 * constructor pairs each group of radio buttons or check boxes with the enum values they stand
 * for, fills the site and virtual-channel lists from the live model, and then calls LoadReport
 * with either the report read from the file or a fresh one. LoadReport copies the report's
 * properties into the controls. SaveReport builds a new report from the controls alone.
 * OnFormClosing calls SaveReport and writes the result when the dialog closes with OK. The channel
 * pages depend on that order: sites checked in lvwSites become the channel-site drop-down, whose
 * selection lists that unit's meter and status channels for adding to the two selected-channel
 * lists.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Reports;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.VirtualChannels;


namespace ValreVex.AutoPilot.Wizards {
    internal partial class ReportWizard : Form {

        /// <summary>
        /// The target path; it is empty or null for a new report until OnFormClosing fills it from
        /// the save dialog.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Parallel arrays: the button at index i stands for the value at index i of the matching
        /// values array, and GetOptionValue and SetOptionButton rely on that pairing.
        /// </summary>
        private RadioButton[] m_orientationButtons;
        private ReportOrientation[] m_orientationValues;
        private RadioButton[] m_sortButtons;
        private ReportSortOrder[] m_sortValues;
        private RadioButton[] m_databaseButtons;
        private ReportDatabaseSelect[] m_databaseValues;
        private RadioButton[] m_dateButtons;
        private ReportDateFilter[] m_dateValues;
        /// <summary>
        /// Each check array is built from Enum.GetNames and its int array from Enum.GetValues on
        /// the same enum, and both list the members in the same order, so check i always stands for
        /// value i.
        /// </summary>
        private CheckBox[] m_eventChecks;
        private int[] m_eventTypes;
        private CheckBox[] m_alarmChecks;
        private int[] m_alarmTypes;
        private CheckBox[] m_alarmSeverityChecks;
        private int[] m_alarmSeverities;

        /// <summary>
        /// Creates or edits the report of this file; Finish saves it there.
        /// </summary>
        public ReportWizard(string fileName) {
            // The file name is stored before the controls are built so that the final save uses
            // it; all of the arrays below must exist before LoadReport runs at the end.
            m_fileName = fileName;
            InitializeComponent();

            m_orientationButtons = new[] { optPortrait, optLandscape };
            m_orientationValues = new[] { ReportOrientation.Portrait, ReportOrientation.Landscape };
            m_sortButtons = new[] { optSortAscending, optSortDescending };
            m_sortValues = new[] { ReportSortOrder.Ascending, ReportSortOrder.Descending };
            m_databaseButtons = new[] { rbCurrentDatabase, rbArchiveDatabase };
            m_databaseValues = new[] { ReportDatabaseSelect.Live, ReportDatabaseSelect.Archive };
            m_dateButtons = new[] { optAllDates, optFixedDates, optRecentData, optPriorPeriod, optToDate };
            m_dateValues = new[] { ReportDateFilter.All, ReportDateFilter.FixedDates, ReportDateFilter.RecentData, ReportDateFilter.PriorPeriod, ReportDateFilter.ToDate };
            // Cast<int> unboxes each boxed enum member to its int value, which only succeeds for
            // int-based enums.
            m_eventTypes = Enum.GetValues(typeof(EventCategory)).Cast<int>().ToArray();
            m_eventChecks = AddTypeChecks(pnlEventTypes, typeof(EventCategory));
            m_alarmTypes = Enum.GetValues(typeof(AlarmType)).Cast<int>().ToArray();
            m_alarmChecks = AddTypeChecks(pnlAlarmTypes, typeof(AlarmType));
            m_alarmSeverities = Enum.GetValues(typeof(AlarmSeverity)).Cast<int>().ToArray();
            m_alarmSeverityChecks = AddTypeChecks(pnlAlarmSeverities, typeof(AlarmSeverity));

            // Both recent-data and prior-period unit lists start at Day; the to-date list gets the
            // same default plus an extra false argument.
            TimeUnitItem.InitializeDropDown(cboRecentDataUnits, ReportTimeUnits.Day);
            TimeUnitItem.InitializeDropDown(cboPriorPeriodUnits, ReportTimeUnits.Day);
            TimeUnitItem.InitializeDropDown(cboToDateUnits, ReportTimeUnits.Day, false);
            // The three location drop-downs and the three alignment drop-downs start on the
            // default enum value (whatever has the value zero).
            foreach (ComboBox location in new[] { cboPageNumberLocation, cboDateRangeLocation, cboTodaysDateLocation }) {
                HeaderLocationItem.InitializeDropDown(location, default(ReportHeaderItemLocation));
            }
            foreach (ComboBox alignment in new[] { cboPageNumberAlign, cboDateRangeAlign, cboTodaysDateAlign }) {
                HeaderAlignmentItem.InitializeDropDown(alignment, default(ReportHeaderItemAlignment));
            }

            // Each collection is enumerated while its reader lock is held, so every unit of every
            // site of every network becomes one row in lvwSites.
            using (SiteManager.Networks.CreateReaderLock()) {
                foreach (INetwork network in SiteManager.Networks) {
                    using (network.Sites.CreateReaderLock()) {
                        foreach (IRemoteControlSite site in network.Sites) {
                            using (site.Units.CreateReaderLock()) {
                                foreach (IUnit unit in site.Units) {
                                    lvwSites.Items.Add(new SiteListViewItem(unit));
                                }
                            }
                        }
                    }
                }
            }
            // Every component of the virtual-channel engine becomes one row in lvwVirtualChannels;
            // LoadReport later checks the rows that the report names.
            foreach (IVirtualChannel channel in VirtualChannelEngine.Instance.GetComponents()) {
                lvwVirtualChannels.Items.Add(new VirtualChannelListViewItem(channel));
            }

            // File.Exists returns false for a null, empty or missing path, so a new report starts
            // from the factory defaults.
            LoadReport(File.Exists(fileName) ? ReportFactory.CreateReport(fileName) : ReportFactory.CreateReport());
            // When fileName is null, Path.GetFileNameWithoutExtension returns null and the title
            // ends after the dash.
            Text = "Report Wizard - " + Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// The file the report is saved to on Finish.
        /// </summary>
        public string SaveFileName {
            get { return m_fileName; }
        }

        /// <summary>
        /// Whether the user asked to preview the report once it is saved.
        /// </summary>
        public bool PreviewReport {
            get { return chkPreviewReport.Checked; }
        }

        /// <summary>
        /// Adds one auto-sized check box per enum name to the panel in enum order and returns them
        /// in that order, so the array index lines up with the Enum.GetValues array.
        /// </summary>
        private static CheckBox[] AddTypeChecks(FlowLayoutPanel panel, Type type) {
            var checks = new List<CheckBox>();
            foreach (string name in Enum.GetNames(type)) {
                var check = new CheckBox { Text = name, AutoSize = true };
                panel.Controls.Add(check);
                checks.Add(check);
            }
            return checks.ToArray();
        }

        /// <summary>
        /// Returns the value paired with the first checked button; if no button is checked, the
        /// first value is the fallback, e.g. ReportDateFilter.All for the date page.
        /// </summary>
        private static T GetOptionValue<T>(RadioButton[] buttons, T[] values) {
            for (int i = 0; i < buttons.Length; i++) {
                if (buttons[i].Checked) {
                    return values[i];
                }
            }
            return values[0];
        }

        /// <summary>
        /// Visits every button and checks only the one whose paired value equals the given value,
        /// so the others are cleared; if no value matches, all are unchecked and GetOptionValue
        /// will later fall back to values[0].
        /// </summary>
        private static void SetOptionButton<T>(RadioButton[] buttons, T[] values, T value) {
            for (int i = 0; i < buttons.Length; i++) {
                buttons[i].Checked = Equals(values[i], value);
            }
        }

        /// <summary>
        /// Margins are kept in hundredths of an inch, so the spinners are scaled by 100 and
        /// truncated: 0.75 becomes 75 and 0.755 also becomes 75.
        /// </summary>
        private void SaveMargins(IReport report) {
            report.Margins = new System.Drawing.Printing.Margins(
                (int)(this.nudMarginLeft.Value * 100), (int)(this.nudMarginRight.Value * 100),
                (int)(this.nudMarginTop.Value * 100), (int)(this.nudMarginBottom.Value * 100));
        }

        /// <summary>
        /// A shared handler for the "all" check boxes: the clicked box drives its sibling check
        /// boxes.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e) {
            ToggleCheckboxChildren((CheckBox)sender);
        }

        /// <summary>
        /// The site drop-down is rebuilt each time the channel page is reached by Next, so it
        /// always reflects the sites checked at that moment.
        /// </summary>
        private void wpgChannels_ShowFromNext(object sender, EventArgs e) {
            PopulateSiteListDropDown(cboChannelSite);
        }

        private void cboChannelSite_SelectedIndexChanged(object sender, EventArgs e) {
            // The list is cleared first, so picking another site replaces the channels rather than
            // appending to them; with no unit selected, it stays empty.
            lvwAvailableChannels.Items.Clear();
            IUnit unit = cboChannelSite.SelectedItem as IUnit;
            if (unit == null) {
                return;
            }
            foreach (IMeterChannel channel in unit.MeterChannels) {
                lvwAvailableChannels.Items.Add(new ChannelListViewItem<IMeterChannel>(channel));
            }
            foreach (IStatusChannel channel in unit.StatusChannels) {
                lvwAvailableChannels.Items.Add(new ChannelListViewItem<IStatusChannel>(channel));
            }
        }

        /// <summary>
        /// The available list holds only meter and status items, so anything that is not a meter
        /// item is treated as a status item; each copy wraps the same channel object, and adding a
        /// channel twice gives two rows.
        /// </summary>
        private void btnAddChannel_Click(object sender, EventArgs e) {
            foreach (ListViewItem item in lvwAvailableChannels.SelectedItems) {
                if (item is ChannelListViewItem<IMeterChannel>) {
                    lvwSelectedMeterChannels.Items.Add(new ChannelListViewItem<IMeterChannel>(((ChannelListViewItem<IMeterChannel>)item).Channel));
                }
                else {
                    lvwSelectedStatusChannels.Items.Add(new ChannelListViewItem<IStatusChannel>(((ChannelListViewItem<IStatusChannel>)item).Channel));
                }
            }
        }

        /// <summary>
        /// Removes the selected rows from both the meter and the status lists, whichever list they
        /// sit in.
        /// </summary>
        private void btnRemoveChannel_Click(object sender, EventArgs e) {
            foreach (ListView list in new[] { lvwSelectedMeterChannels, lvwSelectedStatusChannels }) {
                foreach (ListViewItem item in list.SelectedItems) {
                    list.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// The base handler runs first so that any subscriber can cancel the close; the report is
        /// saved only for an OK close that is still not cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
            if (this.DialogResult == DialogResult.OK && !e.Cancel) {
                // A new report (New Report passes no file) is saved where the user names it.
                if (string.IsNullOrEmpty(m_fileName)) {
                    using (var dialog = new SaveFileDialog { Filter = APFileTypes.ReportFileFilter, InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.Reports] }) {
                        if (dialog.ShowDialog(this) != DialogResult.OK) {
                            // Cancelling the save dialog also cancels the close, so the wizard
                            // stays open with its edits intact.
                            e.Cancel = true;
                            return;
                        }
                        // Storing the chosen path here means SaveFileName reports it after the
                        // dialog closes.
                        m_fileName = dialog.FileName;
                    }
                }
                this.SaveReport().Save(m_fileName);
            }
        }

        /// <summary>
        /// The inverse of SaveMargins: 75 hundredths becomes 0.75 in the spinner; a value outside a
        /// spinner's range makes the Value setter throw.
        /// </summary>
        private void LoadMargins(IReport report) {
            this.nudMarginLeft.Value = (decimal)report.Margins.Left / 100;
            this.nudMarginRight.Value = (decimal)report.Margins.Right / 100;
            this.nudMarginTop.Value = (decimal)report.Margins.Top / 100;
            this.nudMarginBottom.Value = (decimal)report.Margins.Bottom / 100;
        }


        /// <summary>
        /// Starts from a fresh factory report rather than the loaded one, so any property not set
        /// below keeps the factory default in the saved file.
        /// </summary>
        private IReport SaveReport() {
            IReport report = ReportFactory.CreateReport();

            //
            // Page Settings
            //
            report.Orientation = GetOptionValue<ReportOrientation>(
                this.m_orientationButtons, this.m_orientationValues
            );
            report.SortOrder = GetOptionValue<ReportSortOrder>(this.m_sortButtons, this.m_sortValues);
            report.PageBreakForNewDay = this.chkPageBreakEachDay.Checked;
            report.MaxColumnsPerPage = (int)this.nudMaxColumnsPerPage.Value;
            report.PrintSiteNameInColumnHeader = this.chkSiteNameInHeader.Checked;
            
            // The 24-hour choice is stored only as a format string: "HH:mm" when checked, empty
            // otherwise; LoadReport reads any non-empty format as checked.
            if( this.chkTimeIn24HourFormat.Checked ) {
                report.TimestampFormat = "HH:mm";
            }
            else {
                report.TimestampFormat = "";
            }



            this.SaveMargins(report);
            report.DatabaseSelect = GetOptionValue<ReportDatabaseSelect>(this.m_databaseButtons, this.m_databaseValues);
            report.DatabaseArchivePath = this.txtArchiveDatabasePath.Text;

            //
            // Date Filter
            //
            report.DateFilterMode = GetOptionValue<ReportDateFilter>(
                this.m_dateButtons, this.m_dateValues
            );
            // Only the fields of the chosen date mode are written; All writes nothing more, and
            // the other fields keep their defaults. The unit casts expect the drop-downs to have a
            // selection.
            switch( report.DateFilterMode ) {
                case ReportDateFilter.FixedDates:
                    report.StartDate = this.dtpStartDate.Value;
                    report.EndDate = this.dtpEndDate.Value;
                    break;

                case ReportDateFilter.RecentData:
                    report.DateFilterValue = (int)this.numRecentDataValue.Value;
                    TimeUnitItem recentItem = (TimeUnitItem)this.cboRecentDataUnits.SelectedItem;
                    report.DateFilterUnits = recentItem.Units;
                    break;

                case ReportDateFilter.PriorPeriod:
                    report.DateFilterValue = (int)this.numPriorPeriodValue.Value;
                    TimeUnitItem priorItem = (TimeUnitItem)this.cboPriorPeriodUnits.SelectedItem;
                    report.DateFilterUnits = priorItem.Units;
                    break;

                case ReportDateFilter.ToDate:
                    TimeUnitItem toDateItem = (TimeUnitItem)this.cboToDateUnits.SelectedItem;
                    report.DateFilterUnits = toDateItem.Units;
                    break;
            }

            //
            // Include Sites
            //
            foreach( SiteListViewItem siteItem in this.lvwSites.Items ) {
                if( siteItem.Checked ) {
                    report.Sites.Add( new ReportSite(
                        siteItem.Unit.MySite.NetworkName, siteItem.Unit.UnitId
                    ) );
                }
            }

            //
            // Include Channels
            //
            int channelOrder = 0;
            foreach( ChannelListViewItem<IMeterChannel> channelItem in this.lvwSelectedMeterChannels.Items ) {
                report.TelemetryChannels.Add( new OrderedReportChannel(
                    channelItem.Channel, channelOrder++
                ) );
            }
            foreach( ChannelListViewItem<IStatusChannel> channelItem in this.lvwSelectedStatusChannels.Items ) {
                report.StatusChannels.Add( new ReportChannel(
                    channelItem.Channel
                ) );
            }
            // Checked virtual channels are split by value type; a channel that is neither
            // Telemetry nor Status is not saved.
            foreach( VirtualChannelListViewItem vcItem in this.lvwVirtualChannels.Items ) {
                if( vcItem.Checked ) {
                    switch( vcItem.Channel.ValueType ) {
                        case VirtualChannelValueType.Telemetry:
                            report.VirtualTelemetryChannels.Add(
                                new ReportChannel( vcItem.Channel )
                            );
                            break;
                        case VirtualChannelValueType.Status:
                            report.VirtualStatusChannels.Add(
                                new ReportChannel( vcItem.Channel )
                            );
                            break;
                    }
                }
            }


            //
            // Include History
            // 
            report.ShowStatusChanges = this.chkShowStatusChanges.Checked;
            report.ShowStatusLogs = this.chkShowLoggedStatus.Checked;
            report.SummarizeTelemetryRows = this.optSummarizeTelemetry.Checked;
            // The row limit is always stored in Samples, and its value is saved even when
            // summarizing is off.
            report.MaxTelemetryRowsUnits = ReportTimeUnits.Samples;
            report.MaxTelemetryRowsValue = (int)this.nudTelemetrySummaryValue.Value;

            //
            // Include Events
            //
            report.AllEventTypes = this.chkAllEventTypes.Checked;
            report.AllAlarmTypes = this.chkAllAlarmTypes.Checked;
            report.AllAlarmSeverities = this.chkAllAlarmSeverities.Checked;
            report.ShowSubordinateAlarms = this.chkShowSubordinateAlarms.Checked;

            // The per-type lists are filled only when "all" is unchecked; otherwise they keep
            // whatever the factory report holds.
            if( !report.AllEventTypes ) {
                GetCheckBoxes(
                    this.m_eventChecks, this.m_eventTypes, report.EventTypes
                );
            }
            if( !report.AllAlarmTypes ) {
                GetCheckBoxes(
                    this.m_alarmChecks, this.m_alarmTypes, report.AlarmTypes
                );
            }
            if( !report.AllAlarmSeverities ) {
                GetCheckBoxes(
                    this.m_alarmSeverityChecks, this.m_alarmSeverities, report.AlarmSeverities
                );
            }

            //
            // Alarm and Event Display
            //
            report.ColorAlarms = this.chkColorAlarms.Checked;
            report.ColorEvents = this.chkColorEvents.Checked;
            report.ColorStatus = this.chkColorStatus.Checked;
            report.ColorTelemetry = this.chkColorTelemetry.Checked;

            //
            // Title and Headers
            //
            report.Title = this.txtReportTitle.Text;

            // The header items are the report's own objects, which are updated in place rather
            // than replaced.
            GetHeaderItem(
                report.ShowPageNumber,
                this.chkPageNumber, this.cboPageNumberLocation, this.cboPageNumberAlign
            );
            GetHeaderItem(
                report.ShowDateRange,
                this.chkDateRange, this.cboDateRangeLocation, this.cboDateRangeAlign
            );
            GetHeaderItem(
                report.ShowTodaysDate,
                this.chkTodaysDate, this.cboTodaysDateLocation, this.cboTodaysDateAlign
            );
            report.ReportHeaderText = this.txtReportHeaderText.Text;
            report.ReportFooterText = this.txtReportFooterText.Text;
            report.PageHeaderText = this.txtPageHeaderText.Text;
            report.PageFooterText = this.txtPageFooterText.Text;

            report.TitleFont = this.ctrlReportTitleFont.TargetFont;
            report.HeaderFont = this.ctrlHeaderFont.TargetFont;
            report.FooterFont = this.ctrlFooterFont.TargetFont;
            report.ColumnHeaderFont = this.ctrlColumnHeaderFont.TargetFont;
            report.SectionHeaderFont = this.ctrlSectionHeaderFont.TargetFont;
            report.ContinuedSectionHeaderFont = this.ctrlContinuedSectionHeaderFont.TargetFont;
            report.RowFont = this.ctrlRowFont.TargetFont;

            // The scheduler control writes its auto-print choices into the report's settings
            // object.
            this.reportScheduler1.WriteSettings( report.AutoPrintSettings );

            return report;
        }


        /// <summary>
        /// Sets the dialog's controls to reflect the values stored on the <paramref name="report"/>.
        /// </summary>
        /// <param name="report">A report with valid individual properties</param>
        private void LoadReport(IReport report) {
            //
            // Page Settings
            //

            SetOptionButton<ReportOrientation>(
                this.m_orientationButtons, this.m_orientationValues, report.Orientation
            );
            SetOptionButton<ReportSortOrder>(
                this.m_sortButtons, this.m_sortValues, report.SortOrder
            );
            this.nudMaxColumnsPerPage.Value = report.MaxColumnsPerPage;
             this.chkSiteNameInHeader.Checked = report.PrintSiteNameInColumnHeader;
            this.LoadMargins( report );
            
            this.chkPageBreakEachDay.Checked = report.PageBreakForNewDay;
            
            // An empty timestamp format means the 24-hour box stays clear; any other format checks
            // it.
            if( report.TimestampFormat == "" ) {
                this.chkTimeIn24HourFormat.Checked = false;
            }
            else {
                this.chkTimeIn24HourFormat.Checked = true;
            }

            SetOptionButton<ReportDatabaseSelect>(this.m_databaseButtons, this.m_databaseValues, report.DatabaseSelect);
            this.txtArchiveDatabasePath.Text = report.DatabaseArchivePath;
            // Places the caret after the last character of the path.
            this.txtArchiveDatabasePath.Select(this.txtArchiveDatabasePath.Text.Length, 0);
            //
            // Date Filter
            //

            SetOptionButton<ReportDateFilter>(
                this.m_dateButtons, this.m_dateValues, report.DateFilterMode
            );
            // Only the selected mode's fields are loaded; the other date controls keep their
            // initial values. Each unit drop-down is selected by handing it a new TimeUnitItem,
            // which the ComboBox matches against its entries by equality.
            switch( report.DateFilterMode ) {
                case ReportDateFilter.FixedDates:
                    this.dtpStartDate.Value = report.StartDate;
                    this.dtpEndDate.Value = report.EndDate;
                    break;

                case ReportDateFilter.RecentData:
                    this.numRecentDataValue.Value = report.DateFilterValue;
                    this.cboRecentDataUnits.SelectedItem = new TimeUnitItem( report.DateFilterUnits );
                    break;

                case ReportDateFilter.PriorPeriod:
                    this.numPriorPeriodValue.Value = report.DateFilterValue;
                    this.cboPriorPeriodUnits.SelectedItem = new TimeUnitItem( report.DateFilterUnits );
                    break;

                case ReportDateFilter.ToDate:
                    this.cboToDateUnits.SelectedItem = new TimeUnitItem( report.DateFilterUnits );
                    break;
            }

            //
            // Include Sites
            //
            foreach( ReportSite site in report.Sites ) {
                // A site is matched by network name and unit id, and only the first matching row
                // is checked; any exception while matching one site is swallowed, and that site is
                // skipped.
                try {
                    foreach( SiteListViewItem siteItem in this.lvwSites.Items ) {
                        if( siteItem.Unit.MySite.NetworkName == site.NetworkName 
                            && siteItem.Unit.UnitId == site.SiteId
                        ) {
                            siteItem.Checked = true;
                            break;
                        }
                    }
                }
                catch { }
            }


            //
            // Include Channels
            //
            List<OrderedReportChannel> channelList = new List<OrderedReportChannel>(
                report.TelemetryChannels
            );
            channelList.Sort();
            foreach( OrderedReportChannel reportChannel in channelList ) {
                // A channel is restored only if its network, unit and channel number all still
                // exist; anything missing is dropped without notice and is gone once the report is
                // saved again.
                if( SiteManager.Networks.Contains( reportChannel.NetworkName ) ) {
                    IUnit unit = SiteManager.Networks[ reportChannel.NetworkName ].GetUnit( reportChannel.SiteId );
                    if( unit != null ) {
                        if( unit.MeterChannels.Contains( reportChannel.ChannelNumber ) ) {
                            IMeterChannel channel = unit.MeterChannels[ reportChannel.ChannelNumber ];
                            this.lvwSelectedMeterChannels.Items.Add(
                                new ChannelListViewItem<IMeterChannel>( channel )
                            );
                        }
                    }
                }
            }
            foreach( ReportChannel reportChannel in report.StatusChannels ) {
                if( SiteManager.Networks.Contains( reportChannel.NetworkName ) ) {
                    IUnit unit = SiteManager.Networks[ reportChannel.NetworkName ].GetUnit( reportChannel.SiteId );
                    if( unit != null ) {
                        if( unit.StatusChannels.Contains( reportChannel.ChannelNumber ) ) {
                            IStatusChannel channel = unit.StatusChannels[ reportChannel.ChannelNumber ];
                            this.lvwSelectedStatusChannels.Items.Add(
                                new ChannelListViewItem<IStatusChannel>( channel )
                            );
                        }
                    }
                }
            }
            // Status and telemetry virtual channels are matched by name alone, case-insensitively
            // under the current culture; each name checks the first matching row, and names with
            // no row are ignored.
            List<string> channelNames = new List<string>();
            foreach( ReportChannel reportChannel in report.VirtualStatusChannels ) {
                channelNames.Add( reportChannel.ChannelName );
            }
            foreach( ReportChannel reportChannel in report.VirtualTelemetryChannels ) {
                channelNames.Add( reportChannel.ChannelName );
            }
            foreach( string channelName in channelNames ) {
                foreach( VirtualChannelListViewItem vcItem in this.lvwVirtualChannels.Items ) {
                    if( vcItem.Channel.Name.Equals( channelName, StringComparison.CurrentCultureIgnoreCase ) ) {
                        vcItem.Checked = true;
                        break;
                    }
                }
            }

            //
            // Include History
            // 
            this.chkShowLoggedStatus.Checked = report.ShowStatusLogs;
            this.chkShowStatusChanges.Checked = report.ShowStatusChanges;
            // Both radio buttons are set explicitly so that exactly one reflects the stored flag.
            this.optShowAllTelemetry.Checked = !report.SummarizeTelemetryRows;
            this.optSummarizeTelemetry.Checked = report.SummarizeTelemetryRows;
            // The row limit is loaded only when summarizing, so otherwise the spinner keeps its
            // initial value.
            if( report.SummarizeTelemetryRows ) {
                this.nudTelemetrySummaryValue.Value = report.MaxTelemetryRowsValue;
            }

            //
            // Include Events
            //
            this.chkAllEventTypes.Checked = report.AllEventTypes;
            this.chkAllAlarmTypes.Checked = report.AllAlarmTypes;
            this.chkAllAlarmSeverities.Checked = report.AllAlarmSeverities;
            this.chkShowSubordinateAlarms.Checked = report.ShowSubordinateAlarms;
            // Individual type boxes are set only when the matching "all" flag is off.
            if( !report.AllEventTypes ) {
                SetCheckBoxes( this.m_eventChecks, this.m_eventTypes, report.EventTypes );
            }
            if( !report.AllAlarmTypes ) {
                SetCheckBoxes( this.m_alarmChecks, this.m_alarmTypes, report.AlarmTypes );
            }
            if( !report.AllAlarmSeverities ) {
                SetCheckBoxes( this.m_alarmSeverityChecks, this.m_alarmSeverities, report.AlarmSeverities );
            }

            //
            // Alarm and Event Display
            //
            this.chkColorAlarms.Checked = report.ColorAlarms;
            this.chkColorEvents.Checked = report.ColorEvents;
            this.chkColorStatus.Checked = report.ColorStatus;
            this.chkColorTelemetry.Checked = report.ColorTelemetry;

            //
            // Title and Headers
            //

            this.txtReportTitle.Text = report.Title;

            // Each header item sets its enable box and selects its location and alignment entries
            // by equality with new wrapper items.
            SetHeaderItem(
                report.ShowPageNumber,
                this.chkPageNumber, this.cboPageNumberLocation, this.cboPageNumberAlign
            );
            SetHeaderItem(
                report.ShowDateRange,
                this.chkDateRange, this.cboDateRangeLocation, this.cboDateRangeAlign
            );
            SetHeaderItem(
                report.ShowTodaysDate,
                this.chkTodaysDate, this.cboTodaysDateLocation, this.cboTodaysDateAlign
            );
            this.txtReportHeaderText.Text = report.ReportHeaderText;
            this.txtReportFooterText.Text = report.ReportFooterText;
            this.txtPageHeaderText.Text = report.PageHeaderText;
            this.txtPageFooterText.Text = report.PageFooterText;

            // The fonts go straight from the report into the font picker controls.
            this.ctrlReportTitleFont.TargetFont = report.TitleFont;
            this.ctrlHeaderFont.TargetFont = report.HeaderFont;
            this.ctrlFooterFont.TargetFont = report.FooterFont;
            this.ctrlColumnHeaderFont.TargetFont = report.ColumnHeaderFont;
            this.ctrlSectionHeaderFont.TargetFont = report.SectionHeaderFont;
            this.ctrlContinuedSectionHeaderFont.TargetFont = report.ContinuedSectionHeaderFont;
            this.ctrlRowFont.TargetFont = report.RowFont;

            // The scheduler control reads the report's auto-print settings; SaveReport later gets
            // them back through WriteSettings.
            this.reportScheduler1.LoadReport( report.AutoPrintSettings );
        }


        /// <summary>
        /// Copies one header item's flag, location and alignment into its three controls.
        /// </summary>
        private static void SetHeaderItem(
            IReportHeaderItem headerItem,
            CheckBox enable, ComboBox location, ComboBox alignment
        )
        {
            enable.Checked = headerItem.Enabled;
            location.SelectedItem = new HeaderLocationItem( headerItem.Location );
            alignment.SelectedItem = new HeaderAlignmentItem( headerItem.Alignment );
        }


        /// <summary>
        /// Writes the three controls back into the given header item; the casts expect both
        /// drop-downs to have a selection.
        /// </summary>
        private static void GetHeaderItem(
            IReportHeaderItem headerItem,
            CheckBox enable, ComboBox location, ComboBox alignment
        )
        {
            headerItem.Enabled = enable.Checked;

            HeaderLocationItem locationItem = (HeaderLocationItem)location.SelectedItem;
            HeaderAlignmentItem alignmentItem = (HeaderAlignmentItem)alignment.SelectedItem;

            headerItem.Location = locationItem.Location;
            headerItem.Alignment = alignmentItem.Alignment;
        }


        /// <summary>
        /// Checks box i exactly when values[i] is in the list, so values that are not in the enum
        /// array are ignored.
        /// </summary>
        private static void SetCheckBoxes(CheckBox[] checkBoxes, int[] values, IList<int> checkedItems) {
            for( int i = 0; i < checkBoxes.Length; i++ ) {
                checkBoxes[i].Checked = checkedItems.Contains( values[i] );
            }
        }


        /// <summary>
        /// The list is cleared first, so it ends up with exactly the checked values: if boxes 0 and
        /// 2 are checked, it holds values[0] and values[2].
        /// </summary>
        private static void GetCheckBoxes(CheckBox[] checkBoxes, int[] values, IList<int> checkedItems) {
            checkedItems.Clear();
            for( int i = 0; i < checkBoxes.Length; i++ ) {
                if( checkBoxes[i].Checked ) {
                    checkedItems.Add( values[i] );
                }
            }
        }


        /// <summary>
        /// For the given checkbox toggle all checkbox based controls of its parent
        /// </summary>
        /// <param name="parent">CheckBox that has been clicked</param>
        private static void ToggleCheckboxChildren( CheckBox parent ) {
            foreach( Control ctrl in parent.Parent.Controls ) {
                if( ctrl is CheckBox && ctrl != parent ) {
                    ( (CheckBox)ctrl ).Checked = parent.Checked;
                    ( (CheckBox)ctrl ).Enabled = !parent.Checked;
                }
            }
        }


        /// <summary>
        /// Populates the drop down list with units from this.lvwSites.
        /// </summary>
        private void PopulateSiteListDropDown(ComboBox dropDown) {
            // Rebuilds the list from scratch with the IUnit of each checked site; choosing index 0
            // raises SelectedIndexChanged, which lists that unit's channels.
            dropDown.Items.Clear();
            foreach( SiteListViewItem item in this.lvwSites.Items ) {
                if( item.Checked ) {
                    dropDown.Items.Add( item.Unit );
                }
            }
            if( dropDown.Items.Count > 0 ) {
                dropDown.SelectedIndex = 0;
            }
        }

        private void tableLayoutPanel1_Paint( object sender, PaintEventArgs e )
        {
            
        }

        private void button3_Click( object sender, EventArgs e )
        {
            // Lets the user browse for an archive file of one of the three listed kinds; on OK, it
            // fills the path box and moves the caret to the end.
            using( OpenFileDialog op = new OpenFileDialog() ) {
                op.Filter = "Compressed Database (*.zip)|*.zip|SQLite Database (*.db)|*.db|Access Database (*.mdb)|*.mdb";
                if( op.ShowDialog() == DialogResult.OK ) {
                    this.txtArchiveDatabasePath.Text = op.FileName;
                    this.txtArchiveDatabasePath.Select( this.txtArchiveDatabasePath.Text.Length, 0 );
                }
            }
        }

        private void wpgSelectDatabase_ClosingFromNext( object sender, ValreVex.Core.UI.Wizard.PageClosingEventArgs e )
        {
            // Leaving the database page by Next is blocked while the archive option is chosen and
            // the path names no existing file; an empty path also fails File.Exists.
            if( this.rbArchiveDatabase.Checked && !File.Exists( this.txtArchiveDatabasePath.Text ) ) {
                MessageBox.Show( this, "The archive file does not exist.", "Archive Database", MessageBoxButtons.OK,MessageBoxIcon.Warning );
                e.Cancel = true;
                return;
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Releases the designer's component container, when there is one, before the base form
            // disposes.
            if( disposing && this.components != null ) {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

    }
}
