/*
 * Two graph scale choices; Minutes is zero and so is the enum's default value.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
    public enum GraphScale
    {
        Minutes,
        Hours,
    }
}
