/*
 * None is zero, so an unset macro override operation defaults to None.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum MacroOverrideOperation
	{
		None,
		Start,
		Stop,
	}
}
