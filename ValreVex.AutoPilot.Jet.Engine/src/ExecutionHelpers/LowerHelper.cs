using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the lower channel flowchart item.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.Lower)]
	public class LowerHelper : ExecutionHelperBase<LowerSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public LowerHelper(IFlowchartObjectSettings settings)
			: base(settings as LowerSettings)
		{ }

		/// <summary>
		/// Executes the action of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// A single lower command is sent with no check of the outcome, and the step then
			// always goes to the primary path.
			GetCommandChannel(MySettings, MySettings.ChannelNumber).Lower();
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
