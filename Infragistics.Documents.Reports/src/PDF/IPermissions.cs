using Infragistics.Documents.Reports.Report.Preferences.PDF;

namespace Infragistics.Documents.Reports.PDF
{
    public interface IPermissions
    {
        bool Add { get; set; }
        bool Copy { get; set; }
        bool Modify { get; set; }
        bool Print { get; set; }
    }
}
