namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    public interface IXpsPreferences
    {
        IXpsInfo Info { get; }
    }
}
