namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    public interface IXpsInfo
    {
        CreatorType CreatorType { get; set; }
    }
}
