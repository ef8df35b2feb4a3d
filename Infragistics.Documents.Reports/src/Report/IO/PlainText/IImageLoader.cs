namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Gives the image a report names with a "loader:" source.
    /// </summary>
    public interface IImageLoader
    {
        Infragistics.Documents.Reports.Graphics.Image Load(string name);
    }
}
