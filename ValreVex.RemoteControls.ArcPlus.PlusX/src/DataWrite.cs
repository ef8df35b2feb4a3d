/*
 * Represents a command to raise or lower a channel with a float value, serialized as a fixed
 * 8-byte packet: ID byte 'A'-style type byte 'W', a command byte, a two-byte channel number and a
 * four-byte float, both in the byte order BitConverter uses on the running machine.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {

	public enum CommandType {
		None,
		Raise,
		Lower,
	}

	public sealed class DataWrite : Packet {
		public const char PacketId = 'W';

		public CommandType CommandType { get; private set; }
		public UInt16 ChannelNumber { get; private set; }
		public float Value { get; private set; }

		/// <summary>
		/// Fields are read at the fixed offsets 1, 2 and 4 that GetBytes writes; a buffer shorter
		/// than 8 bytes throws.
		/// </summary>
		public DataWrite(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }
			int x = 1;
			
			CommandType = (CommandType)buffer[x++];
			
			ChannelNumber = BitConverter.ToUInt16(buffer, x);
			x += 2;
			
			Value = BitConverter.ToSingle(buffer, x);
			x += 4;
		}

		public DataWrite(UInt16 channelNumber, CommandType commandType, float value) : base ('W') {
			ChannelNumber = channelNumber;
			CommandType = commandType;
			Value = value;
		}

		public override byte[] GetBytes() {
			var buffer = new byte[8];
			int x = 0;
			buffer[x++] = (byte)'W';
			
			buffer[x++] = (byte)CommandType;
			
			BitConverter.GetBytes(ChannelNumber).CopyTo(buffer, x);
			x += 2;
			
			BitConverter.GetBytes(Value).CopyTo(buffer, x);
			x += 4;
			
			return buffer;
		}

		public override string ToString() {
			return "Data write " + CommandType.ToString() + " (" + Value.ToString() + ") chan " + ChannelNumber;
		}
	}
}
