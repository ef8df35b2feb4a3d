using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the save log flowchart command.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.TakeLog)]
	public class TakeLogHelper : AsyncActionExecutionHelperBase<TakeLogSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public TakeLogHelper(IFlowchartObjectSettings settings)
			: base(settings as TakeLogSettings)
		{ }

		/// <summary>
		/// Executes the action of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// The state is set before the base runs the worker, so the flowchart shows ReadingData
			// while the log is being taken.
			MyState = ActiveFlowchartState.ReadingData;
			return base.Tick();
		}

		/// <summary>
		/// Builds the work to be done.
		/// </summary>
		/// <returns></returns>
		protected override AsyncWorkHandler<TakeLogSettings> CreateWorker()
		{
			// The worker is static and gets only the async state, so its errors are passed back
			// through state.LastError rather than through this helper's fields.
			return TakeLog;
		}

		/// <summary>
		/// Logs the telemetry of a unit that supports logging.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		private static ActionExecutionResult TakeLog(AsyncWorkState<TakeLogSettings> state)
		{
			IUnit unit = GetUnit(state.Settings);
			ActionExecutionResult returnValue = ActionExecutionResult.GotoPrimary;

			// A unit that cannot log is reported as an error instead of being skipped quietly.
			if (unit is ILoggableUnit loggableUnit)
			{
				// this unit supports logging - do our job
				try
				{
					// LogTelemetry may block while reading the log
					Logger.Instance.LogTelemetry(loggableUnit);
				}
				catch (LoggingException ex)
				{
					// Only a LoggingException is turned into an error result; any other exception
					// is not caught here.
					state.LastError = "Unable to take log on " + unit + ". " + ex.Message;
					returnValue = ActionExecutionResult.Error;
				}
			}
			else
			{
				// this unit does not support logging
				state.LastError = "Unable to take log on " + unit + ". This unit does not support logging.";
				returnValue = ActionExecutionResult.Error;
			}

			return returnValue;
		}
	}
}
