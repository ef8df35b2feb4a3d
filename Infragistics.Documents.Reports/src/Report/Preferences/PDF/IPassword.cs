namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPassword
    {
        string Owner { get; set; }
        string User { get; set; }
    }
}
