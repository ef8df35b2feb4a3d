using System;
using System.Runtime.Serialization;

using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// The exception thrown when a received packet cannot be read.
	/// </summary>
	[Serializable]
	public class UnreadablePacketException : Exception
	{
		/// <summary>
		/// Gets a copy of the data that could not be read.
		/// </summary>
		public byte[] UnreadableData
		{
			get;
			private set;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		public UnreadablePacketException()
			: this( "Unreadable packet." )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		/// <param name="unreadableData">The data that could not be read.</param>
		public UnreadablePacketException( byte[] unreadableData )
			: this( "Unreadable packet." )
		{
			// The data is copied, so later changes to the caller's buffer do not alter the
			// exception.
			this.SetData( unreadableData );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public UnreadablePacketException( string message )
			: base( message )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The exception that caused this exception.</param>
		public UnreadablePacketException( string message, Exception innerException )
			: base( message, innerException )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		/// <param name="innerException">The exception that caused this exception.</param>
		public UnreadablePacketException( Exception innerException )
			: base( "Unreadable packet.", innerException )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class.
		/// </summary>
		/// <param name="unreadableData">The data that could not be read.</param>
		/// <param name="innerException">The exception that caused this exception.</param>
		public UnreadablePacketException( byte[] unreadableData, Exception innerException )
			: this( innerException )
		{
			// Keeps the inner exception and a copy of the bytes; a null buffer is stored as an
			// empty array.
			this.SetData( unreadableData );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="UnreadablePacketException"/> class
		/// with serialized data.
		/// </summary>
		/// <param name="info">The serialized object data.</param>
		/// <param name="context">The source and destination context.</param>
		protected UnreadablePacketException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		/// <summary>
		/// A null buffer becomes an empty array, so UnreadableData is non-null once set.
		/// </summary>
		private void SetData( byte[] unreadableData )
		{
			if( unreadableData != null ) {
				this.UnreadableData = FastArray.CloneBuffer( unreadableData );
			} else {
				this.UnreadableData = new byte[ 0 ];
			}
		}
	}
}
