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
        UnitToDate
    }
}
