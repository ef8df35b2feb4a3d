namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public enum PaperOrientation
    {
        Default,
        Auto,
        Portrait,
        Landscape
    }
}
