namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
	/// <summary>
	/// The valid results of flowchart operations.
	/// </summary>
	public enum ActionExecutionResult
	{
			/// <summary>
			/// Stay keeps the current step active so it runs again on the next cycle.
			/// </summary>
			Stay,
			GotoPrimary,
			/// <summary>
			/// GotoAlternate picks the second path, as the conditional helpers do when their
			/// condition is false.
			/// </summary>
			GotoAlternate,
			Error
	}

	/// <summary>
	/// Work units for a flowchart object. Helper classes must implement this interface in order for the Execute command to work.
	/// </summary>
	public interface IExecutionHelper
	{
		/// <summary>
		/// What state this helper is in.
		/// </summary>
		ActiveFlowchartState MyState { get; }

		/// <summary>
		/// The most recent error on this helper.
		/// </summary>
		string LastError { get; }

		/// <summary>
		/// Executes one cycle of this helper.
		/// </summary>
		ActionExecutionResult Run();
	}
}
