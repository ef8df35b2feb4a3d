using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>MacroExecutionList</c>
    /// </summary>
    public class MacroExecutionList : Packet
    {
        #region Public Properties

        /// <summary>
        /// Gets the running macros.
        /// </summary>
        /// <value>
        /// The running macros.
        /// </value>
        public IList<int> RunningMacros { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MacroExecutionList"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public MacroExecutionList(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            // The first byte is the count, followed by one byte per running macro number.
            int count = Payload[index++];

            RunningMacros = new List<int>();
            for (int i = 0; i < count; i++)
            {
                // Reading past the payload throws here when the count claims more entries than
                // were sent.
                RunningMacros.Add(Payload[index++]);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MacroExecutionList" /> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="runningMacros">The running macros.</param>
        public MacroExecutionList(PacketAddress address, IList<int> runningMacros)
            : base(PacketType.MacroExecutionList, address)
        {
            if (runningMacros == null)
            {
                // A null list is replaced with an empty one so that Count and GetBytes still work.
                runningMacros = new List<int>();
            }
            RunningMacros = runningMacros;
        }

        #endregion

        #region Object Methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [{1} macros running]", base.ToString(), RunningMacros.Count);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            // One count byte plus one byte per macro; more than 254 macros would wrap the byte
            // size and the count.
            SetDataSize(1 + RunningMacros.Count);
            int index = 0;
            Payload[index++] = (byte)RunningMacros.Count;
            for (int i = 0; i < RunningMacros.Count; i++)
            {
                // Macro numbers above 255 are truncated to their low byte.
                Payload[index++] = (byte)RunningMacros[i];
            }
            return base.GetBytes();
        }

        #endregion
    }
}
