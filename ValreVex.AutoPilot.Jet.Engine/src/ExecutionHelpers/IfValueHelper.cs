using System;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// Determines how to proceed based on a comparison between a channel's value and a setpoint.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.IfValue)]
	public class IfValueHelper : ConditionalEpsilonOperatorExecutionHelper<IfValueSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mySettings"></param>
		public IfValueHelper(IFlowchartObjectSettings mySettings) : base(mySettings as IfValueSettings)
		{ }

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			ActionExecutionResult returnValue = ActionExecutionResult.Stay;

			if (FirstTick)
			{
				// The timeout and the maximum age are both fixed on the first tick, so every later
				// tick measures against the moment this step began rather than against the current
				// time.
				m_timeout = DateTime.Now.AddMilliseconds(JetEngine.Instance.DataTimeout);
				// A reading counts as fresh only if it was updated after this cutoff; with a
				// maximum age of 30 seconds, a value from 31 seconds before the step started
				// forces a wait.
				m_maxAge = DateTime.Now.AddSeconds(-JetEngine.Instance.MaximumValueAge);
				m_channel = GetMeterChannel(MySettings, MySettings.ChannelNumber);
				if (m_channel is IRealTime realTimeChannel)
				{
					realTimeChannel.RefreshValue();
				}
				else
				{
					// A channel that cannot be refreshed is evaluated at once; the freshness check
					// below may then evaluate it a second time and overwrite this result.
					returnValue = base.Tick();
				}
			}

			// This check runs on every tick, including the first, so a channel that is already
			// fresh is compared without waiting.
			if (m_channel.LastUpdate >= m_maxAge)
			{
				returnValue = base.Tick();
			}
			else if (DateTime.Now > m_timeout)
			{
				LastError = "Timeout waiting for " + m_channel + ".";
				returnValue = ActionExecutionResult.Error;
			}

			return returnValue;
		}

		/// <summary>
		/// Performs the comparison of the channel value with the setpoint value.
		/// </summary>
		/// <returns></returns>
		protected override bool Evaluate()
		{
			// The current channel reading is compared with the setpoint stored in the settings.
			return Evaluate(m_channel.Value, MySettings.Value);
		}

		/// <summary>
		/// A link to the channel whose value is being checked.
		/// </summary>
		private IMeterChannel m_channel;

		/// <summary>
		/// The moment beyond which this operation should not be considered valid.
		/// </summary>
		private DateTime m_timeout;

		/// <summary>
		/// The moment before which this operation should not be considered valid.
		/// </summary>
		private DateTime m_maxAge;
	}
}
