namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.TakeLog, "Take Log")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class TakeLogSettings : SiteSettingsBase
    {
        public TakeLogSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format("Take log on {0}", GetSiteName());
        }
    }
}
