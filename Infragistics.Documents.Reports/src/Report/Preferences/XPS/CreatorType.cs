namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    public enum CreatorType
    {
        Creator,
        Author,
        Company,
        Manager
    }
}
