/*
 * Condition helper for IfRelayState objects that compares a command channel's relay state with the
 * configured Off, Raised or Lowered value. The first tick fixes a deadline and a freshness cutoff,
 * and asks a real-time channel to refresh. Later ticks return Stay until the channel's LastUpdate
 * is no older than the cutoff, or return Error with LastError once the deadline passes.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfRelayState)]
    public class IfRelayStateHelper : ConditionalEqualityOperatorExecutionHelper<IfRelayStateSettings>
    {
        private ICommandChannel m_channel;
        private DateTime m_timeout;
        private DateTime m_maxAge;

        public IfRelayStateHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfRelayStateSettings)
        {
        }

        protected override ActionExecutionResult Tick()
        {
            var result = ActionExecutionResult.Stay;
            if (FirstTick)
            {
                m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout);
                m_maxAge = DateTime.Now.AddSeconds(-JetEngine.Instance.MaximumValueAge);
                m_channel = GetCommandChannel(MySettings, MySettings.ChannelNumber);
                var realTime = m_channel as IRealTime;
                if (realTime != null)
                {
                    realTime.RefreshValue();
                }
            }

            // Data already updated after the cutoff passes at once, so the comparison can run on
            // the very first tick without waiting for the requested refresh.
            if (m_channel.LastUpdate >= m_maxAge)
            {
                result = base.Tick();
            }
            else if (DateTime.Now > m_timeout)
            {
                LastError = "Timeout waiting for " + m_channel + ".";
                result = ActionExecutionResult.Error;
            }

            return result;
        }

        protected override bool Evaluate()
        {
            var result = false;
            // Each CommandRelayState maps to the matching RelayState, and Evaluate(true, match)
            // lets the inherited equality operator decide. A relay state outside these three cases
            // leaves result false without calling Evaluate.
            switch (m_channel.RelayState)
            {
                case CommandRelayState.Off:
                    result = Evaluate(true, MySettings.Value == RelayState.Off);
                    break;
                case CommandRelayState.Raised:
                    result = Evaluate(true, MySettings.Value == RelayState.Raised);
                    break;
                case CommandRelayState.Lowered:
                    result = Evaluate(true, MySettings.Value == RelayState.Lowered);
                    break;
            }

            return result;
        }
    }
}
