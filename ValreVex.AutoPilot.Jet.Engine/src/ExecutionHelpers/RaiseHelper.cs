using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the raise channel flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.Raise)]
	public class RaiseHelper : ExecutionHelperBase<RaiseSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public RaiseHelper(IFlowchartObjectSettings settings)
			: base(settings as RaiseSettings)
		{ }

		/// <summary>
		/// Executes the action of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// A single raise command is sent with no check of the outcome, and the step then
			// always goes to the primary path.
			GetCommandChannel(MySettings, MySettings.ChannelNumber).Raise();
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
