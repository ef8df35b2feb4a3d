namespace Infragistics.Documents.Reports.PDF
{
    public enum DisplayMode
    {
        Attachments,
        Bookmarks,
        Default,
        Thumbnails,
        FullScreen
    }
}
