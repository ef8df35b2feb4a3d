namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPdfInfo
    {
        AuthorType AuthorType { get; set; }
        bool ShowCreator { get; set; }
    }
}
