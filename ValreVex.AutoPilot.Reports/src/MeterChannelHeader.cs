using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Contains information about columns for meter channels.
    /// </summary>
    /// 
    internal class MeterChannelHeader : IMeterChannelHeader
    {
        /// <summary>
        /// Gets or sets the name of the site whose data appears in the column.
        /// </summary>
        /// <value>The name of the site that contains the channel.</value>
        /// 
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or sets the name of the meter channel.
        /// </summary>
        /// <value>The name of the meter channel.</value>
        /// 
        public string ChannelName { get; set; }

        /// <summary>
        /// Gets or sets the number of the meter channel.
        /// </summary>
        /// <value>The number of the meter channel.</value>
        /// 
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Gets or sets the label of the units for the meter channel's data.
        /// </summary>
        /// <value>The units label.</value>
        /// 
        public string UnitsLabel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeterChannelHeader"/> class.
        /// </summary>
        /// 
        public MeterChannelHeader(string siteName, string channelName, int channelNumber, string unitsLabel)
        {
            SiteName = siteName;
            ChannelName = channelName;
            ChannelNumber = channelNumber;
            UnitsLabel = unitsLabel;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MeterChannelHeader"/> class.
        /// </summary>
        /// 
        /// <param name="channel">The channel for which this header will be displayed.</param>
        /// 
        public MeterChannelHeader(IReportChannel channel)
            : this("[unknown]", "[unknown]", channel.ChannelNumber, "[unknown]")
        {
            // Fields keep "[unknown]" whenever the network, unit or channel index cannot be
            // resolved. Virtual channels are labelled with the AutoPilot site and no units.
            if (channel.IsVirtual)
            {
                SiteName = "AutoPilot";
                UnitsLabel = "";
                ChannelName = channel.ChannelName;
            }
            else if (SiteManager.Networks.Contains(channel.NetworkName))
            {
                IUnit unit = SiteManager.Networks[channel.NetworkName].GetUnit(channel.SiteId);
                if (unit != null)
                {
                    SiteName = unit.UnitName;
                    // The ChannelNumber is used as a zero-based index. Numbers at or beyond Count
                    // keep the placeholder labels. A negative number is not rejected here and
                    // would fail in the indexer.
                    if (unit.MeterChannels != null &&
                        channel.ChannelNumber < unit.MeterChannels.Count)
                    {
                        IMeterChannel meterChannel = unit.MeterChannels[channel.ChannelNumber];
                        ChannelName = meterChannel.Label;
                        UnitsLabel = meterChannel.Units;
                    }
                }
            }
        }
    }
}
