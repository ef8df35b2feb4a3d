using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Base of all channels: the channel number on its unit, visibility and online state on top of
    /// the value tracking of <see cref="UnitValueProviderBase"/>.
    /// </summary>
    public abstract class ChannelBase : UnitValueProviderBase, IChannel
    {
        /// <summary>Zero based channel number relative to the unit.</summary>
        public int ChannelNumber { get; set; }

        /// <summary>Channels are visible unless a unit type hides them.</summary>
        public virtual bool Visible
        {
            get { return true; }
        }

        public abstract bool Online { get; set; }

        /// <summary>
        /// Raised whenever base channel data has been received from the unit.
        /// </summary>
        public event EventHandler<NewValueEventArgs> GetConfiguration;
    }
}
