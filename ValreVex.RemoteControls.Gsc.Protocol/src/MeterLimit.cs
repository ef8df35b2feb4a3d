/*
 * Which of two upper and two lower meter limits applies, or none.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
	public enum MeterLimit
	{
		None,
		FirstUpperLimit,
		FirstLowerLimit,
		SecondUpperLimit,
		SecondLowerLimit
	}
}
