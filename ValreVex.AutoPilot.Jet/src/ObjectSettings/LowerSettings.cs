using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that pulses a command channel's lower side, optionally for a set duration.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Lower, "Lower")]
    public class LowerSettings : CommandChannelSettingsBase
    {
        public LowerSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var channel = GetChannel();
            string lowerLabel = channel != null ? channel.LowerLabel : "Channel " + (this.ChannelNumber + 1);
            // Trim would throw if the channel's LowerLabel were null.
            lowerLabel = lowerLabel.Trim();
            // A duration of zero or less is shown as "[default]".
            string durationString = this.Duration > 0.0 ? this.Duration + " second(s)" : "[default]";

            return string.Format(
                "Lower {0} on {1}{2}",
                lowerLabel,
                this.GetSiteName(),
                this.UseDuration ? " for " + durationString : "");
        }
    }
}
