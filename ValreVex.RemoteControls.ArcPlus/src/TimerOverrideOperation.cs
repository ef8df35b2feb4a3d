/*
 * Timer override operations; None is zero and the default, and Reset is three.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum TimerOverrideOperation
	{
		None,
		Start,
		Stop,
		Reset
	}
}
