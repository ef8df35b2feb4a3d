using System.Collections.ObjectModel;
using System.Xml.XPath;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// An ARC Solo unit that watches radio base stations: each base station takes a pair of meter
    /// channels (forward and reflected power) and may take a status channel for its PTT signal.
    /// </summary>
    public class ArcherUnit : ArcSoloBaseUnit
    {
        /// <summary>
        /// The base stations of the unit, one for each pair of meter channels.
        /// </summary>
        public BaseStationChannelCollection BaseStationChannels { get; private set; }

        /// <summary>
        /// For the network wizard, which creates the unit and then sets its site (as ArcSoloUnit).
        /// </summary>
        public ArcherUnit() : this(null) { }

        public ArcherUnit(ArcSoloSite mySite)
            : base(mySite)
        {
            InitializeUnit();
        }

        public ArcherUnit(IXPathNavigable xml, ArcSoloSite site)
            : base(xml, site)
        {
            InitializeUnit();
            ReadXml(xml, site);
        }

        private void InitializeUnit()
        {
            ChannelCount = 16;
            for (int i = 0; i < ChannelCount; i++)
            {
                MeterChannels.Add(new ArcherMeterChannel(this) { ChannelNumber = i });
                StatusChannels.Add(new ArcherStatusChannel(this) { ChannelNumber = i });
                CommandChannels.Add(new ArcSoloCommandChannel(this) { ChannelNumber = i });
            }

            BaseStationChannels = new BaseStationChannelCollection();
            for (int i = 0; i < ChannelCount / 2; i++)
            {
                BaseStationChannels.Add(new BaseStationChannel(this) { ChannelNumber = i });
            }
        }

        /// <summary>
        /// Takes the values of one data packet the unit sent: meters, status inputs, command
        /// relays (PTT flags are handled by the caller). Values beyond the unit's channels are ignored.
        /// </summary>
        public void Update(uint packetNumber, float[] meters, bool[] status, CommandRelayState[] commands, bool[] ptt)
        {
            for (int i = 0; i < meters.Length && i < MeterChannels.Count; i++)
            {
                ((ArcSoloMeterChannel)MeterChannels[i]).UpdateValue(meters[i]);
            }
            for (int i = 0; i < status.Length && i < StatusChannels.Count; i++)
            {
                ((ArcSoloStatusChannel)StatusChannels[i]).UpdateStatus(status[i]);
            }
            for (int i = 0; i < commands.Length && i < CommandChannels.Count; i++)
            {
                ((ArcSoloCommandChannel)CommandChannels[i]).UpdateCommand(commands[i]);
            }
        }
    }

    /// <summary>
    /// The base stations of an ARC Solo unit by channel number (custom views ask whether a number is there).
    /// </summary>
    public class BaseStationChannelCollection : KeyedCollection<int, BaseStationChannel>
    {
        protected override int GetKeyForItem(BaseStationChannel item)
        {
            return item.ChannelNumber;
        }
    }
}
