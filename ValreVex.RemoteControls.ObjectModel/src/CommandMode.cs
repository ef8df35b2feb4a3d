/*
 * The two modes a command channel's Mode property can take.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public enum CommandMode
    {
        Momentary,
        Latching
    }
}
