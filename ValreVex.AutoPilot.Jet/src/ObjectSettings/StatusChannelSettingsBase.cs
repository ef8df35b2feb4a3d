using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Settings of an object that reads one status channel of a site.
    /// </summary>
    public abstract class StatusChannelSettingsBase : ChannelSettingsBase
    {
        [FlowchartObjectProperty(2, "Channel", FlowchartObjectPropertyType.StatusChannel, InvalidateFollowingProperties = true)]
        public new int ChannelNumber
        {
            get { return base.ChannelNumber; }
            set { base.ChannelNumber = value; }
        }

        protected StatusChannelSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        /// <summary>The selected channel, or null when the unit or channel is not found.</summary>
        public IStatusChannel GetChannel()
        {
            var unit = GetUnit();
            if (unit == null || unit.StatusChannels == null)
            {
                return null;
            }
            return ((this.ChannelNumber >= unit.StatusChannels.Count) || (this.ChannelNumber < 0)) ? null : unit.StatusChannels[this.ChannelNumber];
        }
    }
}
