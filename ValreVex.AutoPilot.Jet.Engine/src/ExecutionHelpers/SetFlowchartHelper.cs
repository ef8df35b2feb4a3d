using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the Set command for flowcharts.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.SetFlowchart)]
	public class SetFlowchartHelper : ExecutionHelperBase<SetFlowchartSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public SetFlowchartHelper(IFlowchartObjectSettings settings) : base(settings as SetFlowchartSettings)
		{ }

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			IFlowchartInformation flowchart = GetFlowchart(MySettings);
			// Run and Stop are called only when the flowchart's state would actually change, so
			// setting a flowchart to its current state does nothing.
			if (MySettings.Value == OffOn.On && !flowchart.Running)
			{
				flowchart.Run();
			}
			else if (MySettings.Value == OffOn.Off && flowchart.Running)
			{
				flowchart.Stop();
			}
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
