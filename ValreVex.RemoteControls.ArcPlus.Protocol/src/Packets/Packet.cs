using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// Describes a basic packet format for communicating with ARC remote controls.
	/// </summary>
	public abstract class Packet : LicensedComponent, IWritable
	{
		#region Constants

		/// <summary>
		/// Gets the TCP header size for the packet.
		/// </summary>
		public const int PacketTcpHeaderSize = 6;

		/// <summary>
		/// Gets the UDP header size for the packet.
		/// </summary>
		public const int PacketUdpHeaderSize = 7;

		/// <summary>
		/// Gets the serial header size for the packet.
		/// </summary>
		public const int PacketSerialHeaderSize = 13;

		/// <summary>
		/// Gets the ARC unit number count.
		/// </summary>
		public const int ArcUnitNumberCount = 5;

		/// <summary>
		/// Gets the maximum packet size of TCP/IP packets as sent by Arc.
		/// </summary>
		public const int PacketTcpMaxSize = 1060;

		/// <summary>
		/// Gets the maximum packet size of UDP/IP packets as sent by Arc.
		/// </summary>
		public const int PacketUdpMaxSize = 1042;

		/// <summary>
		/// Gets the maximum packet size of Serial packets as sent by Arc.
		/// </summary>
		public const int PacketSerialMaxSize = 1049;

		#endregion Constants

		/// <summary>
		/// Retrieves the maximum size of packet, in bytes, for which this instance is designed.
		/// </summary>
		public abstract int MaxSize {
			// The largest whole packet, header included, for this transport.
			get;
		}

		/// <summary>
		/// Returns the number of bytes required to send this packet, not including its Messages.
		/// </summary>
		/// <remarks>
		/// For the serial packet, this size reflects the number of frame overhead bytes.
		/// </remarks>
		public abstract int OverheadSize {
			// Header bytes added around the messages: 6 for TCP, 7 for UDP, 13 for serial, 0 for
			// Redis.
			get;
		}

		/// <summary>
		/// Gets the messages being sent or received in this packet.
		/// </summary>
		public MessageCollection Messages {
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the security token of this packet.
		/// </summary>
		public uint SecurityToken {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the ARC unit number of the packet.
		/// </summary>
		public ArcUnitNumber ArcUnitNumber {
			get;
			set;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="Packet"/> class.
		/// </summary>
		protected Packet()
		{
			// Messages is never null, even before any parsing.
			this.Messages = new MessageCollection();
		}

		/// <summary>
		/// Initializes the message collection based off a given buffer.
		/// </summary>
		/// <param name="buffer">The buffer to parse.</param>
		/// <param name="index">The start index within the buffer to parse.</param>
		protected void InitializeMessageCollection( byte[] buffer, int index )
		{
			// Replaces the empty collection with messages parsed from index to the end of the
			// buffer.
			Messages = new MessageCollection( buffer, index );
		}

		/// <summary>
		/// Gets a byte array that represents the current packet.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the packet.</returns>
		public abstract byte[] GetBytes();
	}
}
