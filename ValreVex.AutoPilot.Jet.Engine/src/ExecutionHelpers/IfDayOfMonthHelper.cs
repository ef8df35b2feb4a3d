/*
 * Condition helper for IfDayOfMonth objects that compares the local day of the month, from 1 to
 * 31, with the configured integer through the inherited two-value Evaluate overload.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfDayOfMonth)]
    public class IfDayOfMonthHelper : ConditionalOperatorExecutionHelper<IfDayOfMonthSettings, int>
    {
        public IfDayOfMonthHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfDayOfMonthSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(DateTime.Now.Day, MySettings.Value);
        }
    }
}
