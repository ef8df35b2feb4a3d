using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Condition step that compares a command channel's relay state against a chosen value, either
    /// equal or not equal.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfRelayState, "If Relay State")]
    public class IfRelayStateSettings : ChannelSettingsBase, ISupportsEqualityOperator
    {
        /// <summary>
        /// Hides the base property only to attach the command-channel picker metadata, and the
        /// value is stored in the base.
        /// </summary>
        [FlowchartObjectProperty(2, "Channel", FlowchartObjectPropertyType.CommandChannel)]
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

        [FlowchartObjectProperty(3, "Operator", FlowchartObjectPropertyType.EqualityOperator)]
        public FlowchartEqualityOperator Operator { get; set; }

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.RelayState)]
        public RelayState Value { get; set; }

        /// <summary>
        /// Returns null when the unit is missing, has no command channels, or the zero-based index
        /// falls outside the list.
        /// </summary>
        public ICommandChannel GetChannel()
        {
            var unit = GetUnit();
            if (unit == null || unit.CommandChannels == null || this.ChannelNumber >= unit.CommandChannels.Count || this.ChannelNumber < 0)
            {
                return null;
            }
            return unit.CommandChannels[this.ChannelNumber];
        }

        public override string GetDescription()
        {
            var channel = this.GetChannel();
            // Without a resolved channel the fallback label is one-based, so index 0 reads
            // "Channel 1".
            string channelString = channel != null ? channel.ToString() : "Channel " + (this.ChannelNumber + 1);
            return string.Format(
                "If {0} on {1} {2} {3}",
                channelString,
                this.GetSiteName(),
                GetEqualityOperatorString(this.Operator),
                GetRelayStateString(this.Value));
        }

        public IfRelayStateSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        /// <summary>
        /// Base errors take precedence; a negative index means no channel was picked.
        /// </summary>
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
