/*
 * Contract for printing whatever the given path string identifies.
 */
namespace ValreVex.AutoPilot.CustomViews
{
    public interface IReportService
    {
        void Print(string path);
    }
}
