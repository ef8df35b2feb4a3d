namespace ValreVex.AutoPilot.Jet.Engine
{
	/// <summary>
	/// What the flowchart is doing at this time.
	/// </summary>
	public enum ActiveFlowchartState
	{
			/// <summary>
			/// The values are set explicitly, so they keep their numbers if the order of members
			/// changes.
			/// </summary>
			Stopped = 0,
			Running = 1,
			Error = 2,
			Waiting = 3,
			Connecting = 4,
			ReadingData = 5,
	}
}
