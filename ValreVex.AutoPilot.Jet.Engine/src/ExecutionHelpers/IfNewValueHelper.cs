/*
 * Condition helper for IfNewValue objects. It compares a meter channel's Value with the configured
 * Value through the inherited Evaluate, but only after a fresh reading is taken following a delay.
 * It uses the same sequence as the status version: a due time, a refresh, then waiting for an
 * update stamped at or after that due time. It returns Stay while waiting and Error once the
 * deadline passes.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfNewValue)]
    public class IfNewValueHelper : ConditionalEpsilonOperatorExecutionHelper<IfNewValueSettings>
    {
        private IMeterChannel m_channel;
        private IUnit m_unit;
        private DateTime m_timeout;
        private DateTime m_refreshDueDate;
        private bool m_refreshed;

        public IfNewValueHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfNewValueSettings)
        {
        }

        protected override ActionExecutionResult Tick()
        {
            var result = ActionExecutionResult.Stay;
            MyState = ActiveFlowchartState.ReadingData;
            if (FirstTick)
            {
                // With DataTimeout 5000 and NewValueDelay 2000, the refresh is requested 2 s after
                // the first tick. An Error follows if no update stamped after that point arrives
                // within 7 s of the first tick.
                m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout + JetEngine.Instance.NewValueDelay);
                m_refreshDueDate = DateTime.Now.AddMilliseconds(JetEngine.Instance.NewValueDelay);
                m_channel = GetMeterChannel(MySettings, MySettings.ChannelNumber);
                m_unit = GetUnit(MySettings);
            }

            if (m_refreshed)
            {
                if (m_channel.LastUpdate >= m_refreshDueDate)
                {
                    result = base.Tick();
                }
                else if (DateTime.Now > m_timeout)
                {
                    LastError = "Timeout waiting for " + m_channel + ".";
                    result = ActionExecutionResult.Error;
                }
            }
            else if (DateTime.Now >= m_refreshDueDate)
            {
                var realTime = m_channel as IRealTime;
                var refreshable = m_unit as IRefreshable;

                // The channel's own refresh is preferred. The unit-level RequestRefresh is used
                // only when the channel is not IRealTime.
                if (realTime != null)
                {
                    realTime.RefreshValue();
                }
                else if (refreshable != null)
                {
                    refreshable.RequestRefresh();
                }

                m_refreshed = true;
            }

            return result;
        }

        protected override bool Evaluate()
        {
            return Evaluate(m_channel.Value, MySettings.Value);
        }
    }
}
