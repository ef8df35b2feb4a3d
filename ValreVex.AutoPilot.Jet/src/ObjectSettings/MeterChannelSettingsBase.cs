using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps on a meter channel; changing the channel invalidates later properties such as
    /// limit and value.
    /// </summary>
    public abstract class MeterChannelSettingsBase : ChannelSettingsBase
    {
        [FlowchartObjectProperty(2, "Channel", FlowchartObjectPropertyType.MeterChannel, InvalidateFollowingProperties = true)]
        public new int ChannelNumber
        {
            get
            {
                return base.ChannelNumber;
            }
            set
            {
                base.ChannelNumber = value;
            }
        }

        protected MeterChannelSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        /// <summary>
        /// Returns null when there is no unit, no meter list, or the zero-based index is outside
        /// the list.
        /// </summary>
        public IMeterChannel GetChannel()
        {
            var unit = GetUnit();
            if (unit == null || unit.MeterChannels == null)
            {
                return null;
            }
            return ((this.ChannelNumber >= unit.MeterChannels.Count) || (this.ChannelNumber < 0)) ? null : unit.MeterChannels[this.ChannelNumber];
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                if (this.ChannelNumber < 0)
                {
                    message = "Please select a channel.";
                }
            }
            return string.IsNullOrEmpty(message);
        }
    }
}
