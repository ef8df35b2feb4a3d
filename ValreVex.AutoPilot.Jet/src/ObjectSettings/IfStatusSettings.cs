using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Condition step on an on/off status channel, showing the channel's own on and off labels.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfStatus, "If Status")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3| TargetSystems.ArcSolo)]
    public class IfStatusSettings : StatusChannelSettingsBase, ISupportsEqualityOperator
    {
        [FlowchartObjectProperty(3, "Operator", FlowchartObjectPropertyType.EqualityOperator)]
        public FlowchartEqualityOperator Operator { get; set; }

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public IfStatusSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var channel = this.GetChannel();
            string onString = channel != null ? channel.LabelOn : "Channel " + (this.ChannelNumber + 1) + " On";
            string offString = channel != null ? channel.LabelOff : "Channel " + (this.ChannelNumber + 1) + " Off";

            // The slash is dropped if either label is empty, so "Off/On" never becomes "/On".
            string separator = string.IsNullOrEmpty(onString) || string.IsNullOrEmpty(offString) ? "" : "/";
            string operatorString = this.Operator == FlowchartEqualityOperator.Equal ? "=" : "<>";
            string valueString = this.Value == OffOn.On ? onString : offString;

            return string.Format(
                "If {0} {1}{2}{3} {4} {5}",
                this.GetSiteName(),
                offString,
                separator,
                onString,
                operatorString,
                valueString);
        }
    }
}
