/*
 * Direction in which the report's rows are ordered, as set by IReport.SortOrder.
 */
namespace ValreVex.AutoPilot.Reports
{
    public enum ReportSortOrder
    {
        Ascending,
        Descending
    }
}
