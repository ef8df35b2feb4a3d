using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	/// <summary>
	/// Condition comparing a meter channel reading against a number from -10000 to 10000.
	/// </summary>
	[FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfValue, "If Value")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.ArcSolo)]
    public class IfValueSettings : MeterChannelSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(3, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.Double, -10000, 10000, "")]
        public double Value { get; set; }

        public IfValueSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var channel = this.GetChannel();
            var channelString = channel != null ? channel.ToString() : "Channel " + (this.ChannelNumber + 1);
            return string.Format(
                "If {0} on {1} {2} {3}",
                channelString,
                this.GetSiteName(),
                GetOperatorString(this.Operator),
                this.Value);
        }
    }
}
