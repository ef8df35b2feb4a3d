/*
 * Prints the report file at a path asynchronously through the quick-print service.
 */
using ValreVex.AutoPilot.CustomViews;


namespace ValreVex.AutoPilot.Reports
{
    public class CustomViewReportPrinter : IReportService
    {
        public void Print(string path)
        {
            ReportPrintingService.BeginQuickPrint(path);
        }
    }
}
