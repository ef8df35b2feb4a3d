/*
 * Compares two doubles under the configured operator after rounding both to four decimal places.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    
    public abstract class ConditionalEpsilonOperatorExecutionHelper<TSettings> : ConditionalExecutionHelper<TSettings>
        where TSettings : IFlowchartObjectSettings, ISupportsOperator {
        
        protected ConditionalEpsilonOperatorExecutionHelper(TSettings mySettings)
            : base(mySettings) {
        }

        protected bool Evaluate(double actual, double target) {
            bool result;
            // Scaling by 10000 and rounding makes tiny differences vanish: 1.00004 and 1.0 both
            // become 10000, so EqualTo holds and LessThan fails. Any operator other than the three
            // listed is treated as not-equal.
            long longActual = (long)Math.Round(actual * 10000);
            long longTarget = (long)Math.Round(target * 10000);
            switch(MySettings.Operator) {
                case FlowchartOperator.EqualTo:
                    result = longActual == longTarget;
                    break;
                case FlowchartOperator.LessThan:
                    result = longActual < longTarget;
                    break;
                case FlowchartOperator.GreaterThan:
                    result = longActual > longTarget;
                    break;
                default:
                    result = longActual != longTarget;
                    break;
            }
            return result;
        }
    }
}
