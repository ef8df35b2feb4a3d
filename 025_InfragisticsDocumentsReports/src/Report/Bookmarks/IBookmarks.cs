namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    public interface IBookmarks
    {
    }
}
