using System;

using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// Describes an ARC packet arriving over a serial connection.
	/// </summary>
	public class PacketSerial : Packet
	{
		/// <summary>
		/// The byte that starts every serial packet.
		/// </summary>
		public const byte SerialHeaderId = 0x55;

		/// <summary>
		/// Retrieves the size of the maximum packet that can be sent over a serial line.
		/// </summary>
		public override int MaxSize
		{
			get { return Packet.PacketSerialMaxSize; }
		}

		/// <summary>
		/// Returns the number of bytes required to send this packet, not including its Messages.
		/// </summary>
		public override int OverheadSize
		{
			get { return 13; }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketSerial"/> class.
		/// </summary>
		public PacketSerial()
		{

		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PacketSerial"/> class from
		/// a received buffer.
		/// </summary>
		/// <param name="buffer">The received packet bytes.</param>
		/// <exception cref="ArgumentNullException"><c>buffer</c> is <c>null</c>.</exception>
		public PacketSerial( byte[] buffer )
			: this()
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// 13-byte frame: 0x55 at 0, header word at 1, its complement at 3, token at 5, CRC at
			// 9, messages from 13.
			if( buffer.Length < 13 )
				throw new UnreadablePacketException();

			try {
				ushort header = BitConverter.ToUInt16( buffer, 1 );

				// The unit number is the top 4 bits of the header word.
				this.ArcUnitNumber = ( ArcUnitNumber )( header >> 12 );
				this.SecurityToken = BitConverter.ToUInt32( buffer, 5 );

				// The CRC covers only the message bytes, not the frame header.
				if( CheckCrc( buffer ) ) {
					this.InitializeMessageCollection( buffer, 13 );
				} else {
					throw new UnreadablePacketException( "Bad CRC." );
				}
			} catch( Exception ex ) {
				// A bad CRC is wrapped here as well, so callers see one exception type.
				throw new UnreadablePacketException( ex );
			}
		}

		/// <summary>
		/// Checks the CRC stored in a serial packet against its message bytes.
		/// </summary>
		/// <param name="buffer">The packet bytes.</param>
		/// <returns><c>true</c> if the CRC matches; otherwise, <c>false</c>.</returns>
		public static bool CheckCrc( byte[] buffer )
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			uint storedCrc = BitConverter.ToUInt32( buffer, 9 );
			// Computed over the messages from offset 13 to the end, matching what GetBytes stores
			// at 9.
			uint calculatedCrc = Crc32.CalculateCrc( buffer, 13, buffer.Length - 13 );

			return storedCrc == calculatedCrc;
		}

		/// <summary>
		/// Gets a byte array that represents the current packet.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the packet.</returns>
		public override byte[] GetBytes()
		{
			byte[] messages = this.Messages.GetBytes();
			int length = 13 + messages.Length;
			byte[] packet = new byte[ length ];

			packet[ 0 ] = SerialHeaderId;

			// Total length in the low 12 bits and unit in the top 4: length 40, unit 2 gives
			// 0x2028.
			ushort header = ( ushort )( ( ushort )length + ( ushort )( ( int )this.ArcUnitNumber << 12 ) );

			BitConverter.GetBytes( header ).CopyTo( packet, 1 );
			BitConverter.GetBytes( ~header ).CopyTo( packet, 3 );
			BitConverter.GetBytes( this.SecurityToken ).CopyTo( packet, 5 );
			BitConverter.GetBytes( Crc32.CalculateCrc( messages, 0, messages.Length ) ).CopyTo( packet, 9 );

			Buffer.BlockCopy( messages, 0, packet, 13, messages.Length );

			return packet;
		}
	}
}
