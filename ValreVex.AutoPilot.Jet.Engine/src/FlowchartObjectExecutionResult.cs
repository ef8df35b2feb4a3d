namespace ValreVex.AutoPilot.Jet.Engine
{
	/// <summary>
	/// The outcome of executing a single flowchart object.
	/// </summary>
	internal enum FlowchartObjectExecutionResult
	{
			/// <summary>
			/// The values are set explicitly, so they keep their numbers if the order of members
			/// changes.
			/// </summary>
			Stay = 0,
			Move = 1,
			Finished = 2,
			Error = 3,
	}
}
