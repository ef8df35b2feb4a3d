using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that resets a timer channel on an ARC Plus unit.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.ResetTimer, "Reset Timer")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class ResetTimerSettings : TimerSettingsBase
    {
        public ResetTimerSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var unit = GetUnit();
            if(unit is ArcPlusUnit)
            {
                // TimerIndex is used directly as the index, so a value outside the list would
                // throw here.
                var channel = ((ArcPlusUnit) unit).TimerChannels[this.TimerIndex];
                return string.Format("Reset {0} Timer on {1}", channel.Name, GetSiteName());
            }

            // Any unit that is not an ARC Plus, including a null unit, is shown this way.
            return "Invalid site";
        }
    }
}
