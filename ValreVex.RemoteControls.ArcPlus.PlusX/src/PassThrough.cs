/*
 * Carries an opaque byte payload for a numbered device, laid out as ID byte 'P', a two-byte device
 * ID, and then the payload running to the end of the buffer.
 */
using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	public sealed class PassThrough : Packet {
		public const char PacketId = 'P';

		public UInt16 DeviceId { get; private set; }
		public byte[] Data { get; private set; }

		public PassThrough(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }
			int x = 1;
			
			DeviceId = BitConverter.ToUInt16(buffer, x);
			x += 2;

			// The payload is whatever follows the three header bytes, so a 3-byte buffer gives an
			// empty payload.
			Data = new byte[buffer.Length - 3];
			Buffer.BlockCopy(buffer, x, Data, 0, Data.Length);
			x += Data.Length;
		}

		/// <summary>
		/// Unlike the parsing constructor, this one rejects a null payload.
		/// </summary>
		public PassThrough(UInt16 deviceId, byte[] data) : base ('P') {
			if (data == null) { throw new ArgumentNullException("data"); }

			DeviceId = deviceId;
			Data = FastArray.CloneBuffer(data);
		}

		public override byte[] GetBytes() {
			var buffer = new byte[3 + Data.Length];
			int x = 0;
			buffer[x++] = (byte)PacketId;

			BitConverter.GetBytes(DeviceId).CopyTo(buffer, x);
			x += 2;

			Buffer.BlockCopy(Data, 0, buffer, x, Data.Length);
			x += Data.Length;

			return buffer;
		}

		public override string ToString() {
			return "Pass through " + Data.Length + " bytes";
		}
	}
}
