using System;

namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// Data for the virtual channel engine's events: the virtual channel concerned.
    /// </summary>
    public class VirtualChannelEventArgs : EventArgs
    {
        public IVirtualChannel VirtualChannel { get; private set; }

        public VirtualChannelEventArgs(IVirtualChannel virtualChannel)
        {
            VirtualChannel = virtualChannel;
        }
    }
}
