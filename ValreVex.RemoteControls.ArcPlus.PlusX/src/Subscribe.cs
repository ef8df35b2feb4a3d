/*
 * Requests a subscription on a port, mapping each PlusX channel number to an aggregator channel
 * type and number. The layout is ID byte 'S', a two-byte port number, then 5-byte records of PlusX
 * channel, type byte and aggregator channel. These are held at matching indexes in the three
 * lists.
 */
using System;
using System.Collections.Generic;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	public sealed class Subscribe : Packet {
		public const char PacketId = 'S';

		public UInt16 PortNumber { get; private set; }
		public IList<UInt16> PlusXChannelNumbers { get; private set; }
		public IList<byte> AggregatorChannelTypes { get; private set; }
		public IList<UInt16> AggregatorChannelNumbers { get; private set; }

		public Subscribe(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }
			int x = 1;

			PortNumber = BitConverter.ToUInt16(buffer, x);
			x += 2;

			PlusXChannelNumbers = new List<UInt16>();
			AggregatorChannelTypes = new List<byte>();
			AggregatorChannelNumbers = new List<UInt16>();
			// Each pass reads 2 bytes, then 1, then 2, with the last step coming from the loop
			// header. With a 13-byte buffer, records start at 3 and 8, giving two entries.
			for (; x < buffer.Length; x += 2) {
				PlusXChannelNumbers.Add(BitConverter.ToUInt16(buffer, x));
				x += 2;
				AggregatorChannelTypes.Add(buffer[x++]);

				AggregatorChannelNumbers.Add(BitConverter.ToUInt16(buffer, x));
			}
		}

		public Subscribe(UInt16 portNumber, IList<UInt16> plusXChannelNumbers, IList<byte> aggregatorChannelTypes, IList<UInt16> aggregatorChannelNumbers) : base ('S') {
			PortNumber = portNumber;
			PlusXChannelNumbers = plusXChannelNumbers;
			AggregatorChannelTypes = aggregatorChannelTypes;
			AggregatorChannelNumbers = aggregatorChannelNumbers;
		}

		public override byte[] GetBytes() {
			// The buffer is sized from PlusXChannelNumbers, so the other lists must have at least
			// as many items.
			var buffer = new byte[3 + (PlusXChannelNumbers.Count * 5)];
			int x = 0;
			buffer[x++] = (byte)'S';

			BitConverter.GetBytes(PortNumber).CopyTo(buffer, x);
			x += 2;

			for (int i = 0; i < PlusXChannelNumbers.Count; ++i) {
				BitConverter.GetBytes(PlusXChannelNumbers[i]).CopyTo(buffer, x);
				x += 2;
				buffer[x++] = AggregatorChannelTypes[i];
				BitConverter.GetBytes(AggregatorChannelNumbers[i]).CopyTo(buffer, x);
				x += 2;
			}

			return buffer;
		}

		public override string ToString() {
			return "Subscribe to " + AggregatorChannelNumbers.Count + " channels";
		}
	}
}
