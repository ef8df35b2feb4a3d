using System;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Contains information about an ARC remote control Parameter ID.
	/// </summary>
	/// <remarks>
	/// The Parameter ID is simply a mechanism used by ARC protocols to designate which
	/// data point is being requested. Each packet sends a Parameter ID (which also acts
	/// as a channel specifier) along with an optional attached payload containing data
	/// specific to the Parameter ID.
	///
	/// A <see cref="Pid"/> instance is immutable and may be shared among multiple objects
	/// without fear of modification.
	/// </remarks>
	public struct Pid : IPayloadValue, IWritable
	{
		/// <summary>
		/// A standard Parameter ID with a channel value.
		/// </summary>
		public const int PidSize = 4;

		/// <summary>
		/// A condensed Parameter ID for real-time requests.
		/// </summary>
		public const int ShortPidSize = 2;

		/// <summary>
		/// Gets or sets the <see cref="ObjectModel.PidParameter"/> of this Parameter ID
		/// instance.
		/// </summary>
		public PidParameter Parameter {
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the <see cref="ObjectModel.PidBlockID"/> of this Parameter ID
		/// instance. This is a derived property off the <see cref="ObjectModel.PidParameter"/> value.
		/// </summary>
		public PidBlockID BlockId
		{
			// The high byte of the parameter is the block; for example, parameter 0x0312 is block
			// 0x03.
			get { return ( PidBlockID )( ( int )this.Parameter >> 0x08 ); }
		}

		/// <summary>
		/// Gets or sets the channel of this Parameter ID instance.
		/// </summary>
		public ushort Channel {
			get;
			private set;
		}

		/// <summary>
		/// Gets the number of bytes that this PID occupies in a packet.
		/// </summary>
		public int Size
		{
			get { return Pid.PidSize; }
		}

		/// <summary>
		/// Gets or sets the universal value for this Parameter ID instance.
		/// </summary>
		public uint Value
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the condensed Value of this Parameter ID instance.
		/// </summary>
		public ushort ShortValue
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns <c>true</c> if the Parameter ID stored by this instance
		/// is real-time.
		/// </summary>
		/// <remarks>
		/// Identified by having the high four bits of each byte of <see cref="Parameter"/> set to <c>0</c>.
		/// </remarks>
		public bool IsRealTime
		{
			get
			{
				// Real-time means only bits in 0x0F0F are set; 0x0305 is real-time and 0x0315 is
				// not.
				return ( ( int )this.Parameter & 0xF0F0 ) == 0;
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="Pid"/> class.
		/// </summary>
		/// <param name="parameter">The <see cref="ObjectModel.PidParameter"/> that specifies the request type.</param>
		public Pid( PidParameter parameter )
			: this( parameter, 0 ) {}

		/// <summary>
		/// Instantiates a new instance of the <see cref="Pid"/> class.
		/// </summary>
		/// <param name="parameter">The <see cref="ObjectModel.PidParameter"/> that specifies the request type.</param>
		/// <param name="channel">The channel on which the request will apply.</param>
		public Pid( PidParameter parameter, ushort channel ) : this()
		{
			this.Parameter = parameter;
			this.Channel = channel;

			// The parameter fills the high 16 bits and the channel the low 16; parameter 0x0102 on
			// channel 5 gives 0x01020005.
			this.Value = ( ( uint )this.Parameter << 16 ) + this.Channel;

			// low bits are channel number
			// mid 4 are high 4 bits of PID
			// high 4 are low 4 bits of PID
			this.ShortValue = ( ushort )(this.Channel & 0xFF);
			// Worked example: parameter 0x0305 on channel 7 gives short value 0x3507. Only
			// real-time parameters with a channel below 256 survive this packing.
			this.ShortValue += ( ushort )(( ( int )this.Parameter & 0x0F ) << 8);
			this.ShortValue += ( ushort )(( ( int )this.Parameter & 0x0F00 ) << 4);
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="Pid"/> class.
		/// </summary>
		/// <param name="pid">A PID in the UInt32 format.</param>
		public Pid( uint pid ) : this( ( PidParameter )( int )( ( pid & 0xFFFF0000 ) >> 16 ),
			( ushort )( pid & 0xFFFF ) ) {}

		/// <summary>
		/// Instantiates a new instance of the <see cref="Pid"/> class.
		/// </summary>
		/// <param name="pid">A PID in the UInt16 format.</param>
		public Pid( ushort pid) : this( ( PidParameter )( ushort )
			( ( ( pid & 0x0F00 ) >> 8 ) + ( ( pid & 0xF000 ) >> 4 ) ),
			( ushort )( pid & 0xFF ) ) { }

		/// <summary>
		/// Attempts to parse a <see cref="Pid"/> out of a given buffer.
		/// </summary>
		/// <param name="buffer">The buffer to parse for data.</param>
		/// <param name="index">Where, within the buffer, to start parsing.</param>
		/// <param name="value">Stores the parsed PID. Initialized to zero-value if not found.</param>
		/// <returns><c>true</c> if the PID was parsed, otherwise <c>false</c>.</returns>
		public static bool TryParse( byte[] buffer, int index, out Pid value )
		{
			// Callers get the zero PID whenever parsing fails.
			value = new Pid();
			bool parsed = false;

			if( buffer != null ) {
				if( index <= buffer.Length - Pid.PidSize ) {
					// The four bytes are read in host byte order, the reverse of GetBytes.
					value = new Pid( BitConverter.ToUInt32( buffer, index ) );
					parsed = true;
				}
			}

			return parsed;
		}

		/// <summary>
		/// Attempts to parse a <see cref="Pid"/> out of a given buffer.
		/// </summary>
		/// <param name="buffer">The buffer to parse for data.</param>
		/// <param name="index">Where, within the buffer, to start parsing.</param>
		/// <param name="length">The length, in bytes, that the PID has been written into the buffer.</param>
		/// <param name="value">Stores the parsed PID. Initialized to zero-value if not found.</param>
		/// <returns>
		/// <c>true</c> if the PID was parsed, otherwise <c>false</c>.
		/// </returns>
		public static bool TryParse( byte[] buffer, int index, PidLength length, out Pid value )
		{
			value = new Pid();
			bool parsed = false;

			if( buffer != null ) {
				if( length == PidLength.RealTime ) {
					if( index <= buffer.Length - ShortPidSize ) {
						value = new Pid( BitConverter.ToUInt16( buffer, index ) );
						parsed = true;
					}
				} else if( index <= buffer.Length - PidSize ) {
					// The 4-byte form here is the little-endian layout of Value: the channel word
					// comes first, then the parameter word.
					ushort channel = BitConverter.ToUInt16( buffer, index );
					var parameter = ( PidParameter )BitConverter.ToUInt16( buffer, index + 2 );

					value = new Pid( parameter, channel );
					parsed = true;
				}
			}

			return parsed;
		}

		/// <summary>
		/// Retrieves a string representation of the PID object.
		/// </summary>
		/// <returns>A string representation of the PID object.</returns>
		public override string ToString()
		{
			return string.Format( "{0} #{1}", this.Parameter, this.Channel );
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes()
		{
			return BitConverter.GetBytes( this.Value );
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance, using
		/// the specified length.
		/// </summary>
		/// <param name="length">The length in which the PID is written.</param>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes( PidLength length )
		{
			if( length == PidLength.RealTime ) {
				return BitConverter.GetBytes( this.ShortValue );
			}

			return BitConverter.GetBytes(this.Value);
		}

		/// <summary>
		/// Compares two <see cref="Pid"/> instances for equality.
		/// </summary>
		/// <param name="pid1">The first Pid to compare.</param>
		/// <param name="pid2">The second Pid to compare.</param>
		/// <returns><c>true</c> if the two PIDs have the same value; otherwise, <c>false</c>.</returns>
		public static bool operator ==( Pid pid1, Pid pid2 )
		{
			// A boxed struct is never null, so this comes down to comparing Value.
			if( ( object )pid1 == null || ( object )pid2 == null )
				return false;

			return pid1.Value == pid2.Value;
		}

		/// <summary>
		/// Compares two <see cref="Pid"/> instances for inequality.
		/// </summary>
		/// <param name="pid1">The first Pid to compare.</param>
		/// <param name="pid2">The second Pid to compare.</param>
		/// <returns><c>true</c> if the two PIDs have different values; otherwise, <c>false</c>.</returns>
		public static bool operator !=( Pid pid1, Pid pid2 )
		{
			return !( pid1 == pid2 );
		}

		/// <summary>
		/// Compares this instance to another <see cref="Object"/> instance.
		/// </summary>
		/// <param name="obj">The Pid to compare against this instance.</param>
		/// <returns><c>true</c> if the two PIDs numerical values match; otherwise, <c>false</c>.</returns>
		public override bool Equals( object obj )
		{
			// Any object that is not a Pid, including null, is never equal.
			if( !( obj is Pid ) )
				return false;
			else
				return this.Value == ( ( Pid )obj ).Value;
		}

		/// <summary>
		/// Retrieves a hash code specifically for this instance.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			return this.Value.GetHashCode();
		}
	}
}
