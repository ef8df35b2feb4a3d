using System;
using System.Collections.Generic;

using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>NetworkConfiguration</c>
    /// </summary>
    public class NetworkConfiguration : Packet
    {
        /// <summary>
        /// The unit count
        /// </summary>
        public const int UnitCount = 24;

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>
        /// The units.
        /// </value>
        public bool[] Units { get; private set; }


        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public NetworkConfigurationSource Source { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConfiguration"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public NetworkConfiguration(byte[] buffer)
            : base(buffer)
        {
            // 24 unit flags are packed into three bytes, least significant bit first: unit 10 is
            // bit 2 of byte 1.
            Units = new bool[UnitCount];

            int i;
            for (i = 0; i < 3; i++)
            {
                for (int bit = 0; bit < 8; bit++)
                {
                    Units[i * 8 + bit] = Convert.ToBoolean((Payload[i] >> bit) & 1);
                }
            }

            // A source byte is only read when the payload is exactly four bytes long; otherwise it
            // defaults to zero.
            Source = (NetworkConfigurationSource)(Payload.Length == 4 ? Payload[i] : 0);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConfiguration" /> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="units">The units.</param>
        /// <param name="source">The source.</param>
        /// <exception cref="System.ArgumentNullException">units</exception>
        /// <exception cref="System.ArgumentException">Invalid units array length</exception>
        public NetworkConfiguration(PacketAddress address, bool[] units, NetworkConfigurationSource source)
            : base(PacketType.NetworkConfiguration, address)
        {
            if (units == null)
            {
                throw new ArgumentNullException("units");
            }
            // Exactly 24 flags are required so that GetBytes fills all three bytes.
            if (units.Length != UnitCount)
            {
                throw new ArgumentException("Invalid units array length", "units");
            }
            // The array is copied so that later changes by the caller do not alter the packet.
            Units = FastArray.Clone<bool>(units);
            Source = source;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", base.ToString(), Source);
        }

        /// <summary>
        /// Gets the affected units.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetAffectedUnits()
        {
            List<int> indexes = new List<int>();
            for (int i = 0; i < Units.Length; i++)
            {
                if (Units[i])
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            // Three flag bytes plus one source byte; the new payload starts zeroed, so adding each
            // bit works as setting it.
            SetDataSize(4);

            for (int i = 0; i < UnitCount; i++)
            {
                int unitByte = (i / 8);
                int unitBit = (i % 8);
                if (Units[i])
                {
                    Payload[unitByte] += (byte)(1 << unitBit);
                }
            }

            // The source always takes the last byte, index 3.
            Payload[Payload.Length - 1] = (byte)Source;

            return base.GetBytes();
        }
    }
}
