/*
 * Keyed collection of channels in which each item's key is its ChannelNumber.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class ChannelCollection<T>
        : ThreadSafeKeyedCollection<int, T>
        where T : IChannel
    {
        protected override int GetKeyForItem(T item)
        {
            return item.ChannelNumber;
        }
    }

}
