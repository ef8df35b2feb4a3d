namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IViewer
    {
        bool CenterWindow { get; set; }
        bool FitWindow { get; set; }
        bool HideMenubar { get; set; }
        bool HideToolbar { get; set; }
        bool HideWindowUI { get; set; }
    }
}
