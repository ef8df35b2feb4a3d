/*
 * Condition helper for IfNewStatus objects. It waits for a status channel reading taken after a
 * delay, then compares the channel's Value with the configured On or Off. The first tick fixes a
 * refresh due time NewValueDelay ms ahead, and a deadline DataTimeout ms beyond that. Once the due
 * time passes, it refreshes the channel, or else the whole unit. It then returns Stay until an
 * update at or after the due time arrives, or returns Error with LastError after the deadline.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [ExecutionHelper(FlowchartSettingsObjectType.IfNewStatus)]
    public class IfNewStatusHelper : ConditionalEqualityOperatorExecutionHelper<IfNewStatusSettings>
    {
        private IStatusChannel m_channel;
        private IUnit m_unit;
        private DateTime m_timeout;
        private DateTime m_refreshDueDate;
        private bool m_refreshed;

        public IfNewStatusHelper(IFlowchartObjectSettings mySettings)
            : base(mySettings as IfNewStatusSettings)
        {
        }

        protected override ActionExecutionResult Tick()
        {
            var result = ActionExecutionResult.Stay;
            // The state is set on every tick, including the tick that finally evaluates the
            // condition.
            MyState = ActiveFlowchartState.ReadingData;
            if (FirstTick)
            {
                m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout + JetEngine.Instance.NewValueDelay);
                m_refreshDueDate = DateTime.Now.AddMilliseconds(JetEngine.Instance.NewValueDelay);
                m_channel = GetStatusChannel(MySettings, MySettings.ChannelNumber);
                m_unit = GetUnit(MySettings);
            }

            if (m_refreshed)
            {
                // Only an update stamped at or after the due time counts. With a 500 ms delay, a
                // value read during those first 500 ms is never used.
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

                if (realTime != null)
                {
                    realTime.RefreshValue();
                }
                else if (refreshable != null)
                {
                    refreshable.RequestRefresh();
                }

                // This is set even when neither the channel nor the unit supports refreshing; the
                // helper then waits for an update it never requested.
                m_refreshed = true;
            }

            return result;
        }

        protected override bool Evaluate()
        {
            return Evaluate(m_channel.Value, MySettings.Value == OffOn.On);
        }
    }
}
