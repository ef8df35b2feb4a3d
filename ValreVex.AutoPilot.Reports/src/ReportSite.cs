/*
 * Pairs a network name with a site id; ReportPrinter passes each pair to the report to size the
 * site-name column.
 */
namespace ValreVex.AutoPilot.Reports
{
    public class ReportSite : IReportSite
    {
        public int SiteId { get; set; }
        public string NetworkName { get; set; }

        public ReportSite(string networkName, int siteId)
        {
            NetworkName = networkName;
            SiteId = siteId;
        }

        public ReportSite()
        {
        }
    }
}
