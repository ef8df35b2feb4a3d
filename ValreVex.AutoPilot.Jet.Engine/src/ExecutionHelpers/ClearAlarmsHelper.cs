/*
 * Clears every alarm on the unit named by the settings, then continues along the primary path.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    [ExecutionHelper(FlowchartSettingsObjectType.ClearAlarms)]
    public class ClearAlarmsHelper : ExecutionHelperBase<ClearAlarmsSettings> {

        public ClearAlarmsHelper(IFlowchartObjectSettings settings)
            : base(settings as ClearAlarmsSettings) {
        }

        protected override ActionExecutionResult Tick() {
            var unit = GetUnit(MySettings);
            // A missing unit, a missing alarm list or a list that refuses clearing is skipped
            // silently and is not reported as an error.
            if (unit != null) {
                if(unit.AlarmList != null && unit.AlarmList.CanClearAlarms) {
                    unit.AlarmList.ClearAllAlarms();
                }
            }
            return ActionExecutionResult.GotoPrimary;
        }
    }
}
