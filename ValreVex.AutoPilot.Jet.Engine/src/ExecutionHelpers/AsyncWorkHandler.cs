using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The work to be done asynchronously by a flowchart helper.
	/// </summary>
	public delegate ActionExecutionResult AsyncWorkHandler<T>(AsyncWorkState<T> settings) where T : IFlowchartObjectSettings;
}
