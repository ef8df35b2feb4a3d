using System;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// Describes an ARC packet arriving over a TCP/IP connection.
	/// </summary>
	public class PacketTcp : Packet
	{
		/// <summary>
		/// Retrieves the size of the maximum packet that can be sent through TCP.
		/// </summary>
		public override int MaxSize
		{
			get { return Packet.PacketTcpMaxSize; }
		}

		/// <summary>
		/// Returns the number of bytes required to send this packet, not including its Messages.
		/// </summary>
		public override int OverheadSize
		{
			get { return 6; }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketTcp"/> class.
		/// </summary>
		public PacketTcp()
		{

		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketTcp"/> class from
		/// a received buffer.
		/// </summary>
		/// <param name="buffer">The received packet bytes.</param>
		/// <exception cref="ArgumentNullException"><c>buffer</c> is <c>null</c>.</exception>
		public PacketTcp( byte[] buffer )
			: this()
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			if( buffer.Length < 6 )
				throw new UnreadablePacketException();

			// The low 12 bits hold the total packet length including this header; the top 4 bits
			// hold the unit number.
			int header = BitConverter.ToUInt16( buffer, 0 );
			int length = header & 0x0FFF;

			// The length must match exactly, so each buffer must hold exactly one packet.
			if( buffer.Length != length )
				throw new UnreadablePacketException();

			try {
				this.ArcUnitNumber = ( ArcUnitNumber )( header >> 12 );
				this.SecurityToken = BitConverter.ToUInt32( buffer, 2 );
				this.InitializeMessageCollection( buffer, 6 );
			} catch( Exception ex ) {
				throw new UnreadablePacketException( buffer, ex );
			}
		}

		/// <summary>
		/// Gets a byte array that represents the current packet.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the packet.</returns>
		public override byte[] GetBytes()
		{
			byte[] messages = this.Messages.GetBytes();
			int length = 6 + messages.Length;
			byte[] packet = new byte[ length ];

			// Length 30 on unit 1 gives header word 0x101E.
			BitConverter.GetBytes( ( ushort )( length + ( ( int )this.ArcUnitNumber << 12 ) ) ).CopyTo( packet, 0 );
			BitConverter.GetBytes( this.SecurityToken ).CopyTo( packet, 2 );

			Buffer.BlockCopy( messages, 0, packet, 6, messages.Length );

			return packet;
		}
	}
}
