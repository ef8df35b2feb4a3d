namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    /// <summary>
    /// Gives the font a report names with a "loader:" source.
    /// </summary>
    public interface IFontLoader
    {
        Infragistics.Documents.Reports.Graphics.Font Load(string name);
    }
}
