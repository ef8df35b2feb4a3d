/*
 * Command direction, written into the top two bits of bytes 2 and 3.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public enum CommandType
    {
        None,
        Lower,
        Raise
    }
}
