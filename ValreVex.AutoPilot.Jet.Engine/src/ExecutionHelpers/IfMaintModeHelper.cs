/*
 * Condition helper for IfMaintMode objects that compares the site's MaintenanceMode flag with the
 * configured On or Off value. An unknown network or site raises SiteNotFoundException through
 * GetUnit.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfMaintMode)]
    public class IfMaintModeHelper : ConditionalEqualityOperatorExecutionHelper<IfMaintModeSettings>
    {
        public IfMaintModeHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfMaintModeSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(GetUnit(MySettings).MaintenanceMode,
                MySettings.Value == OffOn.On);
        }
    }
}
