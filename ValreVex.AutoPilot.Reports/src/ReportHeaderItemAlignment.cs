/*
 * Horizontal alignment of a report header or footer item.
 */
namespace ValreVex.AutoPilot.Reports
{
    public enum ReportHeaderItemAlignment
    {
        Left,
        Center,
        Right
    }
}
