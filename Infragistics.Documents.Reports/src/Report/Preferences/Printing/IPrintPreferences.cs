namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public interface IPrintPreferences
    {
        bool FitToMargins { get; set; }
        PaperOrientation PaperOrientation { get; set; }
        PaperSize PaperSize { get; set; }
    }
}
