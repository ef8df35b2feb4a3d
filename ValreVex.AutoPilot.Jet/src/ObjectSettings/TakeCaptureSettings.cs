namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.TakeCapture, "Take Capture")]
    [SupportedRemoteControl(TargetSystems.ArcPlus)]
    public class TakeCaptureSettings : FlowchartObjectSettingsBase
    {
        public TakeCaptureSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return "Take capture";
        }
    }
}
