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
        ReportFooter,
        // The names the report wizard lists for the same places.
        TopOfReport = ReportHeader,
        TopOfEachPage = PageHeader,
        BottomOfEachPage = PageFooter,
        BottomOfReport = ReportFooter
    }
}
