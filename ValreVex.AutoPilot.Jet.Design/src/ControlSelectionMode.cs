/*
 * Three selection modes; Normal is zero and so the default.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
	public enum ControlSelectionMode
	{
		Normal,
		Line,
		Path
	}
}
