using System;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// A <see cref="PollChannelValue"/> object provides information
	/// about the status of a <see cref="PollChannel"/>.
	/// </summary>
	public class PollChannelValue : IPayloadValue, IWritable
	{
		/// <summary>
		/// Gets the value of the <see cref="PollChannelValueSize"/> constant,
		/// indicating the number of bytes of a <see cref="PollChannelValue"/> object.
		/// </summary>
		public const int PollChannelValueSize = 6;

		/// <summary>
		/// Offsets into the 4-byte data block that follows the type and index bytes. The online and
		/// alarm flags share byte 0.
		/// </summary>
		private enum MeterChannelPosition
		{
			OnlineState = 0,
			AlarmState = 0,
			DecimalPlace = 1,
			Value = 2
		}

		private enum StatusChannelPosition
		{
			OnlineState = 0,
			AlarmState = 0,
			Value = 1
		}

		/// <summary>
		/// Flag bits of data byte 0: bit 0 hidden, bit 1 online (read inverted), bits 4 to 6 alarm
		/// region, bit 7 muted.
		/// </summary>
		private const int HiddenBitmask = 0x01;
		private const int OnlineBitmask = 0x02;
		private const int MutedBitmask = 0x80;
		private const int AlarmRegionBitmask = 0x70;

		private PollChannelType m_Type;
		/// <summary>
		/// The <see cref="PollChannelType"/> for this instance.
		/// </summary>
		public PollChannelType Type {
			get { return m_Type; }
		}

		private byte m_Index;
		/// <summary>
		/// The channel index for this instance.
		/// </summary>
		public byte Channel { 
			get { return m_Index; }
		}

		/// <summary>
		/// Always four bytes, which keeps Size at 6: type, index and data.
		/// </summary>
		private byte[] m_Data = new byte[ 4 ];

		/// <summary>
		/// Instantiates a new instance of the <see cref="PollChannelValue"/> class.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		/// <param name="index">The starting index within the buffer to parse the object's data.</param>
		public PollChannelValue( byte[] buffer, int index )
		{
			if( buffer == null )
				throw new ArgumentNullException( "buffer" );

			// Overflow-safe range check; a 6-byte record in a 12-byte buffer accepts index 0
			// through 6.
			if( index > buffer.Length - this.Size )
				throw new DataMisalignedException();

			m_Type = ( PollChannelType )buffer[ index ];
			m_Index = buffer[ index + 1 ];

			// Copies the four data bytes at index + 2 through index + 5.
			Buffer.BlockCopy( buffer, index + 2, m_Data, 0, m_Data.Length );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="PollChannelValue"/> class.
		/// </summary>
		/// <param name="type">The <see cref="PollChannelType"/> for the channel.</param>
		/// <param name="channel">The channel index.</param>
		/// <param name="value">For <see cref="PollChannelType.Meter"/>,
		/// this is a scaled integer representing the current value. For <see cref="PollChannelType.Status"/> channels,
		/// this value is interpreted as a <see cref="Boolean"/>, where 0f is <c>false</c>, and everything else
		/// is <c>true</c>; this allows the caller to pass the following literals: 0, 1, true, false, 0f, and 1f. For
		/// <see cref="PollChannelType.System"/> channels, the value passed is interpreted as a byte value indicating the
		/// number of entries. For <see cref="PollChannelType.Command"/> channels, the value is not stored.
		/// </param>
		public PollChannelValue( PollChannelType type, byte channel, float value )
		{
			m_Type = type;
			m_Index = channel;

			switch( type )
			{
				// Only the count byte is set; the other three stay zero, so GetCount reads the
				// same number back.
				case PollChannelType.System:
					m_Data[ 0 ] = ( byte )value;
					break;
					
				// Flags are cleared and the state goes in byte 1. Casting 1f or true gives 1 and
				// 0f gives 0.
				case PollChannelType.Status:
					m_Data[ 0 ] = 0;
					m_Data[ 1 ] = ( byte )value;
					break;

				case PollChannelType.Command:
					break;

				case PollChannelType.Meter:
					m_Data[ 0 ] = 0;
					m_Data[ 1 ] = 0;

					BitConverter.GetBytes(( short )value).CopyTo( m_Data, 2 );
					break;
			}
		}

		/// <summary>
		/// Gets the number of bytes that an object instance occupies.
		/// </summary>
		public int Size
		{
			get
			{
				return PollChannelValueSize;
			}
		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes()
		{
			var buffer = new byte[ this.Size ];

			buffer[ 0 ] = ( byte )m_Type;
			buffer[ 1 ] = m_Index;

			Buffer.BlockCopy( m_Data, 0, buffer, 2, m_Data.Length );

			return buffer;
		}

		/// <summary>
		/// Converts the binary data representation into the corresponding whole number.
		/// </summary>
		/// <returns>A signed 32-bit integer corresponding to the data represented by the object instance.</returns>
		public int ToInteger()
		{
			// Reads all four data bytes as one integer in host byte order, whatever the channel
			// type.
			return BitConverter.ToInt32( m_Data, 0 );
		}

		/// <summary>
		/// Retrieves the decimal places for the current object instance.
		/// </summary>
		/// <returns>The decimal places, only valid when <see cref="Type"/> is <see cref="PollChannelType.Meter"/>.</returns>
		public byte GetDecimalPlaces()
		{
			return ( m_Type == PollChannelType.Meter )
				? m_Data[ ( int )MeterChannelPosition.DecimalPlace ] : ( byte )0;
		}

		/// <summary>
		/// Retrieves the literal scaled value for the current object instance.
		/// </summary>
		/// <returns>The scaled value.</returns>
		public short GetScaledValue()
		{
			// No type check here; bytes 2 and 3 are read for any channel type.
			return BitConverter.ToInt16( m_Data, ( int )MeterChannelPosition.Value );
		}

		/// <summary>
		/// Retrieves a normalized <see cref="Single"/> value that represents a decimalized meter reading.
		/// </summary>
		/// <returns>
		/// A <see cref="Single"/> value that is always a decimal number; e.g. 2.7060 or 87.02. If this
		/// <see cref="PollChannelValue"/> does not represent a meter (<see cref="Type"/> != <see cref="PollChannelType.Meter"/>),
		/// this value always returns 0f.
		/// </returns>
		public float GetMeterValue()
		{
			if( m_Type != PollChannelType.Meter )
				return 0f;

			// Worked example: raw value 2706 with 3 decimal places gives 2706 × 0.001 = 2.706.
			float value = BitConverter.ToInt16( m_Data, ( int )MeterChannelPosition.Value );
			float[] decimalProductArray = { 1f, 0.1f, 0.01f, 0.001f, 0.0001f };
			byte decimalPlace = this.GetDecimalPlaces();

			if( decimalPlace > 4 ) return 10000f;

			return value * decimalProductArray[ ( int )this.GetDecimalPlaces() ];
		}

		/// <summary>
		/// Retrieves the real-time state of a status channel.
		/// </summary>
		/// <returns>
		/// Only valid when <see cref="Type"/> is <see cref="PollChannelType.Status"/>,
		/// returns <c>true</c> if the channel's real-time state is active; otherwise, returns
		/// <c>false</c> for all conditions.
		/// </returns>
		public bool GetStatus()
		{
			// Any nonzero byte at offset 1 counts as active.
			return ( m_Type != PollChannelType.Status )
				? false : BitConverter.ToBoolean( m_Data,
				( int )StatusChannelPosition.Value );
		}

		/// <summary>
		/// Retrieves the number of entries present on the remote unit.
		/// </summary>
		/// <returns>
		/// The number of entries. Only valid when <see cref="Type"/> is <see cref="PollChannelType.System"/>;
		/// all other conditions return 0.
		/// </returns>
		public int GetCount()
		{
			// The count is read across all four data bytes, so bytes 1 to 3 must be zero for a
			// one-byte count.
			return ( m_Type != PollChannelType.System )
				? 0 : BitConverter.ToInt32( m_Data, 0 );
		}

		/// <summary>
		/// Retrieves a <see cref="Boolean"/> value indicating the hidden state of a meter or status channel.
		/// </summary>
		/// <returns>
		/// Returns <c>false</c> for <see cref="PollChannelType.System"/>, or when <see cref="Type"/>
		/// is set to an unknown condition. Could be <c>false</c> for <see cref="PollChannelType.Status"/>
		/// and <see cref="PollChannelType.Meter"/>.
		/// </returns>
		public bool GetHiddenState()
		{
			switch( m_Type )
			{
				case PollChannelType.System:
					return false;

				case PollChannelType.Status:
					return ( m_Data[ 0 ] & HiddenBitmask ) == HiddenBitmask;

				case PollChannelType.Meter:
					return ( m_Data[ 0 ] & HiddenBitmask ) == HiddenBitmask;

				default:
					return false;
			}
		}

		/// <summary>
		/// Retrieves a <see cref="Boolean"/> value indicating the online state of a meter or status channel.
		/// </summary>
		/// <returns>
		/// Returns <c>false</c> for <see cref="PollChannelType.System"/>, or when <see cref="Type"/>
		/// is set to an unknown condition. Could be <c>false</c> for <see cref="PollChannelType.Status"/>
		/// and <see cref="PollChannelType.Meter"/>.
		/// </returns>
		public bool GetOnlineState()
		{
			switch( m_Type )
			{
				case PollChannelType.System:
					return false;

				case PollChannelType.Status:
					// The bit is inverted: a set online bit reports offline, a clear bit reports
					// online.
					return !( ( ( m_Data[ 0 ] & OnlineBitmask ) == OnlineBitmask ) );

				case PollChannelType.Meter:
					return !( ( ( m_Data[ 0 ] & OnlineBitmask ) == OnlineBitmask ) );

				default:
					return false;
			}
		}
		/// <summary>
		/// Muted is bit 7 of the flags byte for status and meter channels; other types report
		/// false.
		/// </summary>
		public bool GetMutedState()
		{
			switch( m_Type )
			{
				case PollChannelType.System:
					return false;

				case PollChannelType.Status:
					return ( m_Data[ 0 ] & MutedBitmask ) == MutedBitmask;

				case PollChannelType.Meter:
					return ( m_Data[0] & MutedBitmask ) == MutedBitmask;

				default:
					return false;
			}
		}

		/// <summary>
		/// Retrieves the <see cref="SystemChannels">System</see> channel associated with the current object instance.
		/// </summary>
		/// <returns>
		/// The system channel, or <see cref="SystemChannels.Unknown"/> if <see cref="Type"/> is not
		/// <see cref="PollChannelType.System"/>.
		/// </returns>
		public SystemChannels GetSystemChannel()
		{
			// The channel index byte is reinterpreted as the system channel.
			return ( m_Type == PollChannelType.System )
				? ( SystemChannels )( m_Index )
				: SystemChannels.Unknown;
		}

		/// <summary>
		/// Retrieves the alarm region of a <see cref="PollChannelType.Meter"/> Channel Group.
		/// </summary>
		/// <returns>The alarm region the meter is in.</returns>
		public MeterAlarmRegion GetMeterAlarmRegion()
		{
			// store into temp just to make sorting a little easier
			int region = ( m_Data[ 0 ] & AlarmRegionBitmask ) >> 4;

			// The region is a 3-bit field; 7 and 6 are the low regions and 3 to 5 map to Unknown.
			// Example: flags 0x72 gives region 7, LowWarning.
			switch( region ) {
				case 0:
					return MeterAlarmRegion.Normal;
				case 1:
					return MeterAlarmRegion.HighWarning;
				case 2:
					return MeterAlarmRegion.HighCritical;
				case 7:
					return MeterAlarmRegion.LowWarning;
				case 6:
					return MeterAlarmRegion.LowCritical;
				default:
					return MeterAlarmRegion.Unknown;
			}
		}

		/// <summary>
		/// Retrieves the alarm region of a <see cref="PollChannelType.Status"/> Channel Group.
		/// </summary>
		/// <returns>The alarm region the status channel is in.</returns>
		public StatusAlarmRegion GetStatusAlarmRegion()
		{
			// store into temp just to make sorting a little easier
			int region = ( m_Data[ 0 ] & AlarmRegionBitmask ) >> 4;

			// Only regions 0 and 1 are defined for status channels; every other value is Unknown.
			switch( region ) {
				case 0:
					return StatusAlarmRegion.Normal;
				case 1:
					return StatusAlarmRegion.Alarm;
				default:
					return StatusAlarmRegion.Unknown;
			}
		}
	}
}
