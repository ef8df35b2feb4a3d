/*
 * Identifies a channel by network, site and number, or by name; TelemetryRow matches readings on
 * either.
 */
namespace ValreVex.AutoPilot.Reports
{
	public interface IReportChannel
	{
        int SiteId { get; set; }
        int ChannelNumber { get; set; }
        string NetworkName { get; set; }
        string ChannelName { get; set; }
        bool IsVirtual { get; set; }
    }
}
