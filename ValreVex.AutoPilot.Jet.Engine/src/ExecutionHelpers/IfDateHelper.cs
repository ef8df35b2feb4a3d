/*
 * Condition helper for IfDate objects that compares today's date with the configured date. Both
 * sides are reduced to Date, so the time of day never affects the result.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfDate)]
    public class IfDateHelper : ConditionalOperatorExecutionHelper<IfDateSettings, DateTime>
    {
        public IfDateHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfDateSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(DateTime.Now.Date, MySettings.Value.Date);
        }
    }
}
