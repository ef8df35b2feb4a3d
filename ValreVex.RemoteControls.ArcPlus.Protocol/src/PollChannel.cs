using System;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// A structure used to request a poll on a specific Channel Group.
	/// </summary>
	public class PollChannel : IPayloadValue, IWritable
	{
		/// <summary>
		/// Gets the value of the <see cref="PollChannelSize"/> constant,
		/// indicating the number of bytes of a <see cref="PollChannel"/> object.
		/// </summary>
		public const int PollChannelSize = 2;

		/// <summary>
		/// The <see cref="PollChannelType"/> that this object instance polls for.
		/// </summary>
		public PollChannelType Type
		{
			get;
			private set;
		}

		/// <summary>
		/// The index for the channel that this object instance polls for.
		/// </summary>
		public byte Index
		{
			get;
			private set;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PollChannel"/> class.
		/// </summary>
		/// <param name="Type">The type of channel.</param>
		/// <param name="Index">The channel index.</param>
		public PollChannel(PollChannelType Type, byte Index)
		{
			this.Type = Type;
			this.Index = Index;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PollChannel"/> class.
		/// </summary>
		/// <param name="Chan">The system channel.</param>
		public PollChannel(SystemChannels Chan)
		{
			this.Type = PollChannelType.System;
			// The enum value is narrowed to one byte, so only its low byte reaches the wire as the
			// channel index.
			this.Index = ( byte )Chan;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PollChannel"/> class.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		/// <param name="index">The starting index within the buffer to parse the object's data.</param>
		public PollChannel( byte[] buffer, int index )
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// Written as index > Length - Size so the check cannot overflow; with this 2-byte
			// record a 10-byte buffer accepts index 0 through 8.
			if( index > buffer.Length - this.Size )
				throw new DataMisalignedException();

			// Wire layout is the channel type byte followed by the index byte; GetBytes writes the
			// same two bytes in the same order.
			this.Type = ( PollChannelType )buffer[ index ];
			this.Index = buffer[ index + 1 ];
		}

		/// <summary>
		/// Gets the number of bytes that an object instance occupies.
		/// </summary>
		public int Size
		{
			get
			{
				return PollChannelSize;
			}
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes()
		{
			byte[] buffer = new byte[ this.Size ];

			// Must stay the mirror of the buffer constructor so a written record reads back
			// unchanged.
			buffer[ 0 ] = ( byte )this.Type;
			buffer[ 1 ] = this.Index;

			return buffer;
		}
	}
}
