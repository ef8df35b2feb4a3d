using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that mutes or unmutes an input channel of either the status or the meter type.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetMute, "Set Mute")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.Gsc | TargetSystems.ArcSolo)]
    public class SetMuteSettings : ChannelSettingsBase, ISelectableInputChannelType
    {
        /// <summary>
        /// The channel type comes before the channel number, so the number must be read against the
        /// chosen type.
        /// </summary>
        [FlowchartObjectProperty(2, "Channel type", FlowchartObjectPropertyType.InputChannelType)]
        public InputChannelType ChannelType { get; set; }

        /// <summary>
        /// The same number refers to different channels depending on ChannelType, and GetChannel
        /// switches on that type.
        /// </summary>
        [FlowchartObjectProperty(3, "Channel", FlowchartObjectPropertyType.InputChannel)]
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

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.MuteState)]
        public MuteState Value { get; set; }

        public override string GetDescription()
        {
            var channel = GetChannel();
            // The fallback label uses the enum name and a one-based number, for example "Meter
            // channel 3".
            var channelString = channel != null ? channel.ToString() : string.Format("{0} channel {1}", ChannelType, (ChannelNumber + 1));
            string instructionString = this.Value == MuteState.Mute ? "Mute" : "Unmute";

            return string.Format("{0} {1} on {2}", instructionString, channelString, this.GetSiteName());
        }

        public SetMuteSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        /// <summary>
        /// Only the Status and Meter types resolve a channel; any other type, a missing unit or an
        /// out-of-range index gives null.
        /// </summary>
        public IChannel GetChannel()
        {
            var unit = GetUnit();
            IChannel channel = null;
            if (unit != null)
            {
                switch (this.ChannelType)
                {
                    case InputChannelType.Status:
                        if (unit.StatusChannels != null && this.ChannelNumber < unit.StatusChannels.Count && this.ChannelNumber >= 0)
                        {
                            channel = unit.StatusChannels[this.ChannelNumber];
                        }
                        break;

                    case InputChannelType.Meter:
                        if (unit.MeterChannels != null && this.ChannelNumber < unit.MeterChannels.Count && this.ChannelNumber >= 0)
                        {
                            channel = unit.MeterChannels[this.ChannelNumber];
                        }
                        break;

                    default:
                        break;
                }
            }
            return channel;
        }

        /// <summary>
        /// Only checks that a channel was picked, not that the index exists for the chosen type.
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
