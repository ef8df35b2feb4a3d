/*
 * Carries a batch of channel readings as ID byte 'D' followed by 7-byte records: a channel-type
 * byte, a two-byte channel number and a four-byte float. The three lists hold the fields of each
 * record at matching indexes.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	public sealed class RealTimeData : Packet {
		public const char PacketId = 'D';

		public IList<byte> AggregatorChannelTypes { get; private set; }
		public IList<UInt16> AggregatorChannelNumber { get; private set; }
		public IList<float> Values { get; private set; }

		public RealTimeData(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }
			int x = 1;
			
			AggregatorChannelTypes = new List<byte>();
			AggregatorChannelNumber = new List<UInt16>();
			Values = new List<float>();

			// The loop body advances x by 3 and the loop step adds the 4 float bytes, so records
			// start at 1, 8, 15 and so on. A trailing partial record throws.
			for (; x < buffer.Length; x += 4) {
				AggregatorChannelTypes.Add(buffer[x++]);
				
				AggregatorChannelNumber.Add(BitConverter.ToUInt16(buffer, x));
				x += 2;
				
				Values.Add(BitConverter.ToSingle(buffer, x));
			}
		}

		public RealTimeData(IList<byte> aggregatorChannelTypes, IList<UInt16> aggregatorChannelNumbers, IList<float> values) : base ('D') {
			AggregatorChannelTypes = aggregatorChannelTypes;
			AggregatorChannelNumber = aggregatorChannelNumbers;
			Values = values;
		}

		public override byte[] GetBytes() {
			// The record count comes from Values, so the other two lists need at least as many
			// items.
			var buffer = new byte[1 + (7 * Values.Count)];
			int x = 0;
			buffer[x++] = (byte)'D';

			for (int i = 0; i < Values.Count; ++i) {
				buffer[x++] = AggregatorChannelTypes[i];
				BitConverter.GetBytes(AggregatorChannelNumber[i]).CopyTo(buffer, x);
				x += 2;
				BitConverter.GetBytes(Values[i]).CopyTo(buffer, x);
				x += 4;
			}

			return buffer;
		}

		public override string ToString() {
			return "Real-time update of " + Values.Count + " values";
		}
	}
}
