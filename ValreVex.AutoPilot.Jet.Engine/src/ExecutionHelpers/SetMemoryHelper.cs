using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for the set memory command.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.SetMemory)]
	public class SetMemoryHelper : ExecutionHelperBase<SetMemorySettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public SetMemoryHelper(IFlowchartObjectSettings settings) : base(settings as SetMemorySettings)
		{ }

		/// <summary>
		/// Executes the actions of this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// The memory is overwritten with the configured value, then the step always goes to
			// the primary path.
			MemoryVariableManager.SetValue(MySettings.MemoryIndex, MySettings.Value);
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
