using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Base channel type, allows for indexed access but not much beyond that.
    /// <para>Note that number may be a cascaded channel.</para>
    /// </summary>
    public interface IChannel : IUnitValueProvider
    {
        /// <summary>Zero Based Channel Number relative to the underlying unit platform.</summary>
        int ChannelNumber { get; set; }

        /// <summary>
        /// Visible property
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// True if the channel is online, false otherwise.
        /// </summary>
        bool Online { get; }

        /// <summary>
        /// Raised whenever base channel data has been received from the unit.
        /// </summary>
        event EventHandler<NewValueEventArgs> GetConfiguration;
    }
}
