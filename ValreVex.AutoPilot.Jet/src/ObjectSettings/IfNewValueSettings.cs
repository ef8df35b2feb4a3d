using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Same settings as IfValueSettings, with only the description changed.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfNewValue, "If New Value")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class IfNewValueSettings : IfValueSettings
    {
        public IfNewValueSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            ValreVex.RemoteControls.ObjectModel.IMeterChannel channel = GetChannel();
            // When the channel is not found, it is shown by number counted from one.
            string label = (channel != null) ? channel.ToString() : "Channel " + (ChannelNumber + 1);

            return string.Format("If (new) {0} on {1} {2} {3}",
                label,
                GetSiteName(),
				GetOperatorString(Operator),
                Value);
        }
    }
}
