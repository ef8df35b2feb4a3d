using System;

namespace ValreVex.RemoteControls.ObjectModel.Channels
{
    /// <summary>
    /// Channels are created on first access through the indexer rather than up front. Each new
    /// channel is bound to the owning unit.
    /// </summary>
    public class DynamicChannelCollection<TChan, TUnit> : ChannelCollection<TChan>
        where TChan : Channel<TUnit>, new()
        where TUnit : IUnit
    {
        private int maxChannel;
        private TUnit unit;

        public TChan this[int key]
        {
            // A writer lock is taken even for reads, so the check for an existing channel and the
            // insert happen together and two callers cannot both create the same channel.
            get
            {
                // Writer lock
                using (CreateWriterLock())
                {
                    // Validate channel number
                    if (key >= maxChannel)
                    {
                        // Keys at or above maxChannel are rejected, so the collection never grows
                        // beyond the unit's channel range.
                        throw new ArgumentException("key");
                    }

                    // Determine wether or not the channel exists already
                    if (Contains(key))
                    {
                        return base[key];
                    }

                    // Create the channel and add it to the collection
                    var chan = new TChan();
                    // The unit is attached before the channel is inserted, so no caller can see a
                    // channel that has no unit.
                    chan.SetMyUnit(unit);
                    InsertItem(key, chan);
                    return chan;
                }
            }
        }

        /// <summary>
        /// Create a new DynamicChannelCollection with the specified maxChannel.
        /// </summary>
        public DynamicChannelCollection(TUnit unit, int maxChannel)
        {
            this.unit = unit;
            this.maxChannel = maxChannel;
        }
    }
}
