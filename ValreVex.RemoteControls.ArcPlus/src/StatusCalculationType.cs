/*
 * Normal is zero and therefore the default value; Average is one.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum StatusCalculationType
	{
		Normal,
		Average
	}
}
