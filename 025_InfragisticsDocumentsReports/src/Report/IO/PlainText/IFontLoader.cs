namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
    public interface IFontLoader
    {
    }
}
