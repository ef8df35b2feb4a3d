namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Gives the metafile a report names with a "loader:" source.
    /// </summary>
    public interface IMetafileLoader
    {
        Infragistics.Documents.Reports.Graphics.Metafile Load(string name);
    }
}
