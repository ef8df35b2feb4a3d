/*
 * Two line styles; Straight is zero and so the default.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
	public enum LineStyle
	{
		Straight,
		Routed
	}
}
