/*
 * Condition helper for IfCalendarTime objects. It compares the current time, passed through
 * JetTime.GetMinuteTime, with the time that JetTime.GetCurrentCalendarTime returns for the
 * configured calendar and the settings' Value cast to FlowchartCalendarTime.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfCalendarTime)]
    public class IfCalendarTimeHelper : ConditionalOperatorExecutionHelper<IfCalendarTimeSettings, DateTime>
    {
        public IfCalendarTimeHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfCalendarTimeSettings)
        {
        }

        protected override bool Evaluate()
        {
            return Evaluate(JetTime.GetMinuteTime(DateTime.Now),
                JetTime.GetCurrentCalendarTime(MySettings.Calendar, (FlowchartCalendarTime)MySettings.Value));
        }
    }
}
