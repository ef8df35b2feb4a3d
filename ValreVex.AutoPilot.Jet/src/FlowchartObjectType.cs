namespace ValreVex.AutoPilot.Jet
{
	/// <summary>
	/// The kinds of shape a flowchart line can have.
	/// </summary>
	public enum FlowchartObjectType
	{
		Invalid,
		Start,
		End,
		Action,
		Conditional,
		Goto,
		Junction,
		Comment,

		// Other names the Jet engine uses for the objects above.
		GotoNext = Start,
		JumpToStep = Goto,
		JumpToGroup = Junction,
		EndProgram = End,
		Condition = Conditional
	}
}
