namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    public interface IBookmarkLevel
    {
    }
}
