/*
 * Page orientation used when the report is laid out for printing.
 */
namespace ValreVex.AutoPilot.Reports
{
    public enum ReportOrientation
    {
        Portrait,
        Landscape
    }
}
