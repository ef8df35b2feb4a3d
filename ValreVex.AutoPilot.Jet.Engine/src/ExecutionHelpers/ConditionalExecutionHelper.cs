/*
 * Base for condition steps: Tick calls the subclass's Evaluate and picks the next path from its
 * answer.
 */
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    public abstract class ConditionalExecutionHelper<T> : ExecutionHelperBase<T> where T : IFlowchartObjectSettings {
        protected ConditionalExecutionHelper(T mySettings)
            : base(mySettings) {
        }

        protected abstract bool Evaluate();

        protected override ActionExecutionResult Tick() {
            // False follows the primary path, true the alternate one.
            if (!Evaluate()) {
                return ActionExecutionResult.GotoPrimary;
            }
            return ActionExecutionResult.GotoAlternate;
        }
    }
}
