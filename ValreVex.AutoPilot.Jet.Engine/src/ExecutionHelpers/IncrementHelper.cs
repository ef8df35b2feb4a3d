using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The helper class for an increment a numeric memory.
	/// </summary>
	[ExecutionHelper(FlowchartSettingsObjectType.Increment)]
	public class IncrementHelper : ExecutionHelperBase<IncrementSettings>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings"></param>
		public IncrementHelper(IFlowchartObjectSettings settings)
			: base(settings as IncrementSettings)
		{ }

		/// <summary>
		/// Executes this helper.
		/// </summary>
		/// <returns></returns>
		protected override ActionExecutionResult Tick()
		{
			// The memory is incremented on every execution; nothing here guards against repeats or
			// limits the range.
			MemoryVariableManager.Increment(MySettings.MemoryIndex);
			// The step always continues on the primary path.
			return ActionExecutionResult.GotoPrimary;
		}
	}
}
