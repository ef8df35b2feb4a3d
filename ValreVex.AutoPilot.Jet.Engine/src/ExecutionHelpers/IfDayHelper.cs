/*
 * Condition helper for IfDay objects that compares the local DayOfWeek of DateTime.Now with the
 * configured day through the inherited two-value Evaluate overload.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfDay)]
    public class IfDayHelper : ConditionalOperatorExecutionHelper<IfDaySettings, DayOfWeek>
    {
        public IfDayHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfDaySettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(DateTime.Now.DayOfWeek, MySettings.Value);
        }
    }
}
