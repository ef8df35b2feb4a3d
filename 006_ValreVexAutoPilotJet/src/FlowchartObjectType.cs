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
		Comment
	}
}
