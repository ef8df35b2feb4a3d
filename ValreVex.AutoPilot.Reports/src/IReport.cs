/*
 * Defines the full settings of one report and the operations that use them. The settings cover
 * layout (orientation, margins, column widths, fonts, header and footer text and placement), what
 * data to include (date filter, sites, telemetry and status channels, event and alarm filters,
 * database source) and delivery through AutoPrintSettings. GetSections returns the sections whose
 * rows get drawn. StatusChangeRow and TelemetryRow read ColorStatus and ColorTelemetry while
 * drawing, to decide whether rows or cells in a Warning or Critical state get a colored
 * background.
 */
using ValreVex.AutoPilot.Logging;
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace ValreVex.AutoPilot.Reports
{
    public interface IReport
    {
        string TimestampFormat { get; set; }
        ReportSortOrder SortOrder { get; set; }

        bool ColorAlarms { get; set; }
        bool ColorEvents { get; set; }
        bool ColorStatus { get; set; }
        bool ColorTelemetry { get; set; }
        string FileName { get; set; }
        ReportOrientation Orientation { get; set; }   
     
        /// <summary>
        /// Each header item carries whether it is shown, which header or footer it goes in, and its
        /// alignment.
        /// </summary>
        ReportHeaderItem ShowDateRange { get; set; }
        AutoPrintSettings AutoPrintSettings { get; set; }
        string Title { get; set; }
        ReportHeaderItem ShowTodaysDate { get; set; }
        ReportHeaderItem ShowPageNumber { get; set; }
        string ReportHeaderText { get; set; }
        string ReportFooterText { get; set; }
        string PageHeaderText { get; set; }
        string PageFooterText { get; set; }
        bool PageBreakForNewDay { get; set; }

        /// <summary>
        /// DateFilterMode takes a ReportDateFilter value; FixedDates, RecentData and ToDate are
        /// aliases of Range, RecentPeriod and UnitToDate, so either name stores the same number.
        /// </summary>
        ReportDateFilter DateFilterMode { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        ReportTimeUnits DateFilterUnits { get; set; }
        int DateFilterValue { get; set; }
        Collection<ReportSite> Sites { get; set; }
        Collection<OrderedReportChannel> TelemetryChannels { get; set; }
        Collection<ReportChannel> StatusChannels { get; set; }
        Collection<ReportChannel> VirtualStatusChannels { get; set; }
        Collection<ReportChannel> VirtualTelemetryChannels { get; set; }       

        bool ShowStatusLogs { get; set; }
        bool ShowStatusChanges { get; set; }

        bool SummarizeTelemetryRows { get; set; }
        int MaxTelemetryRowsValue { get; set; }
        /// <summary>
        /// With SummarizeTelemetryRows, this value and these units set how much data one printed
        /// row covers; the units may be a span of time or Samples.
        /// </summary>
        ReportTimeUnits MaxTelemetryRowsUnits { get; set; }

        bool AllEventTypes { get; set; }
        bool AllAlarmTypes { get; set; }
        bool AllAlarmSeverities { get; set; }
        bool ShowSubordinateAlarms { get; set; }

        Collection<int> EventTypes { get; set; }
        Collection<int> AlarmTypes { get; set; }
        Collection<int> AlarmSeverities { get; set; }

        int MaxColumnsPerPage { get; set; }

        bool PrintSiteNameInColumnHeader { get; set; }

        Margins Margins { get; set; }
        /// <summary>
        /// The row classes do not read these widths directly: they call
        /// ReportPrinter.GetTimeColumnWidth, GetSiteNameColumnWidth and GetColumnMargin, passing
        /// the report and the current font.
        /// </summary>
        float TimeColumnWidth { get; set; }
        float DurationColumnWidth { get; set; }
        float SiteNameColumnWidth { get; set; }
        float ColumnMargin { get; set; }

        FontSettings TitleFont { get; set; }
        FontSettings RowFont { get; set; }
        FontSettings HeaderFont { get; set; }
        FontSettings FooterFont { get; set; }
        FontSettings ColumnHeaderFont { get; set; }
        FontSettings SectionHeaderFont { get; set; }
        FontSettings ContinuedSectionHeaderFont { get; set; }

        ReportDatabaseSelect DatabaseSelect { get; set; }
        string DatabaseArchivePath { get; set; }

        /// <summary>
        /// Sites are identified by network name plus site id, the same pair that IReportSite and
        /// IReportChannel carry.
        /// </summary>
        string GetSiteName(string networkName, int siteId);
        System.Collections.Generic.IList<ISection> GetSections();

        void Save(string path);
        string FormatTimestamp(DateTime timestamp);
    }
}
