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
                // A TimerIndex outside the list gets a generic label.
                var channels = ((ArcPlusUnit) unit).TimerChannels;
                if(this.TimerIndex < 0 || this.TimerIndex >= channels.Count)
                    return string.Format("Reset Timer on {0}", GetSiteName());
                var channel = channels[this.TimerIndex];
                return string.Format("Reset {0} Timer on {1}", channel.Name, GetSiteName());
            }

            // Any unit that is not an ARC Plus, including a null unit, is shown this way.
            return "Invalid site";
        }
    }
}
