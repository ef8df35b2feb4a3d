/*
 * Asks to register or unregister, sent as a fixed two-byte packet of ID byte 'R' and the mode
 * byte.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {

	public enum RegistrationMode {
		Unregister,
		Register,
	}

	public sealed class Register : Packet {
		public const char PacketId = 'R';

		public RegistrationMode Mode { get; private set; }

		public Register(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }
			int x = 1;
			Mode = (RegistrationMode)buffer[x++];
		}

		public Register(RegistrationMode mode) : base ('R') {
			Mode = mode;
		}

		public override byte[] GetBytes() {
			var buffer = new byte[2];
			int x = 0;
			buffer[x++] = (byte)'R';
			buffer[x++] = (byte)Mode;
			return buffer;
		}

		public override string ToString() {
			// Any mode byte other than Register, including values outside the enum, prints as
			// Unregister.
			return Mode != RegistrationMode.Register ? "Unregister" : "Register";
		}
	}
}
