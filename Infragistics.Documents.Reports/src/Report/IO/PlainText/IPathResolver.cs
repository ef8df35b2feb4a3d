namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Turns a source path of a font, image or metafile named in a report into the path to open.
    /// </summary>
    public interface IPathResolver
    {
        string Resolve(string path);
    }
}
