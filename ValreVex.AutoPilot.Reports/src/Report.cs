/*
 * Turns a report definition into printable sections of rows read from the AutoPilot database, and
 * saves that definition as XML. GetSections opens the database chosen by DatabaseSelect. It splits
 * telemetry channels into sections of at most MaxColumnsPerPage columns and puts alarms, events
 * and status rows into the first section. It then adds virtual telemetry sections and sorts each
 * section's rows. Every query is built as SQL text from a date range from BuildDateWhere plus
 * OR-groups from the AppendWhere helpers. When a real-telemetry query reaches its row limit, its
 * last timestamp is kept in m_TruncatedDateTime and ends the date range of each later query in the
 * same GetSections call, unless the date filter is All.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Reports
{
    [Serializable]
    public sealed class Report: IReport
    {
        /// <summary>
        /// Fixed highlight colors exposed as static read-only properties: white text on red for
        /// critical, black text on orange for warnings.
        /// </summary>
        public static Color CriticalBackgroundColor
        {
            get { return Color.Red; }
        }

        public static Color CriticalForegroundColor
        {
            get { return Color.White; }
        }

        public static Color WarningBackgroundColor
        {
            get { return Color.Orange; }
        }

        public static Color WarningForegroundColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// Most channels named in one status query; longer channel lists are queried in batches of
        /// this size.
        /// </summary>
        public const int MaxQueryChannels = 50;

        /// <summary>
        /// XmlSerializer creates instances through this parameterless constructor before it applies
        /// saved elements, so these values stand for any element missing from a saved file.
        /// </summary>
        public Report()
        {
            this.FileName = "";
            this.Orientation = ReportOrientation.Portrait;
            this.SortOrder = ReportSortOrder.Ascending;
            this.DateFilterMode = ReportDateFilter.All;
            this.DateFilterUnits = ReportTimeUnits.Month;
            // Whole days only: on 15 March the range starts 15 February at midnight; AddMonths
            // clamps to the month's end, so 31 March gives the last day of February.
            this.StartDate = DateTime.Now.Date.AddMonths(-1);
            this.EndDate = DateTime.Now.Date;
            this.DateFilterValue = 1;
            this.Sites = new Collection<ReportSite>();
            this.TelemetryChannels = new Collection<OrderedReportChannel>();
            this.StatusChannels = new Collection<ReportChannel>();
            this.VirtualStatusChannels = new Collection<ReportChannel>();
            this.VirtualTelemetryChannels = new Collection<ReportChannel>();
            // Status changes are shown by default, while ShowStatusLogs, ShowSubordinateAlarms and
            // SummarizeTelemetryRows keep their default of false.
            this.ShowStatusChanges = true;
            this.EventTypes = new Collection<int>();
            this.AlarmTypes = new Collection<int>();
            this.AlarmSeverities = new Collection<int>();
            // While an All flag is true, the matching list of ids is not consulted by the queries
            // at all.
            this.AllEventTypes = true;
            this.AllAlarmTypes = true;
            this.AllAlarmSeverities = true;
            this.Title = "";
            this.ShowTitle = new ReportHeaderItem(true, ReportHeaderItemLocation.ReportHeader, ReportHeaderItemAlignment.Left);
            this.ShowPageNumber = new ReportHeaderItem(true, ReportHeaderItemLocation.PageFooter, ReportHeaderItemAlignment.Right);
            this.ShowDateRange = new ReportHeaderItem(true, ReportHeaderItemLocation.ReportHeader, ReportHeaderItemAlignment.Right);
            this.ShowTodaysDate = new ReportHeaderItem(true, ReportHeaderItemLocation.PageFooter, ReportHeaderItemAlignment.Left);
            this.ReportHeaderText = "";
            this.ReportFooterText = "Signature: ________________________________________";
            this.PageHeaderText = "";
            this.PageFooterText = "";
            this.TimestampFormat = "";
            this.PageBreakForNewDay = true;
            this.ColorAlarms = true;
            this.ColorEvents = true;
            this.ColorStatus = true;
            this.ColorTelemetry = true;
            // One minute per summarized telemetry row, used only once SummarizeTelemetryRows is
            // turned on.
            this.MaxTelemetryRowsValue = 1;
            this.MaxTelemetryRowsUnits = ReportTimeUnits.Minute;
            this.AutoPrintSettings = new AutoPrintSettings();
            this.MaxColumnsPerPage = 9;
            this.PrintSiteNameInColumnHeader = true;
            // Printing margins are in hundredths of an inch, so each side starts at one inch.
            this.Margins = new Margins(100, 100, 100, 100);
            this.TitleFont = new FontSettings("Arial", 24F, FontStyle.Bold);
            this.RowFont = new FontSettings("Arial", 10F);
            this.HeaderFont = new FontSettings("Arial", 10F);
            this.FooterFont = new FontSettings("Arial", 10F);
            this.ColumnHeaderFont = new FontSettings("Arial", 10F);
            this.SectionHeaderFont = new FontSettings("Arial", 10F, FontStyle.Bold);
            this.ContinuedSectionHeaderFont = new FontSettings("Arial", 10F, FontStyle.Italic);
            this.DatabaseSelect = ReportDatabaseSelect.ActiveDatabase;
            this.DatabaseArchivePath = "";
        }

        /// <summary>
        /// False unless set, in which case GetAlarms drops the alarms that the subordinate-alarm
        /// settings file covers.
        /// </summary>
        public bool ShowSubordinateAlarms { get; set; }
        /// <summary>
        /// Not written to the XML; Save stores its path here only on the in-memory object.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }
        public ReportOrientation Orientation { get; set; }
        public ReportSortOrder SortOrder { get; set; }
        public ReportDateFilter DateFilterMode { get; set; }
        public ReportTimeUnits DateFilterUnits { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Count of DateFilterUnits used by the PriorPeriod and RecentPeriod modes; Range,
        /// UnitToDate and All ignore it.
        /// </summary>
        public int DateFilterValue { get; set; }
        public Collection<ReportSite> Sites { get; set; }
        public Collection<OrderedReportChannel> TelemetryChannels { get; set; }
        public Collection<ReportChannel> StatusChannels { get; set; }
        public Collection<ReportChannel> VirtualStatusChannels { get; set; }
        public Collection<ReportChannel> VirtualTelemetryChannels { get; set; }
        public bool ShowStatusChanges { get; set; }
        public bool ShowStatusLogs { get; set; }
        public Collection<int> EventTypes { get; set; }
        public Collection<int> AlarmTypes { get; set; }
        public Collection<int> AlarmSeverities { get; set; }
        public bool AllEventTypes { get; set; }
        public bool AllAlarmTypes { get; set; }
        public bool AllAlarmSeverities { get; set; }
        public string Title { get; set; }
        public ReportHeaderItem ShowTitle { get; set; }
        public ReportHeaderItem ShowPageNumber { get; set; }
        public ReportHeaderItem ShowDateRange { get; set; }
        public ReportHeaderItem ShowTodaysDate { get; set; }
        public string ReportHeaderText { get; set; }
        public string ReportFooterText { get; set; }
        public string PageHeaderText { get; set; }
        public string PageFooterText { get; set; }
        public string TimestampFormat { get; set; }
        public bool PageBreakForNewDay { get; set; }
        public bool ColorAlarms { get; set; }
        public bool ColorEvents { get; set; }
        public bool ColorStatus { get; set; }
        public bool ColorTelemetry { get; set; }
        /// <summary>
        /// When true, telemetry is grouped into one row per MaxTelemetryRowsValue of
        /// MaxTelemetryRowsUnits, or per that many samples when the units are Samples.
        /// </summary>
        public bool SummarizeTelemetryRows { get; set; }
        public int MaxTelemetryRowsValue { get; set; }
        public ReportTimeUnits MaxTelemetryRowsUnits { get; set; }
        public AutoPrintSettings AutoPrintSettings { get; set; }
        /// <summary>
        /// Number of telemetry channels placed in each section; GetSections divides the channel
        /// counts by it to size the section list.
        /// </summary>
        public int MaxColumnsPerPage { get; set; }
        public bool PrintSiteNameInColumnHeader { get; set; }
        public Margins Margins { get; set; }
        public FontSettings TitleFont { get; set; }
        public FontSettings RowFont { get; set; }
        public FontSettings HeaderFont { get; set; }
        public FontSettings FooterFont { get; set; }
        public FontSettings ColumnHeaderFont { get; set; }
        public FontSettings SectionHeaderFont { get; set; }
        public FontSettings ContinuedSectionHeaderFont { get; set; }
        public ReportDatabaseSelect DatabaseSelect { get; set; }
        public string DatabaseArchivePath { get; set; }
        /// <summary>
        /// These layout widths are left out of the XML, and the constructor gives them no value.
        /// </summary>
        [XmlIgnore]
        public float TimeColumnWidth { get; set; }
        [XmlIgnore]
        public float DurationColumnWidth { get; set; }
        [XmlIgnore]
        public float SiteNameColumnWidth { get; set; }
        [XmlIgnore]
        public float ColumnMargin { get; set; }
        
        private bool cleanUpTempFiles;

        /// <summary>
        /// Formats the supplied timestamp using the configured timestamp format string.
        /// </summary>
        public string FormatTimestamp(DateTime timestamp)
        {
            // "T" is the standard long time pattern, so an empty TimestampFormat prints only the
            // time of day in the current culture's form.
            const string defaultFormat = "T";
            string timestampFormat = this.TimestampFormat.Length > 0 ? this.TimestampFormat : defaultFormat;
            return timestamp.ToString(timestampFormat);
        }

        /// <summary>
        /// DateTime.MinValue means no cut-off; any later value replaces the end of the range that
        /// BuildDateWhere returns.
        /// </summary>
        private DateTime m_TruncatedDateTime;
        /// <summary>
        /// Saves the report definition as an XML file with the supplied path.
        /// </summary>
        public void Save(string path)
        {
            this.FileName = path;
            XmlSerializer serializer = new XmlSerializer(typeof(Report));
            // StreamWriter overwrites any existing file at the path and flushes it when the using
            // block ends.
            using (StreamWriter file = new StreamWriter(path))
                serializer.Serialize(file, this);
        }

        /// <summary>
        /// Row cap appended as LIMIT to each real-telemetry query; a result of this many rows is
        /// treated as cut off.
        /// </summary>
        int TelemetryTruncation = 100000;

        public IList<ISection> GetSections()
        {
            List<ISection> sections = new List<ISection>();
            this.m_TruncatedDateTime = DateTime.MinValue;
            // The data source and connection are disposed when this block ends; each query fills a
            // DataSet first, so all rows are in memory by then.
            using (var dataSource = new DisposableSqliteDatabase(DatabaseSelect, DatabaseArchivePath, ValreVex.AutoPilot.Properties.Settings.Default.SqlServerAddress, ValreVex.AutoPilot.Properties.Settings.Default.SqlServerDatabase))
            using (var connection = dataSource.Database.CreateConnection())
            {
                // With 20 channels at 9 per page this gives 3 sections holding 9, 9 and 2 columns.
                int pageCount = (int)Math.Ceiling((double)this.TelemetryChannels.Count / (double)this.MaxColumnsPerPage);
                // With no telemetry channels there is still one section, because alarms, events
                // and status rows always go into sections[0].
                if (pageCount == 0) pageCount = 1;

                for (int i = 0; i < pageCount; i++)
                    sections.Add(new Section());

                // Telemetry
                if (this.TelemetryChannels.Count > 0)
                {
                    List<OrderedReportChannel> orderedChannels = new List<OrderedReportChannel>();
                    foreach (OrderedReportChannel orderedChannel in this.TelemetryChannels)
                        orderedChannels.Add(orderedChannel);
                    // Sorting uses OrderedReportChannel's own comparison, so column order follows
                    // it rather than the order of the collection.
                    orderedChannels.Sort();

                    List<IReportChannel> channels = new List<IReportChannel>();
                    foreach (IReportChannel channel in orderedChannels)
                        channels.Add(channel);

                    // Starting at section 0, each section takes the next MaxColumnsPerPage sorted
                    // channels and one telemetry query for them.
                    LoadTelemetrySections(sections, 0, channels, connection, dataSource.Database, new TelemetryLoader(this.GetTelemetry));
                }
                
                // Alarms, Events
                if (this.Sites.Count > 0)
                {
                    // Alarms and events need at least one site: with no sites AppendWhere would
                    // add no UnitID filter, so they are skipped instead.
                    sections[0].AddRows(this.GetAlarms(connection, dataSource.Database));
                    sections[0].AddRows(this.GetEvents(connection, dataSource.Database));
                }

                // Status
                sections[0].AddRows(this.GetStatusChanges(connection, dataSource.Database));
                // Each status reader checks its own show flag and channel count and returns an
                // empty list otherwise, so these calls need no guard here.
                sections[0].AddRows(this.GetStatusLogs(connection, dataSource.Database));
                sections[0].AddRows(this.GetVirtualStatusChanges(connection, dataSource.Database));
                sections[0].AddRows(this.GetVirtualStatusLogs(connection, dataSource.Database));

                // Virtual Telemetry
                if (this.VirtualTelemetryChannels.Count > 0)
                {
                    // For example 12 virtual channels at 9 per page gives 2 pages.
                    int pageCount2 = (int)Math.Ceiling((double)this.VirtualTelemetryChannels.Count / (double)this.MaxColumnsPerPage);
                    int sectionStart = 0;
                    if (this.TelemetryChannels.Count > 0)
                    {
                        // Real telemetry already fills every existing section, so virtual
                        // telemetry starts on new sections appended after them; with 20 real and
                        // 12 virtual channels the list grows from 3 to 5.
                        sectionStart = sections.Count;
                        for (int i = 0; i < pageCount2; i++)
                            sections.Add(new Section());
                    }
                    else
                    {
                        // With no real telemetry, section 0 is still free of columns, so it holds
                        // the first virtual page and only pageCount2 - 1 sections are added.
                        for (int i = 1; i < pageCount2; i++)
                            sections.Add(new Section());
                    }

                    List<IReportChannel> channels2 = new List<IReportChannel>();
                    // Unlike real telemetry, virtual channels are not sorted and keep their
                    // collection order.
                    foreach (ReportChannel channel in this.VirtualTelemetryChannels)
                        channels2.Add(channel);
                    
                    // LoadTelemetrySections runs to the end of the list, which holds exactly
                    // pageCount2 sections from sectionStart onward.
                    LoadTelemetrySections(sections, sectionStart, channels2, connection, dataSource.Database, new TelemetryLoader(this.GetVirtualTelemetry));
                }

                // Rows reach a section in query order, so each section sorts its rows once all
                // queries have run.
                foreach (ISection section in sections)
                    section.SortRows();
            }

            return sections;
        }

        /// <summary>
        /// Signature shared by GetTelemetry and GetVirtualTelemetry, so the same paging code fills
        /// sections from either source.
        /// </summary>
        private delegate ICollection<IReportRow> TelemetryLoader(IList<IReportChannel> channels, IDatabaseConnectionManager connection, ConnectionDatabaseBase Database);

        /// <summary>
        /// Walks sections from firstSection to the end of the list and gives each the next block of
        /// channels, its rows and its column headers; the caller sizes the list so the blocks cover
        /// every channel.
        /// </summary>
        private void LoadTelemetrySections(IList<ISection> sections, int firstSection, List<IReportChannel> telemetryChannels, IDatabaseConnectionManager connection, ConnectionDatabaseBase Database, TelemetryLoader loader)
        {
            int firstChannel = 0;
            for (int i = firstSection; i < sections.Count; i++)
            {
                int rangeCount = this.MaxColumnsPerPage;
                // The last block is clipped to the channels left: 20 channels at 9 per page give
                // ranges of 9, 9 and 2.
                if (firstChannel + rangeCount > telemetryChannels.Count)
                    rangeCount = telemetryChannels.Count - firstChannel;

                List<IReportChannel> telemetryRange = new List<IReportChannel>();
                foreach (IReportChannel channel in telemetryChannels.GetRange(firstChannel, rangeCount))
                    telemetryRange.Add(channel);
                
                sections[i].AddRows(loader(telemetryRange, connection, Database));

                // Headers are rebuilt with one entry per channel, in the same order as the channel
                // list passed to the loader.
                sections[i].MeterChannelHeaders.Clear();
                for (int j = 0; j < telemetryRange.Count; j++)
                    sections[i].MeterChannelHeaders.Add(new MeterChannelHeader(telemetryRange[j]));

                firstChannel += rangeCount;
            }
        }

        /// <summary>
        /// Returns an empty string for the All mode, which AppendWhere then ignores, so the query
        /// has no date limit.
        /// </summary>
        public string BuildDateWhere()
        {
            // Placeholders only; each mode that adds a filter sets both ends.
            DateTime desiredMinDate = DateTime.Today;
            DateTime desiredMaxDate = DateTime.Today;
            string whereSql = "";
            switch (this.DateFilterMode)
            {
                // The end date is made exclusive at the next midnight, so StartDate 3rd and
                // EndDate 5th cover 3rd 00:00 up to 6th 00:00.
                case ReportDateFilter.Range:
                    desiredMinDate = this.StartDate.Date;
                    desiredMaxDate = this.EndDate.Date.AddDays(1);
                    break;

                // Whole periods before the current one: Month with value 1 on 15 March gives 1
                // February up to 1 March.
                case ReportDateFilter.PriorPeriod:
                    desiredMaxDate = Report.RoundDateTime(DateTime.Now, this.DateFilterUnits);
                    desiredMinDate = Report.CalculateNextDateTime(desiredMaxDate, this.DateFilterUnits, -this.DateFilterValue);
                    break;

                // Counts back from now; for Day units and larger the start falls at midnight, so
                // Day with value 2 at 14:30 on the 10th starts at the 8th 00:00.
                case ReportDateFilter.RecentPeriod:
                    desiredMaxDate = DateTime.Now;
                    desiredMinDate = Report.CalculateNextDateTime(desiredMaxDate, this.DateFilterUnits, -this.DateFilterValue);
                    break;

                // From the start of the current unit up to now, e.g. Month on 15 March starts 1
                // March.
                case ReportDateFilter.UnitToDate:
                    desiredMaxDate = DateTime.Now;
                    desiredMinDate = Report.RoundDateTime(DateTime.Now, this.DateFilterUnits);
                    break;
            }

            if (this.DateFilterMode != ReportDateFilter.All)
            {
                // A truncated telemetry query earlier in the same GetSections call pulls the end
                // back to its last timestamp.
                if (m_TruncatedDateTime > DateTime.MinValue)
                    desiredMaxDate = m_TruncatedDateTime;

                // Both ends are converted to UTC and printed with the invariant culture, so the
                // text form does not depend on the machine's locale; the range includes its start
                // and excludes its end.
                whereSql = string.Format("(UTCDateTime >= '{0}' AND UTCDateTime < '{1}')",
                    desiredMinDate.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    desiredMaxDate.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            return whereSql;
        }

        /// <summary>
        /// Looks the unit up through SiteManager and returns "[unknown]" when the network is not
        /// listed or has no unit with that id.
        /// </summary>
        public string GetSiteName(string networkName, int siteId)
        {
            string siteName = "[unknown]";
            if (SiteManager.Networks.Contains(networkName))
            {
                IUnit unit = SiteManager.Networks[networkName].GetUnit(siteId);
                if (unit != null)
                    siteName = unit.UnitName;
            }

            return siteName;
        }

        #region Date Functions
        /// <summary>
        /// Rounds the supplied unit down to the previous unit interval.
        /// </summary>
        /// <param name="value">The timestamp to round down.</param>
        /// <param name="units">The units of the time to round the value down to.</param>
        /// <returns>The rounded timestamp value.</returns>
        public static DateTime RoundDateTime(DateTime value, ReportTimeUnits units)
        {
            // Units not listed below, such as Samples, return the value unchanged; each new
            // DateTime built here has DateTimeKind.Unspecified, which ToUniversalTime treats as
            // local time.
            DateTime roundedTime = value;
            switch (units)
            {
                case ReportTimeUnits.Minute:
                    roundedTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
                    break;

                case ReportTimeUnits.Hour:
                    roundedTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0);
                    break;

                case ReportTimeUnits.Day:
                    roundedTime = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
                    break;

                case ReportTimeUnits.Week:
                    roundedTime = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
                    // Steps back at most six days to the current culture's first day of the week;
                    // with Sunday first, a Wednesday becomes the Sunday before it.
                    while (roundedTime.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
                    {
                        roundedTime = roundedTime.AddDays(-1);
                    }
                    break;

                case ReportTimeUnits.Month:
                    roundedTime = new DateTime(value.Year, value.Month, 1, 0, 0, 0);
                    break;

                case ReportTimeUnits.Year:
                    roundedTime = new DateTime(value.Year, 1, 1, 0, 0, 0);
                    break;

            }
            return roundedTime;
        }

        /// <summary>
        /// Increments the supplied date based on the specified unit and increment size.
        /// </summary>
        /// <param name="value">The date to increment.</param>
        /// <param name="units">The units to increment the date by.</param>
        /// <param name="increment">The number of units to increment the date by.</param>
        /// <returns>A new DateTime value incremented by the specified number of units.</returns>
        public static DateTime CalculateNextDateTime(DateTime value, ReportTimeUnits units, int increment)
        {
            // The Week case multiplies by 7, so larger positive increments are refused before that
            // product could exceed int.MaxValue.
            if (increment > int.MaxValue / 7)
                throw new ArgumentOutOfRangeException("increment");

            DateTime incrementedTime = value;

            // Units not listed, such as Samples, return the value unchanged.
            switch (units)
            {
                case ReportTimeUnits.Minute:
                    incrementedTime = value.AddMinutes(increment);
                    break;

                case ReportTimeUnits.Hour:
                    incrementedTime = value.AddHours(increment);
                    break;

                // Day units and larger start from midnight of the value, so the time of day is
                // dropped; Minute and Hour keep it.
                case ReportTimeUnits.Day:
                    incrementedTime = value.Date.AddDays(increment);
                    break;

                case ReportTimeUnits.Week:
                    incrementedTime = value.Date.AddDays(increment * 7);
                    break;

                case ReportTimeUnits.Month:
                    // AddMonths clamps to the end of shorter months, so 31 March minus one month
                    // gives the last day of February.
                    incrementedTime = value.Date.AddMonths(increment);
                    break;

                case ReportTimeUnits.Year:
                    incrementedTime = value.Date.AddYears(increment);
                    break;
            }
            return incrementedTime;
        }
        #endregion

        private static string EscapeSqlText(string value)
        {
            // Doubling each single quote keeps a name such as O'Hare inside one quoted SQL string
            // literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Joins a non-empty clause onto the existing text with AND; an empty clause leaves the
        /// text unchanged.
        /// </summary>
        private static void AppendWhere(ref string whereSql, string appendText)
        {
            if (appendText.Length > 0)
            {
                if (whereSql.Length > 0)
                    whereSql += " AND ";

                whereSql += appendText;
            }
        }

        /// <summary>
        /// Wraps the statements in one parenthesized OR group, e.g. "(A OR B)", and appends it with
        /// AND; an empty sequence appends nothing, so it places no restriction.
        /// </summary>
        private static void AppendWhere(ref string whereSql, IEnumerable<string> filterStatements)
        {
            string filterString = "";
            foreach (string statement in filterStatements)
            {
                if (filterString.Length == 0)
                    filterString += "(";
                else
                    filterString += " OR ";

                filterString += statement;
            }

            if (filterString.Length > 0)
                filterString += ")";

            Report.AppendWhere(ref whereSql, filterString);
        }

        /// <summary>
        /// Values 2 and 5 for AlarmSeverityID produce "(AlarmSeverityID = 2 OR AlarmSeverityID =
        /// 5)".
        /// </summary>
        private static void AppendWhere(ref string whereSql, string field, IEnumerable<int> values)
        {
            List<string> filterStatements = new List<string>();

            foreach (int value in values)
                filterStatements.Add(field + " = " + value.ToString());

            Report.AppendWhere(ref whereSql, filterStatements);
        }

        /// <summary>
        /// Matches sites by UnitID alone; the site's network name is not part of this filter.
        /// </summary>
        private static void AppendWhere(ref string whereSql, IEnumerable<ReportSite> values)
        {
            List<string> filterStatements = new List<string>();

            foreach (ReportSite site in values)
                filterStatements.Add("UnitID = " + site.SiteId.ToString());

            Report.AppendWhere(ref whereSql, filterStatements);
        }

        /// <summary>
        /// Each channel matches on its network, unit and channel number together, giving one
        /// parenthesized triple per channel.
        /// </summary>
        private static void AppendWhere(ref string whereSql, IEnumerable<IReportChannel> channels)
        {
            List<string> filterStatements = new List<string>();

            foreach (IReportChannel channel in channels)
                filterStatements.Add("(NetworkName = '" + Report.EscapeSqlText(channel.NetworkName) + "' AND UnitID = " + channel.SiteId.ToString() + " AND ChannelNumber = " + channel.ChannelNumber.ToString() + ")");

            Report.AppendWhere(ref whereSql, filterStatements);
        }

        /// <summary>
        /// Virtual channels are matched by ChannelName only.
        /// </summary>
        private static void AppendVirtualChannelWhere(ref string whereSql, IEnumerable<IReportChannel> channels)
        {
            List<string> filterStatements = new List<string>();

            foreach (IReportChannel channel in channels)
                filterStatements.Add("(ChannelName = '" + Report.EscapeSqlText(channel.ChannelName) + "')");

            Report.AppendWhere(ref whereSql, filterStatements);
        }        

        private ICollection<IReportRow> GetAlarms(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            // An explicit empty selection must return no alarms, but AppendWhere would turn an
            // empty list into no filter at all, so the query is skipped instead.
            if ((this.AllAlarmSeverities || this.AlarmSeverities.Count > 0) &&
                (this.AllAlarmTypes || this.AlarmTypes.Count > 0))
            {
                string sql = "SELECT UTCDateTime, NetworkName, UnitID, AlarmTypeID, AlarmSeverityID, ChannelNumber, ChannelName, AlarmMessage, UTCInactiveTime, Priority, AlarmClass, SourceIndex, Disposition FROM Alarms";
                string whereSql = "";
                Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                if (!this.AllAlarmSeverities)
                    Report.AppendWhere(ref whereSql, "AlarmSeverityID", this.AlarmSeverities);
                if (!this.AllAlarmTypes)
                    Report.AppendWhere(ref whereSql, "AlarmTypeID", this.AlarmTypes);
                // Always restricted to the report's sites; GetSections calls this only when Sites
                // is non-empty.
                Report.AppendWhere(ref whereSql, this.Sites);
                if (whereSql.Length > 0)
                    sql += " WHERE " + whereSql;

                using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                {
                    foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        rows.Add(new AlarmRow(this, dataRow));
                }
            }

            // Subordinate filtering works on the rows already read, not in the SQL, and also runs
            // when no query was made.
            if (!this.ShowSubordinateAlarms)
                RemoveSubordinateAlarms(rows);

            return rows;
        }

        /// <summary>
        /// Groups the alarm rows by source key. For each source that has subordinate settings, it
        /// collects the rows of its subordinate sources that the settings place under one of its
        /// rows, and removes them from the list in place.
        /// </summary>
        private static void RemoveSubordinateAlarms(ICollection<IReportRow> alarms)
        {
            List<IReportRow> removeAlarms = new List<IReportRow>();
            // The subordinate settings are read from the user's settings file on every call.
            SubordinateAlarmCollection subordinateAlarmSettings = SubordinateAlarmCollection.CreateSubordinateAlarms(APPaths.UserFiles[AutoPilotUserFile.SubordinatedAlarms]);

            // identify subordinate alarms
            Dictionary<string, ICollection<AlarmRow>> identifiedAlarms = new Dictionary<string, ICollection<AlarmRow>>();
            foreach (IReportRow rowInterface in alarms)
            {
                // Rows that are not AlarmRow are not grouped and are never removed.
                AlarmRow row = rowInterface as AlarmRow;
                if (row != null)
                {
                    string alarmKey = SubordinateAlarmCollection.GetAlarmSourceKey(row.NetworkName, row.SiteId, row.UniqueSourceIdentifier);
                    if (!identifiedAlarms.ContainsKey(alarmKey))
                        identifiedAlarms.Add(alarmKey, new List<AlarmRow>());

                    identifiedAlarms[alarmKey].Add(row);
                }
            }

            foreach (KeyValuePair<string, ICollection<AlarmRow>> alarmKVP in identifiedAlarms)
            {
                // Only sources listed in the settings can have subordinates removed.
                if (subordinateAlarmSettings.Contains(alarmKVP.Key))
                {
                    foreach (ISubordinateAlarm subordinateAlarmInterface in subordinateAlarmSettings[alarmKVP.Key].SubordinateAlarms)
                    {
                        string subordinateAlarmKey = SubordinateAlarmCollection.GetAlarmSourceKey(subordinateAlarmInterface);
                        // Only subordinate sources that also appear among these alarm rows are
                        // checked.
                        if (identifiedAlarms.ContainsKey(subordinateAlarmKey))
                        {
                            // this alarm has subordinates, determine which ones are valid and remove them from the list
                            foreach (IReportRow subordinateAlarmRow in GetSubordinateAlarms(alarmKVP.Value, identifiedAlarms[subordinateAlarmKey],
                                alarmKVP.Key, subordinateAlarmKey, subordinateAlarmSettings))
                            {
                                removeAlarms.Add(subordinateAlarmRow);
                            }
                        }
                    }
                }
            }

            // Removal waits until all groups are checked. A row can be collected once for each
            // root that covers it, and the Contains check makes a repeat removal do nothing.
            foreach (IReportRow subRow in removeAlarms)
            {
                if (alarms.Contains(subRow))
                    alarms.Remove(subRow);
            }
        }

        /// <summary>
        /// Compares every root row with every subordinate row using both rows' times, inactive
        /// state and inactive times, so a subordinate row is added once for each root it falls
        /// under.
        /// </summary>
        private static ICollection<IReportRow> GetSubordinateAlarms(IEnumerable<AlarmRow> rootAlarms, IEnumerable<AlarmRow> subordinateAlarms, string rootAlarmKey, string subordinateAlarmKey, SubordinateAlarmCollection definitions)
        {
            List<IReportRow> childAlarms = new List<IReportRow>();

            foreach (AlarmRow root in rootAlarms)
            {                
                foreach (AlarmRow sub in subordinateAlarms)
                {
                    if (definitions.IsSubordinate(rootAlarmKey, root.Timestamp, root.Disposition == AlarmDisposition.AlarmInactive, root.InactiveTime,
                        subordinateAlarmKey, sub.Timestamp, sub.Disposition == AlarmDisposition.AlarmInactive, sub.InactiveTime))
                        childAlarms.Add(sub);
                }
            }

            return childAlarms;
        }
        
        private ICollection<IReportRow> GetEvents(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            // The same empty-selection rule as alarms applies: an empty EventTypes list with
            // AllEventTypes false yields no rows rather than every event.
            if (this.AllEventTypes || this.EventTypes.Count > 0)
            {
                string sql = "SELECT UTCDateTime, NetworkName, UnitID, EventCategoryID, EventMessage FROM Events";
                string whereSql = "";
                Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                if (!this.AllEventTypes)
                {
                    // Builds "((EventCategoryID = 1) OR (EventCategoryID = 4))" for ids 1 and 4.
                    List<string> filters = new List<string>();
                    foreach (int eventId in this.EventTypes)
                        filters.Add(String.Format("(EventCategoryID = {0})", eventId));
                    Report.AppendWhere(ref whereSql, filters);
                }
                Report.AppendWhere(ref whereSql, this.Sites);
                if (whereSql.Length > 0)
                    sql += " WHERE " + whereSql;

                using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                {
                    foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                        rows.Add(new EventRow(this, dataRow));
                }
            }
            
            return rows;
        }

        private ICollection<IReportRow> GetVirtualStatusLogs(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            if (this.ShowStatusLogs && this.VirtualStatusChannels.Count > 0)
            {
                // Channels are queried in batches of MaxQueryChannels: 120 channels give three
                // queries of 50, 50 and 20.
                for (int i = 0; i < this.VirtualStatusChannels.Count; i += Report.MaxQueryChannels)
                {
                    List<IReportChannel> channelsRequest = new List<IReportChannel>();
                    for (int j = i; j < i + Report.MaxQueryChannels; j++)
                    {
                        if (j == this.VirtualStatusChannels.Count) break;
                        channelsRequest.Add(this.VirtualStatusChannels[j]);
                    }

                    // Virtual status log rows come from the VirtualTelemetry table, filtered by
                    // channel name.
                    string sql = "SELECT UTCDateTime, StatusMessage FROM VirtualTelemetry";
                    string whereSql = "";
                    Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                    Report.AppendVirtualChannelWhere(ref whereSql, channelsRequest);
                    if (whereSql.Length > 0)
                        sql += " WHERE " + whereSql;

                    using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            rows.Add(new VirtualStatusLogRow(this, dataRow));
                    }
                }
            }
            return rows;
        }

        private ICollection<IReportRow> GetVirtualStatusChanges(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            if (this.ShowStatusChanges && this.VirtualStatusChannels.Count > 0)
            {
                // The same batching as the other status readers, here over VirtualStatusChanges.
                for (int i = 0; i < this.VirtualStatusChannels.Count; i += Report.MaxQueryChannels)
                {
                    List<IReportChannel> channelsRequest = new List<IReportChannel>();
                    for (int j = i; j < i + Report.MaxQueryChannels; j++)
                    {
                        if (j == this.VirtualStatusChannels.Count) break;
                        channelsRequest.Add(this.VirtualStatusChannels[j]);
                    }

                    string sql = "SELECT UTCDateTime, StatusMessage FROM VirtualStatusChanges";
                    string whereSql = "";
                    Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                    Report.AppendVirtualChannelWhere(ref whereSql, channelsRequest);
                    if (whereSql.Length > 0)
                        sql += " WHERE " + whereSql;

                    using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            rows.Add(new VirtualStatusChangeRow(this, dataRow));
                    }
                }
            }
            return rows;
        }

        private ICollection<IReportRow> GetStatusLogs(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            if (this.ShowStatusLogs && this.StatusChannels.Count > 0)
            {
                // Batches of MaxQueryChannels; status logs are read from the Telemetry table.
                for (int i = 0; i < this.StatusChannels.Count; i += Report.MaxQueryChannels)
                {
                    List<IReportChannel> channelsRequest = new List<IReportChannel>();
                    for (int j = i; j < i + Report.MaxQueryChannels; j++)
                    {
                        if (j == this.StatusChannels.Count) break;
                        channelsRequest.Add(this.StatusChannels[j]);
                    }

                    string sql = "SELECT UTCDateTime, NetworkName, UnitID, ChannelNumber, StatusValue, StatusMessage, StatusStateID FROM Telemetry";
                    string whereSql = "";
                    Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                    Report.AppendWhere(ref whereSql, channelsRequest);
                    if (whereSql.Length > 0)
                        sql += " WHERE " + whereSql;
                    
                    using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            rows.Add(new StatusLogRow(this, dataRow));
                    }
                }
            }

            return rows;
        }

        private ICollection<IReportRow> GetStatusChanges(IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            List<IReportRow> rows = new List<IReportRow>();
            if (this.ShowStatusChanges && this.StatusChannels.Count > 0)
            {
                // Batches of MaxQueryChannels; status changes are read from the StatusChanges
                // table.
                for (int i = 0; i < this.StatusChannels.Count; i += Report.MaxQueryChannels)
                {
                    List<IReportChannel> channelsRequest = new List<IReportChannel>();
                    for (int j = i; j < i + Report.MaxQueryChannels; j++)
                    {
                        if (j == this.StatusChannels.Count) break;
                        channelsRequest.Add(this.StatusChannels[j]);
                    }

                    string sql = "SELECT UTCDateTime, NetworkName, UnitID, ChannelNumber, StatusValue, StatusMessage, StatusStateID FROM StatusChanges";
                    string whereSql = "";
                    Report.AppendWhere(ref whereSql, this.BuildDateWhere());
                    Report.AppendWhere(ref whereSql, channelsRequest);
                    if (whereSql.Length > 0)
                        sql += " WHERE " + whereSql;

                    using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                    {
                        foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                            rows.Add(new StatusChangeRow(this, dataRow));
                    }
                }
            }
            
            return rows;
        }

        /// <summary>
        /// Queries one section's channels in time order, capped at TelemetryTruncation rows, using
        /// each channel's configured decimal places.
        /// </summary>
        private ICollection<IReportRow> GetTelemetry(IList<IReportChannel> channels, IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            string sql = "SELECT UTCDateTime, NetworkName, UnitName, UnitID, ChannelNumber, ChannelName, MeterValue, Units, AnalogStateID FROM Telemetry";
            string whereSql = "";
            Report.AppendWhere(ref whereSql, this.BuildDateWhere());
            Report.AppendWhere(ref whereSql, channels);
            if (whereSql.Length > 0)
                sql += " WHERE " + whereSql;

            // Ascending order lets the shared reader merge rows that share a timestamp, and with
            // the LIMIT it keeps the oldest rows, so any cut-off falls at the end of the range.
            sql += " ORDER BY UTCDateTime ASC";

            // A channel keeps 0 decimal places when its network, unit or meter channel index
            // cannot be found.
            var decimalPlaces = new int[channels.Count];
            for (int i = 0; i < decimalPlaces.Length; i++)
            {
                if (SiteManager.Networks.Contains(channels[i].NetworkName))
                {
                    IUnit unit = SiteManager.Networks[channels[i].NetworkName].GetUnit(channels[i].SiteId);
                    // The channel number is used as an index into MeterChannels, so it must be
                    // below that list's count.
                    if (unit != null && unit.MeterChannels != null && channels[i].ChannelNumber < unit.MeterChannels.Count)
                    {
                        IMeterChannel meterChannel = unit.MeterChannels[channels[i].ChannelNumber];
                        decimalPlaces[i] = meterChannel.DecimalPlaces;
                    }
                }
            }

            sql += " LIMIT " + this.TelemetryTruncation;

            var truncated = false;
            var telemetryRows = this.GetTelemetry(channels, decimalPlaces, connection, Database, sql, out truncated);
            // On truncation, the newest timestamp returned becomes the end of every later
            // BuildDateWhere range. Alarms, events, status and the following telemetry pages then
            // stop at the same point as the cut-off page. The field is reset at the start of each
            // GetSections call.
            if (truncated)
            {
                // The rows are sorted by their own comparison and the last one is taken as the
                // cut-off time.
                List<IReportRow> allRows = telemetryRows.ToList();
                allRows.Sort();
                IReportRow row = allRows[allRows.Count - 1];
                this.m_TruncatedDateTime = row.Timestamp;
            }
            return telemetryRows;
        }

        /// <summary>
        /// Reads virtual channels by name, in time order, with no row cap.
        /// </summary>
        private ICollection<IReportRow> GetVirtualTelemetry(IList<IReportChannel> channels, IDatabaseConnectionManager connection, ConnectionDatabaseBase Database)
        {
            string sql = "SELECT UTCDateTime, ChannelName, MeterValue FROM VirtualTelemetry";
            string whereSql = "";
            Report.AppendWhere(ref whereSql, this.BuildDateWhere());
            Report.AppendVirtualChannelWhere(ref whereSql, channels);
            if (whereSql.Length > 0)
                sql += " WHERE " + whereSql;

            sql += " ORDER BY UTCDateTime ASC";

            List<int> decimalPlaces = new List<int>();
            for (int i = 0; i < channels.Count; i++)
            {
                // Every virtual channel is shown with 4 decimal places.
                decimalPlaces.Add(4);
            }
            var truncated = false;
            // Without a LIMIT the truncation flag is not used, so virtual telemetry never sets a
            // cut-off.
            return this.GetTelemetry(channels, decimalPlaces, connection, Database, sql, out truncated);
        }

        /// <summary>
        /// Merges time-ordered database rows into printed rows, one per distinct second, per
        /// summary interval, or per run of samples, depending on the summary settings. Returns an
        /// empty list without querying when there are no channels.
        /// </summary>
        private ICollection<IReportRow> GetTelemetry(IList<IReportChannel> channels, IList<int> decimalPlaces, IDatabaseConnectionManager connection, ConnectionDatabaseBase Database, string sql, out bool truncated)
        {
            List<IReportRow> rows = new List<IReportRow>();
            truncated = false;
            if (channels.Count > 0)
            {
                using (DataSet dataSet = Database.CreateDataSet(connection, sql))
                {
                    DateTime previousRow = DateTime.MinValue;
                    TelemetryRow row = null;
                    // Samples summarize by count: one printed row for every MaxTelemetryRowsValue
                    // one-second samples.
                    bool bySamples = this.SummarizeTelemetryRows && this.MaxTelemetryRowsUnits == ReportTimeUnits.Samples;
                    int samples = 0;

                    // Reaching the cap counts as truncated even if exactly that many rows existed.
                    if (dataSet.Tables[0].Rows.Count >= this.TelemetryTruncation)
                        truncated = true;

                    foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                    {
                        DateTime currentRow = (DateTime)dataRow["UTCDateTime"];
                        currentRow = DateTime.SpecifyKind(currentRow, DateTimeKind.Local);
                        currentRow = currentRow.ToLocalTime();
                        // Summarizing rounds each time down to its unit, so rows in one interval
                        // share a start time; Samples is left unrounded.
                        if (this.SummarizeTelemetryRows)
                            currentRow = Report.RoundDateTime(currentRow, this.MaxTelemetryRowsUnits);

                        // A new row can start only once the time reaches previousRow. Otherwise
                        // the data joins the current row: without summary, two rows at 10:00:00
                        // merge and 10:00:01 starts a new one.
                        if (currentRow >= previousRow || row == null)
                        {
                            // The first row always starts a row without counting. By samples with
                            // value 3, later seconds increment the count, and a new row starts
                            // when it reaches 3, 6, and so on.
                            if (row == null || !bySamples || ++samples % Math.Max(1, this.MaxTelemetryRowsValue) == 0)
                            {
                                row = new TelemetryRow(this, dataRow, channels, decimalPlaces);
                                if (this.SummarizeTelemetryRows)
                                    row.Timestamp = currentRow;
                                rows.Add(row);
                            }

                            // Interval summary waits a whole interval: Minute with value 5 and a
                            // first rounded time of 10:02 makes 10:07 the next start; otherwise
                            // the next row needs a time at least one second later.
                            if (this.SummarizeTelemetryRows && !bySamples)
                                previousRow = Report.CalculateNextDateTime(currentRow, this.MaxTelemetryRowsUnits, this.MaxTelemetryRowsValue);
                            else
                                previousRow = currentRow.AddSeconds(1);
                        }
                        // Each database row gives its channel value to the row currently open,
                        // including rows that did not start a new one.
                        row.AssignValue(dataRow);
                    }
                }
            }

            return rows;
        }
    }
}
