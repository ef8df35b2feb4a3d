using System.Security.Cryptography.X509Certificates;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface ISignature
    {
        X509Certificate2 Certificate { get; set; }
        string ContactInfo { get; set; }
        string Location { get; set; }
        string Reason { get; set; }
    }
}
