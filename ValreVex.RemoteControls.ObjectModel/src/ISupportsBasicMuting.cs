/*
 * Reports whether an object is muted; ISupportsMuting adds mute and unmute calls.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsBasicMuting
    {
        bool IsMuted { get; }
    }
}
