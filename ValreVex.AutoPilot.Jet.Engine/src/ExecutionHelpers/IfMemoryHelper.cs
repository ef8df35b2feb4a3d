/*
 * Condition helper for IfMemory objects. It reads the integer at the configured MemoryIndex from
 * MemoryVariableManager and compares it with the configured Value through the inherited two-value
 * Evaluate.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfMemory)]
    public class IfMemoryHelper : ConditionalOperatorExecutionHelper<IfMemorySettings, int>
    {
        public IfMemoryHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfMemorySettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(MemoryVariableManager.GetValue(MySettings.MemoryIndex),
                MySettings.Value);
        }
    }
}
