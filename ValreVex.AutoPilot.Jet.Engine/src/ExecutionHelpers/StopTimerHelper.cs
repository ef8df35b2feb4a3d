using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the stop timer flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.StopTimer)]
	public class StopTimerHelper : ExecutionHelperBase<StopTimerSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mySettings"></param>
		public StopTimerHelper(IFlowchartObjectSettings mySettings) : base(mySettings as StopTimerSettings)
		{}

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// Only ArcPlus units have timer channels; on any other unit the step does nothing and
			// still goes to the primary path.
			if (GetUnit(MySettings) is ArcPlusUnit unit)
			{
				unit.TimerChannels[MySettings.TimerIndex].Stop();
			}
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
