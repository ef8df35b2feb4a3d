using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    public abstract class ConditionalEqualityOperatorExecutionHelper<T> : ConditionalExecutionHelper<T>
        where T : IFlowchartObjectSettings, ISupportsEqualityOperator {
        
        protected ConditionalEqualityOperatorExecutionHelper(T mySettings)
            : base(mySettings) {
        }

        /// <summary>
        /// Equals is true when the two values match; any other operator means not equal.
        /// </summary>
        protected bool Evaluate(bool actual, bool target) {
            return MySettings.Operator == FlowchartEqualityOperator.Equals ? actual == target : actual != target;
        }
    }
}
