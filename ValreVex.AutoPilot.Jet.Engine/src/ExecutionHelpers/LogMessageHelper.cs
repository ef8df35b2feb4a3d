using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.AutoPilot.Logging;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the log message flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.LogMessage)]
	public class LogMessageHelper : ExecutionHelperBase<LogMessageSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public LogMessageHelper(IFlowchartObjectSettings settings) : base(settings as LogMessageSettings)
		{}

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// Units that keep their own event list record the message there, so it stays with that
			// unit's events.
			if (GetUnit(MySettings) is ISupportsEvents loggableUnit && loggableUnit.EventList != null)
			{
				loggableUnit.EventList.AddNewEvent(MySettings.Message, EventSeverity.Normal, EventCategory.User);
			}
			else
			{
				// Any other unit has its message wrapped in a temporary event list and written
				// straight to the database log.
				RemoteControlEvent rcEvent = new RemoteControlEvent(new EventList(GetUnit(MySettings)), MySettings.Message, EventSeverity.Normal, EventCategory.User);
				Logger.Instance.Databases.Log(new ArcEventLog(rcEvent));
			}
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
