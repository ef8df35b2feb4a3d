using System;
using System.Text;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Stores information about an event loaded from an ARC remote control.
	/// </summary>
	public class EventData : RemoteControlEvent
	{
		/// <summary>
		/// Gets a constant representing the maximum events stored in an ARC.
		/// </summary>
		public const int MaxEvents = 256;

		/// <summary>
		/// Gets a constant representing the text length of an event.
		/// </summary>
		public const int TextLength = 91;

		/// <summary>
		/// Retrieves or sets the <see cref="ArcEventCode"/> of this event.
		/// </summary>
		public ArcEventCode EventCode {
			get;
			set;
		}

		/// <summary>
		/// Gets the <see cref="EventData.EventCode">EventCode</see> represented
		/// as an <see cref="Int32"/> value.
		/// </summary>
		public override int EventType {
			get { return ( int )EventCode; }
		}

		private string m_text;
		/// <summary>
		/// Gets or sets the text of the event description; maximum 90 characters.
		/// </summary>
		public override string Text {
			get {
				return m_text;
			}
			set {
				// Cut to 90 characters so the 91-byte text field keeps room for the terminating
				// zero.
				if( value != null && value.Length > 90 ) {
					value = value.Substring( 0, 90 );
				}

				m_text = value;
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="EventData"/> class
		/// based on the given buffer.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		public EventData( byte[] buffer )
		{
			// Record layout: big-endian time at 0, big-endian code at 4, one zero byte at 6, 91
			// ASCII text bytes at 7, 98 bytes in all.
			this.EventTimeUtc = DateTime.SpecifyKind(ArcTime.GetDateTime( BigEndianConverter.ToUInt32( buffer, 0 ) ), DateTimeKind.Utc);
			this.EventCode = ( ArcEventCode )BigEndianConverter.ToUInt16( buffer, 4 );
			this.Text = "";

			// A buffer too short for the text leaves Text empty instead of failing; the time and
			// code reads above still need at least 6 bytes.
			try {
				this.Text = Encoding.ASCII.GetString( buffer, 7, TextLength ).TrimEnd( '\0' );
			} catch { }
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="EventData"/> class.
		/// </summary>
		public EventData()
		{

		}

		/// <summary>
		/// Gets a byte array that represents the current object instance.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the object instance.</returns>
		public byte[] GetBytes()
		{
			// 4 time bytes, 2 code bytes, 1 spare byte and 91 text bytes: 98 bytes in all.
			var data = new byte[ 4 + 2 + 1 + EventData.TextLength ];

			uint dateTime = ArcTime.GetArcTime( this.EventTimeUtc );
			ushort code = ( ushort )this.EventCode;
			// At most 90 characters plus the terminator fit the 91-byte field; any bytes left over
			// stay zero.
			var text = Encoding.ASCII.GetBytes( this.Text + '\0' );

			BigEndianConverter.GetBytes( dateTime ).CopyTo( data, 0 );
			BigEndianConverter.GetBytes( code ).CopyTo( data, 4 );
			data[ 6 ] = 0;
			text.CopyTo( data, 7 );

			return data;
		}

		/// <summary>
		/// Returns a Boolean value indicating whether the object instance represents an empty event entry.
		/// </summary>
		/// <returns><c>true</c> if the event is "blank" because the <see cref="Text"/> is empty and the
		/// event code is <see cref="ArcEventCode.None"/>; otherwise, <c>false</c></returns>
		public bool IsBlank()
		{
			// Text must be non-null here; the parameterless constructor does not set it.
			return ( this.Text.Length == 0 && this.EventCode == ArcEventCode.None );
		}

		/// <summary>
		/// Retrieves a general category for a supplied <see cref="ArcEventCode"/> value.
		/// </summary>
		public static EventCategory GetCategory( ArcEventCode code )
		{
			// the switch statement is not used since the number of
			// evaluations should be minimized; this code is executed
			// for every event loaded
			int intCode = ( int )code;

			// Code 0 has no category. The rest of the 16-bit range splits in thirds; for example
			// 0x6000 is a Warning.
			if( intCode == 0x0000 )
				return EventCategory.Unknown;

			if( intCode < 0x5555 ) {
				return EventCategory.General;
			} else if( intCode < 0xAAAA ) {
				return EventCategory.Warning;
			} else {
				return EventCategory.Error;
			}
		}
	}
}
