using System;
using System.Linq;
using System.Net;
using System.Text;

using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Stores a Parameter ID and its attached payload data; identified by a 16-bit byte length.
	/// </summary>
	public class PidValue : IPayloadValue, IWritable
	{
		/// <summary>
		/// Gets or sets the <see cref="Pid"/> of this value.
		/// </summary>
		public Pid Pid {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the data stored within the new PID value.
		/// </summary>
		public virtual byte[] Data {
			get;
			set;
		}

		/// <summary>
		/// Gets the size of this object instance.
		/// </summary>
		public virtual int Size
		{
			// 4 PID bytes, 1 length byte and the data; Data must be set before this is read.
			get { return this.Data.Length + Pid.PidSize + 1; }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class.
		/// </summary>
		protected PidValue()
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class.
		/// </summary>
		/// <param name="pid">The pid.</param>
		protected PidValue( Pid pid )
		{
			this.Pid = pid;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class based off a pre-generated buffer.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		/// <param name="index">The starting index within the buffer to parse the object's data.</param>
		/// <exception cref="ArgumentNullException"><c>buffer</c> is <c>null</c>.</exception>
		public PidValue( byte[] buffer, int index )
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// Needs at least the PID bytes before the length byte can be read.
			if( index > buffer.Length - Pid.PidSize )
				throw new DataMisalignedException();

			this.Pid = new Pid( BitConverter.ToUInt32( buffer, index ) );

			// A one-byte length caps the payload at 255 bytes.
			int size = buffer[ index + Pid.PidSize ];

			// Ensures the whole payload fits; with a 10-byte buffer, index 0 and length 5 is the
			// largest that passes.
			if( index > buffer.Length - Pid.PidSize - size - 1 )
				throw new DataMisalignedException();

			this.Data = new byte[ size ];

			System.Buffer.BlockCopy( buffer, index + Pid.PidSize + 1, this.Data, 0, size );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given PID
		/// and static data payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the data payload.</param>
		/// <param name="data">The data to attach as a payload to this Parameter ID.</param>
		public PidValue( Pid pid, byte[] data )
		{
			this.Pid = pid;
			this.Data = data;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class for the given
		/// PID and a <see cref="MacAddress"/>.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the MAC address.</param>
		/// <param name="macAddress">The MAC address to attach as a payload to this Parameter ID.</param>
		public PidValue( Pid pid, MacAddress macAddress )
		{
			this.Pid = pid;
			this.Data = macAddress.ToArray();
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID and String payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the String data.</param>
		/// <param name="data">The String data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, string data )
		{
			if( data == null )
				throw new ArgumentNullException( "data" );

			this.Pid = pid;

			// The terminator is added once and counts toward the length byte.
			if( !data.EndsWith( "\0" ) )
				data += "\0";

			this.Data = Encoding.UTF8.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID and byte payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the byte data.</param>
		/// <param name="data">The byte data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, byte data )
		{
			this.Pid = pid;
			this.Data = new byte[ 1 ];
			this.Data[ 0 ] = data;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an Int16 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Int16 data.</param>
		/// <param name="data">The Int16 data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, short data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an Int32 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Int32 data.</param>
		/// <param name="data">The Int32 data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, int data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an UInt16 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the UInt16 data.</param>
		/// <param name="data">The UInt16 data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, ushort data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an UInt32 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the UInt32 data.</param>
		/// <param name="data">The UInt32 data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, uint data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an Boolean payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Boolean data.</param>
		/// <param name="data">The Boolean data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, bool data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an Single payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Single data.</param>
		/// <param name="data">The Single data to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, float data )
		{
			this.Pid = pid;
			this.Data = BitConverter.GetBytes( data );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PidValue"/> class from the given
		/// PID an <see cref="IPAddress"/> payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the IP address.</param>
		/// <param name="data">The IP address to attach as a payload to the Parameter ID.</param>
		public PidValue( Pid pid, IPAddress data )
		{
			if( data == null )
				throw new ArgumentNullException( "data" );

			this.Pid = pid;
			this.Data = data.GetAddressBytes();
		}

		/// <summary>
		/// Converts the stored data to a byte.
		/// </summary>
		/// <returns>A byte instance.</returns>
		public byte ToByte()
		{
			// A null Data gives 0; an empty array throws.
			return ( this.Data != null ) ? this.Data[ 0 ] : ( byte )0;
		}

		/// <summary>
		/// Converts the stored data to a <see cref="MacAddress"/> instance.
		/// </summary>
		/// <returns>A <see cref="MacAddress"/> value, or <see cref="MacAddress.Invalid"/>.</returns>
		public MacAddress ToMacAddress()
		{
			if( this.Data != null && this.Data.Length == MacAddress.Size ) {
				return new MacAddress( this.Data );
			} else {
				return MacAddress.Invalid;
			}
		}

		/// <summary>
		/// Converts the stored data to a <see cref="Oid"/> instance.
		/// </summary>
		/// <returns>An <see cref="Oid"/> value, or its <see cref="Oid.None"/> value if
		/// the value could not be converted.</returns>
		public Oid ToOid()
		{
			return Oid.CreateFromPaddedArray( this.Data );
		}

		/// <summary>
		/// Converts the stored data to a <see cref="TriggeredAction"/> instance.
		/// </summary>
		/// <returns>A <see cref="TriggeredAction"/> value, or <see cref="TriggeredAction.None"/>.</returns>
		public TriggeredAction ToTriggeredAction()
		{
			if( this.Data != null && this.Data.Length == TriggeredAction.Size ) {
				return new TriggeredAction( this.Data );
			} else {
				return TriggeredAction.None;
			}
		}

		/// <summary>
		/// Converts the stored data to a 16-bit signed integer.
		/// </summary>
		/// <returns>A signed 16-bit integer. For invalid data values, the
		/// returned value is 0.
		/// </returns>
		public short ToShort()
		{
			return ( this.Data != null ) ? BitConverter.ToInt16( this.Data, 0 ) : ( short )0;
		}

		/// <summary>
		/// Converts the stored data to a 32-bit signed integer.
		/// </summary>
		/// <returns>A signed 32-bit integer. For a <c>null</c> data value, 0.</returns>
		public int ToInteger()
		{
			return ( this.Data != null )
				? BitConverter.ToInt32(this.Data, 0)
				: 0;
		}

		/// <summary>
		/// Converts the stored data to a Boolean value.
		/// </summary>
		public bool ToBool()
		{
			// A null Data gives false; any nonzero first byte gives true.
			return ( this.Data != null && BitConverter.ToBoolean( this.Data, 0 ) );
		}

		/// <summary>
		/// Reads four bytes as a float in host byte order; a null Data gives 0f.
		/// </summary>
		public float ToSingle()
		{
			return ( this.Data != null ) ? BitConverter.ToSingle( this.Data, 0 ) : 0f;
		}

		/// <summary>
		/// Converts the stored data to a 16-bit unsigned integer.
		/// </summary>
		/// <returns>An unsigned 16-bit integer. For invalid data values, the
		/// returned value is 0.
		/// </returns>
		public ushort ToUInt16()
		{
			return ( this.Data != null ) ? BitConverter.ToUInt16( this.Data, 0 ) : ( ushort )0;
		}

		/// <summary>
		/// Converts the stored data to a 32-bit unsigned integer.
		/// </summary>
		/// <returns>An unsigned 32-bit integer. For a <c>null</c> data value, 0.</returns>
		public uint ToUInt32()
		{
			return ( this.Data != null )
				? BitConverter.ToUInt32( this.Data, 0 )
				: 0;
		}

		/// <summary>
		/// Converts the stored data to a <see cref="String"/>, removing any
		/// trailing '\0' characters.
		/// </summary>
		/// <returns>A string, or an empty string if the data could not be converted.</returns>
		public override string ToString()
		{
			return ( this.Data != null )
				? Encoding.UTF8.GetString( this.Data, 0,
					this.Data.Length ).TrimEnd( '\0' )
				: "";
		}

		/// <summary>
		/// Retrieves a <see cref="String"/> representing the PID for diagnostic use.
		/// </summary>
		/// <returns>A <see cref="String"/> representing the PID.</returns>
		public string ToDiagnosticString()
		{
			return this.Pid.ToString();
		}

		/// <summary>
		/// Converts the stored data to an <see cref="IPAddress"/>, using big-endian encoding.
		/// </summary>
		/// <returns>An IP address instance.</returns>
		public IPAddress ToIPAddress()
		{
			if( this.Data != null ) {
				return PidValue.ConvertToIPAddress( this.Data, 0 );
			} else {
				return IPAddress.None;
			}
		}

		/// <summary>
		/// Converts the given byte array data to an <see cref="IPAddress"/>, using
		/// big-endian encoding.
		/// </summary>
		/// <param name="data">The byte array to convert.</param>
		/// <param name="index">The index at which the four bytes making up the
		/// IP address are stored.</param>
		/// <returns>The IP address from the given array.</returns>
		/// <exception cref="ArgumentNullException"><c>data</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The specified index is not a valid index in the specified array.
		/// -or- index does not allow for 4 bytes to be read from the given array.</exception>
		public static IPAddress ConvertToIPAddress( byte[] data, int index )
		{
			if( data == null )
				throw new ArgumentNullException( "data" );

			// Overflow-safe check that four bytes remain from index.
			if( index > data.Length - 4 )
				throw new ArgumentOutOfRangeException( "index" );

			byte[] addressBytes = new byte[ 4 ];

			for( int count = 0; count < 4; count++ ) {
				// The bytes are reversed: stored 04 03 02 01 becomes address 1.2.3.4.
				addressBytes[ count ] = data[ index + ( 4 - ( count + 1 ) ) ];
			}

			return new IPAddress( addressBytes );
		}

		/// <summary>
		/// Clones the current <see cref="Data"/> array.
		/// </summary>
		/// <returns>A duplicate of the <see cref="Data"/> array.</returns>
		public byte[] CloneData()
		{
			return FastArray.CloneBuffer( this.Data );
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public virtual byte[] GetBytes()
		{
			byte[] arrReadValue = new byte[ this.Size ];

			Buffer.BlockCopy( BitConverter.GetBytes( this.Pid.Value ), 0, arrReadValue, 0, Pid.PidSize );

			// A single length byte, so Data must be no longer than 255 bytes to be described
			// correctly.
			arrReadValue[ Pid.PidSize ] = ( byte )this.Data.Length;

			// The payload follows the 5-byte PID and length header, matching what the buffer
			// constructor reads.
			Buffer.BlockCopy( this.Data, 0, arrReadValue, Pid.PidSize + 1, this.Data.Length );

			return arrReadValue;
		}
	}
}
