/*
 * Condition helper for IfAlarm objects. It compares the site's uncleared alarm count with the
 * configured Count through the inherited two-value Evaluate, and an unknown site raises
 * SiteNotFoundException through GetUnit.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfAlarm)]
    public class IfAlarmHelper : ConditionalOperatorExecutionHelper<IfAlarmSettings, int>
    {
        public IfAlarmHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfAlarmSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(GetUnit(MySettings).AlarmList.UnclearedAlarmCount,
                MySettings.Count);
        }
    }
}
