namespace Infragistics.Documents.Reports.Report.Projection
{
    public interface IProjectionPage
    {
    }
}
