/*
 * Two length modes; Normal is 0, so default(PidLength) reads as Normal.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
    public enum PidLength
    {
        Normal = 0,
        RealTime = 1
    }
}
