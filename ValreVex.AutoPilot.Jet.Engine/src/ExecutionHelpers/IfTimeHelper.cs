/*
 * Condition helper for IfTime objects. It compares the current time, passed through
 * JetTime.GetMinuteTime, with the configured time placed on today by JetTime.GetMinuteTimeToday,
 * using the inherited two-value Evaluate.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfTime)]
    public class IfTimeHelper : ConditionalOperatorExecutionHelper<IfTimeSettings, DateTime>
    {
        public IfTimeHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfTimeSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(JetTime.GetMinuteTime(DateTime.Now),
                JetTime.GetMinuteTimeToday(MySettings.Value));
        }
    }
}
