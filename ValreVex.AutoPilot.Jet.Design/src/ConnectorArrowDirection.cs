/*
 * Four arrow directions; Down is zero and so the default.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
	public enum ConnectorArrowDirection
	{
		Down,
		Up,
		Right,
		Left
	}
}
