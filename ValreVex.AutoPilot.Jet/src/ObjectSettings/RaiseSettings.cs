using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that pulses a command channel's raise side, optionally for a set duration.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Raise, "Raise")]
    public class RaiseSettings : CommandChannelSettingsBase
    {
        public RaiseSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var channel = GetChannel();
            string raiseLabel = channel != null ? channel.RaiseLabel : "Channel " + (this.ChannelNumber + 1);
            // Trim would throw if the channel's RaiseLabel were null.
            raiseLabel = raiseLabel.Trim();
            string durationString = this.Duration > 0.0 ? this.Duration + " second(s)" : "[default]";

            return string.Format("Raise {0} on {1}{2}",
                raiseLabel,
                this.GetSiteName(),
                this.UseDuration ? " for " + durationString : "");
        }
    }
}
