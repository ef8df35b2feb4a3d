namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Which header or footer an item is printed in.
    /// </summary>
    public enum ReportHeaderItemLocation
    {
        ReportHeader,
        PageHeader,
        PageFooter,
        ReportFooter
    }
}
