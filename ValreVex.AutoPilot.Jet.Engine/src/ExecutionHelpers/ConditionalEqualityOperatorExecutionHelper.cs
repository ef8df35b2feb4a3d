using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    public abstract class ConditionalEqualityOperatorExecutionHelper<T> : ConditionalExecutionHelper<T>
        where T : IFlowchartObjectSettings, ISupportsEqualityOperator {
        
        protected ConditionalEqualityOperatorExecutionHelper(T mySettings)
            : base(mySettings) {
        }

        /// <summary>
        /// The operator is not consulted. The result is true only when the two values match.
        /// </summary>
        protected bool Evaluate(bool actual, bool target) {
            return actual == target;
        }
    }
}
