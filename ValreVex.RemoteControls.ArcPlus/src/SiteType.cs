/*
 * Invalid takes zero, so a default SiteType is Invalid; Arc16 is three.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum SiteType
	{
		Invalid,
		LocalArcPlus,
		RemoteArcPlus,
		Arc16
	}
}
