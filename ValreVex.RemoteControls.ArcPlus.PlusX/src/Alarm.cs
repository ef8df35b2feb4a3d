/*
 * Represents an alarm message packet and converts it to and from a byte layout: ID byte 'A', one
 * severity byte, the UTF-8 message, one state byte, a two-byte source ID and one priority byte.
 * The parsing constructor reads the fields in the same order GetBytes writes them, so the two must
 * change together.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.PlusX {
	
	public enum AlarmSeverity {
		None,
		Warning,
		Critical,
	}
	public enum AlarmState {
		Active,
		Inactive,
	}

	public sealed class Alarm : Packet {
		public const char PacketId = 'A';

		public AlarmSeverity Severity { get; private set; }
		public string Message { get; private set; }
		public AlarmState State { get; private set; }
		public UInt16 SourceId { get; private set; }
		public byte Priority { get; private set; }

		public Alarm(byte[] buffer) : base(buffer) {
			if (buffer == null) { throw new ArgumentNullException("buffer"); }

			int x = 1;

			Severity = (AlarmSeverity)buffer[x++];

			// Every byte except the six fixed ones (ID, severity, state, two source bytes,
			// priority) belongs to the message, so an 8-byte buffer gives a 2-byte message.
			int length = buffer.Length - 6;
			Message = Encoding.UTF8.GetString(buffer, x, length);
			x += length;
			
			State = (AlarmState)buffer[x++];
			
			SourceId = BitConverter.ToUInt16(buffer, x);
			x += 2;
			Priority = buffer[x++];
		}

		public Alarm(AlarmSeverity severity, string message, AlarmState state, UInt16 sourceId, byte priority) : base ('A') {
			Severity = severity;
			Message = message;
			State = state;
			SourceId = sourceId;
			Priority = priority;
		}

		public override byte[] GetBytes() {
			var messageBytes = Encoding.UTF8.GetBytes(Message);
			var buffer = new byte[messageBytes.Length + 6];
			int x = 0;
			buffer[x++] = (byte)'A';
			buffer[x++] = (byte)Severity;
			messageBytes.CopyTo(buffer, x);
			x += messageBytes.Length;
			buffer[x++] = (byte)State;
			BitConverter.GetBytes(SourceId).CopyTo(buffer, x);
			x += 2;
			buffer[x++] = Priority;
			return buffer;
		}

		public override string ToString() {
			return "Alarm: " + Message;
		}
	}
}
