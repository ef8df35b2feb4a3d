/*
 * Four connection sides; Top is zero and so the default.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
	public enum ControlConnectionSide
	{
		Top,
		Bottom,
		Left,
		Right
	}
}
