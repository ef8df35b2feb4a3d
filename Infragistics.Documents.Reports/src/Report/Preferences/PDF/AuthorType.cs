namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public enum AuthorType
    {
        Author,
        Company,
        Manager
    }
}
