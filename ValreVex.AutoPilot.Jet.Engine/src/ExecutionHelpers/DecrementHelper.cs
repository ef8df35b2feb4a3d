/*
 * Lowers the memory variable at the settings' index through MemoryVariableManager, then continues
 * along the primary path.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    [ExecutionHelper(FlowchartSettingsObjectType.Decrement)]
    public class DecrementHelper : ExecutionHelperBase<DecrementSettings> {
        public DecrementHelper(IFlowchartObjectSettings settings)
            : base(settings as DecrementSettings) {
        }

        protected override ActionExecutionResult Tick() {
            MemoryVariableManager.Decrement(MySettings.MemoryIndex);
            return ActionExecutionResult.GotoPrimary;
        }
    }
}
