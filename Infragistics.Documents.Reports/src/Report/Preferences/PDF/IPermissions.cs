namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPermissions
    {
        bool Add { get; set; }
        bool Copy { get; set; }
        bool Modify { get; set; }
        bool Print { get; set; }
    }
}
