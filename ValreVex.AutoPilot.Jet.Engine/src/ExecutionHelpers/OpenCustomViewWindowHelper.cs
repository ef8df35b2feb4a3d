using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the open window command.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.OpenCustomViewWindow)]
	public class OpenCustomViewWindowHelper : ExecutionHelperBase<OpenCustomViewWindowSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public OpenCustomViewWindowHelper(IFlowchartObjectSettings settings)
			: base(settings as OpenCustomViewWindowSettings)
		{ }

		/// <summary>
		/// Executes the action of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// The true argument makes the stored top, left, width and height apply to the window.
			JetEngine.Instance.CustomViewDisplayer.DisplayCustomView(MySettings.CustomViewFile, MySettings.WindowState, true, MySettings.Top, MySettings.Left, MySettings.Width, MySettings.Height);
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
