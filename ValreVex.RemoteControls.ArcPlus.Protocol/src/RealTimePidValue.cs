using System;
using System.Net;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Stores a Parameter ID and its attached payload data; identified by a 8-bit byte length.
	/// This class assumes use with a real-time Parameter ID.
	/// </summary>
	public class RealTimePidValue : PidValue
	{
		/// <summary>
		/// Gets the size of this object instance.
		/// </summary>
		public override int Size
		{
			// A 2-byte short PID, a length byte and the data; a null Data counts as empty here.
			get { return ( this.Data != null ? this.Data.Length : 0 ) + Pid.ShortPidSize + 1; }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class based off a pre-generated buffer.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		/// <param name="index">The starting index within the buffer to parse the object's data.</param>
		/// <exception cref="ArgumentNullException"><c>buffer</c> is <c>null</c>.</exception>
		public RealTimePidValue( byte[] buffer, int index )
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// Needs at least the short PID and the length byte.
			if( index > buffer.Length - Pid.ShortPidSize - 1 )
				throw new ArgumentOutOfRangeException( "index" );

			Pid pid;
			// The check above guarantees enough bytes, so this parse always succeeds.
			Pid.TryParse( buffer, index, PidLength.RealTime, out pid );
			this.Pid = pid;
			int dataLength = buffer[ index + Pid.ShortPidSize ];

			// Ensures the payload fits; with an 8-byte buffer, index 0 and length 5 is the largest
			// that passes.
			if( index > buffer.Length - Pid.ShortPidSize - 1 - dataLength )
				throw new ArgumentOutOfRangeException( "index" );

			this.Data = new byte[ dataLength ];

			System.Buffer.BlockCopy( buffer, index + Pid.ShortPidSize + 1, this.Data, 0, dataLength );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given PID
		/// and static data payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the data payload.</param>
		/// <param name="data">The data to attach as a payload to this Parameter ID.</param>
		public RealTimePidValue( Pid pid, byte[] data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID and String payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the String data.</param>
		/// <param name="data">The String data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, string data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID and byte payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the byte data.</param>
		/// <param name="data">The byte data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, byte data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an Int16 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Int16 data.</param>
		/// <param name="data">The Int16 data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, short data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an Int32 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Int32 data.</param>
		/// <param name="data">The Int32 data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, int data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an UInt16 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the UInt16 data.</param>
		/// <param name="data">The UInt16 data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, ushort data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an UInt32 payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the UInt32 data.</param>
		/// <param name="data">The UInt32 data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, uint data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an Single payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Single data.</param>
		/// <param name="data">The Single data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, float data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an Boolean payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the Boolean data.</param>
		/// <param name="data">The Boolean data to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, bool data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="RealTimePidValue"/> class from the given
		/// PID an <see cref="IPAddress"/> payload.
		/// </summary>
		/// <param name="pid">The Parameter ID to associate with the IP address.</param>
		/// <param name="data">The IP address to attach as a payload to the Parameter ID.</param>
		public RealTimePidValue( Pid pid, IPAddress data )
			: base( pid, data )
		{
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public override byte[] GetBytes()
		{
			byte[] arrReadValue = new byte[ this.Size ];

			// all real-time PIDs are shorter sized
			// validity of short PID assumed on creation
			this.Pid.GetBytes( PidLength.RealTime ).CopyTo( arrReadValue, 0 );

			// One length byte, so the payload must stay within 255 bytes, as in the base class.
			arrReadValue[ Pid.ShortPidSize ] = ( byte )this.Data.Length;

			this.Data.CopyTo( arrReadValue, Pid.ShortPidSize + 1 );

			return arrReadValue;
		}
	}
}
