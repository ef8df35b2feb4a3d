using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.StopTimer, "Stop Timer")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class StopTimerSettings : TimerSettingsBase
    {
        public StopTimerSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var unit = GetUnit() as ArcPlusUnit;
            if (unit != null && this.TimerIndex >= 0 && this.TimerIndex < unit.TimerChannels.Count)
            {
                return string.Format("Stop {0} Timer on {1}", unit.TimerChannels[this.TimerIndex].Name, GetSiteName());
            }

            return "Invalid site";
        }
    }
}
