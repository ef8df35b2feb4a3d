/*
 * Compares two IComparable values of one type under the operator chosen in the settings.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    public abstract class ConditionalOperatorExecutionHelper<TSettings, TValue> : ConditionalExecutionHelper<TSettings>
        where TSettings : IFlowchartObjectSettings, ISupportsOperator
        where TValue : IComparable {
        protected ConditionalOperatorExecutionHelper(TSettings mySettings)
            : base(mySettings) {
        }

        /// <summary>
        /// The sign of actual.CompareTo(target) decides the answer: with actual 5 and target 3,
        /// CompareTo is positive, so GreaterThan is true and LessThan is false. Any operator other
        /// than the three listed means not-equal.
        /// </summary>
        protected bool Evaluate(TValue actual, TValue target) {
            bool result;
            switch (MySettings.Operator) {
                case FlowchartOperator.EqualTo:
                    result = actual.CompareTo(target) == 0;
                    break;
                case FlowchartOperator.LessThan:
                    result = actual.CompareTo(target) < 0;
                    break;
                case FlowchartOperator.GreaterThan:
                    result = actual.CompareTo(target) > 0;
                    break;
                default:
                    result = actual.CompareTo(target) != 0;
                    break;
            }
            return result;
        }
    }
}
