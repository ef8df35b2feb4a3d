namespace Infragistics.Documents.Reports.Report.Preferences
{
    public interface IPreferences
    {
        PDF.IPdfPreferences PDF { get; }
        Printing.IPrintPreferences Printing { get; }
        XPS.IXpsPreferences XPS { get; }
    }
}
