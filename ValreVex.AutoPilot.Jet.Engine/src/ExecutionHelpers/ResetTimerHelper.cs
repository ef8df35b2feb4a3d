using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the reset timer flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.ResetTimer)]
	public class ResetTimerHelper : ExecutionHelperBase<ResetTimerSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mySettings"></param>
		public ResetTimerHelper(IFlowchartObjectSettings mySettings) : base(mySettings as ResetTimerSettings)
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
				unit.TimerChannels[MySettings.TimerIndex].Reset();
			}
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
