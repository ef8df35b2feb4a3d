using System;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// Describes an ARC packet arriving over a UDP/IP connection.
	/// </summary>
	public class PacketUdp : Packet
	{
		/// <summary>
		/// Retrieves the size of the maximum packet that can be sent through UDP.
		/// </summary>
		public override int MaxSize {
			get { return Packet.PacketUdpMaxSize; }
		}

		/// <summary>
		/// Returns the number of bytes required to send this packet, not including its Messages.
		/// </summary>
		/// <remarks>
		/// For UDP/IP, this is the size of the packet header.
		/// </remarks>
		public override int OverheadSize
		{
			get { return 7; }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketUdp"/> class.
		/// </summary>
		public PacketUdp()
		{

		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketUdp"/> class from
		/// a received buffer.
		/// </summary>
		/// <param name="buffer">The received packet bytes.</param>
		/// <exception cref="ArgumentNullException"><c>buffer</c> is <c>null</c>.</exception>
		public PacketUdp( byte[] buffer )
			: this()
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// 7-byte header: unit number at 2, security token at 3 to 6, messages from 7.
			if( buffer.Length < 7 )
				throw new UnreadablePacketException();

			try {
				this.ArcUnitNumber = ( ArcUnitNumber )buffer[ 2 ];
				this.SecurityToken = BitConverter.ToUInt32( buffer, 3 );
				this.InitializeMessageCollection( buffer, 7 );
			} catch( Exception ex ) {
				// Any parse failure is rethrown together with the raw bytes for diagnosis.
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
			byte[] packet = new byte[ 7 + messages.Length ];

			BitConverter.GetBytes( ( short )0 ).CopyTo( packet, 0 );
			BitConverter.GetBytes( ( short )32 ).CopyTo( packet, 2 );
			BitConverter.GetBytes( this.SecurityToken ).CopyTo( packet, 3 );

			// Messages start right after the 7-byte header, where the buffer constructor reads
			// them.
			Buffer.BlockCopy( messages, 0, packet, 7, messages.Length );

			return packet;
		}
	}
}
