/*
 * Condition helper for IfFlowchart objects that compares whether the flowchart at the configured
 * path is running with an On or Off setting. GetFlowchart throws FlowchartNotFoundException when
 * the path resolves to nothing.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfFlowchart)]
    public class IfFlowchartHelper : ConditionalEqualityOperatorExecutionHelper<IfFlowchartSettings>
    {
        public IfFlowchartHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfFlowchartSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(GetFlowchart(MySettings).Running, MySettings.Value == OffOn.On);
        }
    }
}
