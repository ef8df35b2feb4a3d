/*
 * Condition helper for IfMonth objects. It casts the current month number, 1 to 12, to
 * MonthOfTheYear, so month 3 becomes the member whose value is 3, and compares it with the
 * configured month.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfMonth)]
    public class IfMonthHelper : ConditionalOperatorExecutionHelper<IfMonthSettings, MonthOfTheYear>
    {
        public IfMonthHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfMonthSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate((MonthOfTheYear)DateTime.Now.Month, MySettings.Value);
        }
    }
}
