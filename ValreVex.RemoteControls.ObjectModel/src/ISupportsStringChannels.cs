/*
 * Exposes a channel collection of string channels for objects that have them.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsStringChannels
    {
        ChannelCollection<IStringChannel> StringChannels { get; }
    }
}
