/*
 * Condition helper for IfMacro objects that checks whether a site macro is running, but only once
 * the macro's data is recent enough. The first tick fixes a deadline and a freshness cutoff, and
 * asks a real-time macro to refresh. Each tick then returns Stay until the data is fresh, or
 * returns Error once the deadline passes.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfMacro)]
    public class IfMacroHelper : ConditionalEqualityOperatorExecutionHelper<IfMacroSettings>
    {
        private IMacro m_macro;
        private DateTime m_timeout;
        private DateTime m_maxAge;

        public IfMacroHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfMacroSettings)
        {
        }

        protected override ActionExecutionResult Tick()
        {
            var result = ActionExecutionResult.Stay;

            if (FirstTick)
            {
                m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout);
                // The cutoff lies MaximumValueAge seconds before the first tick. With 30, a macro
                // updated within those 30 seconds counts as fresh at once, without waiting for the
                // requested refresh.
                m_maxAge = DateTime.Now.AddSeconds(-JetEngine.Instance.MaximumValueAge);
                m_macro = GetMacro(MySettings, MySettings.MacroNumber);
                var realTime = m_macro as IRealTime;
                if (realTime != null)
                {
                    realTime.RefreshValue();
                }
            }

            if (m_macro.LastUpdate >= m_maxAge)
            {
                result = base.Tick();
            }
            else if (DateTime.Now > m_timeout)
            {
                LastError = "Timeout waiting for " + m_macro + ".";
                result = ActionExecutionResult.Error;
            }

            return result;
        }

        protected override bool Evaluate()
        {
            return Evaluate(m_macro.Running, MySettings.Value == OffOn.On);
        }
    }
}
