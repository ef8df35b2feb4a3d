/*
 * On the first tick this fixes a deadline and a freshness cut-off, looks up the status channel and
 * asks it for a new value if it can. Later ticks reuse those fixed times, defer to base.Tick once
 * the channel's last update is recent enough, and Evaluate compares the channel's value with the
 * setting.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    /// <summary>
    /// Accepts a status value updated within MaximumValueAge, and waits up to DataTimeout for one
    /// after asking for a refresh.
    /// </summary>
    [ExecutionHelper(FlowchartSettingsObjectType.IfStatus)]
    public class IfStatusHelper : ConditionalEqualityOperatorExecutionHelper<IfStatusSettings>
    {
        private IStatusChannel m_channel;
        private DateTime m_timeout;
        private DateTime m_maxAge;

        public IfStatusHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfStatusSettings)
        {
        }

        protected override ActionExecutionResult Tick()
        {
            var result = ActionExecutionResult.Stay;
            if (FirstTick)
            {
                // DataTimeout is added as milliseconds while MaximumValueAge is subtracted as
                // seconds.
                m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout);
                // Any update at or after this point counts, e.g. a MaximumValueAge of 60 accepts
                // values updated up to a minute before the first tick.
                m_maxAge = DateTime.Now.AddSeconds(-JetEngine.Instance.MaximumValueAge);
                m_channel = GetStatusChannel(MySettings, MySettings.ChannelNumber);
                // Channels without IRealTime get no refresh request, so they pass only if their
                // cached value is already recent or an update arrives before the deadline.
                var realTime = m_channel as IRealTime;
                if (realTime != null)
                {
                    realTime.RefreshValue();
                }
            }

            // Until this holds or the timeout passes, Stay keeps the flowchart on this step.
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
            // Any setting other than On becomes false before the comparison.
            return Evaluate(m_channel.Value, MySettings.Value == OffOn.On);
        }
    }
}
