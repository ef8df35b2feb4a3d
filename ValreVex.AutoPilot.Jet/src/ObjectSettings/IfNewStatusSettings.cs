using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Same settings as IfStatusSettings, with only the description changed.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfNewStatus, "If New Status")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class IfNewStatusSettings : IfStatusSettings
    {
        public IfNewStatusSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            IStatusChannel channel = GetChannel();
            // Without a channel, labels numbered from one are made up, for example "Channel 1 On".
            string onLabel = channel != null ? channel.LabelOn : "Channel " + (ChannelNumber + 1) + " On";
            string offLabel = channel != null ? channel.LabelOff : "Channel " + (ChannelNumber + 1) + " Off";

            // The slash is dropped when either label is empty, to avoid a lone "/".
            string slash = ((string.IsNullOrEmpty(onLabel) == true) || (string.IsNullOrEmpty(offLabel) == true)) ? "" : "/";
            // Any operator other than Equals is shown as "<>".
            string op = (Operator == FlowchartEqualityOperator.Equals) ? "=" : "<>";
            string stateLabel = (Value == OffOn.On) ? onLabel : offLabel;

            return string.Format("If (new) {0} {1}{2}{3} {4} {5}", GetSiteName(), offLabel, slash, onLabel, op, stateLabel);
        }
    }
}
