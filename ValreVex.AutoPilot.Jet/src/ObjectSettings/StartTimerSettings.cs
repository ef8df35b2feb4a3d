using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.StartTimer, "Start Timer")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class StartTimerSettings : TimerSettingsBase
    {
        public StartTimerSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var unit = GetUnit() as ArcPlusUnit;
            if (unit != null && this.TimerIndex >= 0 && this.TimerIndex < unit.TimerChannels.Count)
            {
                return string.Format("Start {0} Timer on {1}", unit.TimerChannels[this.TimerIndex].Name, GetSiteName());
            }

            return "Invalid site";
        }
    }
}
