/*
 * Labels one telemetry column by site, channel name and number, and units.
 */
namespace ValreVex.AutoPilot.Reports
{
    public interface IMeterChannelHeader
	{
		string SiteName { get; set; }
		string ChannelName { get; set; }
		int ChannelNumber { get; set; }
		string UnitsLabel { get; set; }
	}
}
