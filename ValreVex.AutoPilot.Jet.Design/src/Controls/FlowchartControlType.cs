/*
 * Eight flowchart control kinds; None is zero and so the default.
 */
namespace ValreVex.AutoPilot.Jet.Design.Controls
{
	public enum FlowchartControlType
	{
		None,
		Start,
		End,
		Action,
		Conditional,
		Junction,
		LineJoint,
		Comment
	}
}
