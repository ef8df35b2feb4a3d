/*
 * Wraps a free-text event as ID byte 'E' followed by the UTF-8 message filling the rest of the
 * buffer, with no length field.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	public sealed class PlusXEvent : Packet {
		public const char PacketId = 'E';

		public string Message { get; private set; }

		public PlusXEvent(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }

			// The message length is taken from the buffer size, so the message ends where the
			// buffer ends, and a 1-byte buffer yields an empty message.
			Message = Encoding.UTF8.GetString(buffer, 1, buffer.Length - 1);
		}

		public PlusXEvent(string message) : base ('E') {
			Message = message;
		}

		public override byte[] GetBytes() {
			var messageBytes = Encoding.UTF8.GetBytes(Message);
			var buffer = new byte[1 + messageBytes.Length];
			buffer[0] = (byte)'E';
			messageBytes.CopyTo(buffer, 1);
			return buffer;
		}

		public override string ToString() {
			return "Event: " + Message;
		}
	}
}
