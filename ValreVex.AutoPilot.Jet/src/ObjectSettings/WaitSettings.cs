namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Wait, "Wait")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlus | TargetSystems.ArcSolo)]
    public class WaitSettings : FlowchartObjectSettingsBase
    {
        /// <summary>How long to wait, in milliseconds.</summary>
        [FlowchartObjectProperty(0, "Duration", FlowchartObjectPropertyType.Integer, 0, int.MaxValue, "ms")]
        public int Duration { get; set; }

        public WaitSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format("Wait {0} second(s)", this.Duration / 1000.0);
        }
    }
}
