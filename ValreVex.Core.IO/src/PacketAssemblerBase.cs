using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Base for building packets from received byte chunks. Subclasses implement ReadData and Reset
    /// and raise PacketAssembled or BadPacketReceived. Nothing here changes GarbageBytes.
    /// </summary>
    public abstract class PacketAssemblerBase : IPacketAssembler
    {
        #region Properties
        public long GarbageBytes
        {
            get;
            set;
        }
        #endregion

        #region Events

        public event EventHandler<PacketAssembledEventArgs> PacketAssembled;

        public event EventHandler<PacketAssembledEventArgs> BadPacketReceived;
        #endregion

        #region Event callers

        /// <summary>
        /// Raises the <see cref="E:PacketAssembled"/> event.
        /// </summary>
        protected void OnPacketAssembled(PacketAssembledEventArgs e)
        {
            if (PacketAssembled != null)
            {
                PacketAssembled(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:BadPacketReceived"/> event.
        /// </summary>
        protected void OnBadPacketReceived(PacketAssembledEventArgs e)
        {
            if (BadPacketReceived != null)
            {
                BadPacketReceived(this, e);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public abstract void ReadData(byte[] data);
        #endregion

        #region Constructor
        protected PacketAssemblerBase()
        {
        }
        #endregion
    }

    public class PacketAssembledEventArgs : EventArgs
    {
        #region Member Variables
        // Tried to make this more efficient and so instead of assigning a new array
        // every time it is accessed I'll just clone it when they "get" it.
        private byte[] m_buffer;
        #endregion

        /// <summary>
        /// The constructor keeps the caller's array by reference. Every GetBuffer call goes through
        /// FastArray.CloneBuffer instead of storing a copy once.
        /// </summary>
        public byte[] GetBuffer()
        {
            return FastArray.CloneBuffer(m_buffer);
        }

        public PacketAssembledEventArgs(byte[] buffer)
        {
            m_buffer = buffer;
        }
    }
}
