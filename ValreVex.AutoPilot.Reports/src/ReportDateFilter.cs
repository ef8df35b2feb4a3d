namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// The ways a report chooses its date range.
    /// </summary>
    public enum ReportDateFilter
    {
        All,
        Range,
        RecentPeriod,
        PriorPeriod,
        UnitToDate,
        // The names the report wizard gives the same filters.
        FixedDates = Range,
        RecentData = RecentPeriod,
        ToDate = UnitToDate
    }
}
