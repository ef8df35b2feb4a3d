/*
 * Holds what a report needs to identify a channel. A physical channel gives its unit's network
 * name and id, its number and its ToString text. A virtual channel gets the
 * VirtualChannelNetworkName marker, -1 for site and number, its own name, and IsVirtual set. The
 * parameterless constructor leaves every property at its default.
 */
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Reports
{
    public class ReportChannel : IReportChannel
    {
        public const string VirtualChannelNetworkName = "[VirtualChannel]";
        
        public int SiteId { get; set; }
        public int ChannelNumber { get; set; }
        public string NetworkName { get; set; }
        public string ChannelName { get; set; }
        public bool IsVirtual { get; set; }
       
        public ReportChannel(IChannel channel)
        {
            NetworkName = channel.MyUnit.NetworkName;
            SiteId = channel.MyUnit.UnitId;
            ChannelNumber = channel.ChannelNumber;
            ChannelName = channel.ToString();
        }

        public ReportChannel(IVirtualChannel channel)
        {
            NetworkName = VirtualChannelNetworkName;
            SiteId = -1;
            ChannelNumber = -1;
            ChannelName = channel.Name;
            IsVirtual = true;
        }

        public ReportChannel()
        {
        }
    }
}
