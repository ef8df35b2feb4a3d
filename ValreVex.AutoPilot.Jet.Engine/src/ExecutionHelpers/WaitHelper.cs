using ValreVex.AutoPilot.Jet.ObjectSettings;
using System;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the Wait command.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.Wait)]
	public class WaitHelper : ExecutionHelperBase<WaitSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public WaitHelper(IFlowchartObjectSettings settings) : base(settings as WaitSettings)
		{
			// The state is set in the constructor, so the step reports Waiting from the moment it
			// is created.
			MyState = ActiveFlowchartState.Waiting;
		}

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			if (FirstTick)
			{
				// The due time is fixed once, on the first tick; a duration of zero or less lets
				// the step finish on that same tick.
				m_dueDate = DateTime.Now.AddMilliseconds(MySettings.Duration);
			}

			if (DateTime.Now >= m_dueDate)
			{
				return ActionExecutionResult.GotoPrimary;
			}
			// Until the due time arrives, the step stays and is checked again on the next tick.
			return ActionExecutionResult.Stay;
		}

		/// <summary>
		/// The moment at which the timer should be done.
		/// </summary>
		private DateTime m_dueDate;
	}
}
