/*
 * Site identifier, packed into byte 0 bits 0-1 as a source and byte 2 bits 4-5 as a destination.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public enum SiteLetter
    {
        A,
        B,
        C,
        D
    }
}
