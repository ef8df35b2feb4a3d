/*
 * Names a site by its network and its id.
 */
namespace ValreVex.AutoPilot.Reports
{
	public interface IReportSite
	{
        int SiteId { get; set; }
        string NetworkName { get; set; }
	}
}
