using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that writes a meter channel limit with a value from -10000 to 10000.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetLimit, "Set Limit")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.Gsc | TargetSystems.ArcSolo)]
    public class SetLimitSettings : MeterChannelSettingsBase
    {
        [FlowchartObjectProperty(3, "Limit", FlowchartObjectPropertyType.MeterLimit)]
        public MeterLimit Limit { get; set; }

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.Double, -10000, 10000, "")]
        public double Value { get; set; }

        public SetLimitSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var channel = this.GetChannel();
            var channelString = channel != null ? channel.ToString() : "Channel " + (this.ChannelNumber + 1);
            string limitString = GetMeterLimitString(this.Limit);
            return string.Format(
                "Set {0} for {1} on {2} to {3}",
                limitString,
                channelString,
                this.GetSiteName(),
                this.Value);
        }
    }
}
