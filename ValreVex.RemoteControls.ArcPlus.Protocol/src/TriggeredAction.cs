using System;

namespace ValreVex.RemoteControls.ArcPlus.Protocol
{
	/// <summary>
	/// Stores information about a triggered action.
	/// </summary>
	/// <remarks>
	/// A <see cref="TriggeredAction"/> instance is immutable and may be shared among multiple objects
	/// without fear of modification.
	/// </remarks>
	public struct TriggeredAction
	{
		/// <summary>
		/// Returns a default or "no action" object.
		/// </summary>
		public static readonly TriggeredAction None = new TriggeredAction( ActionType.None, 255 );

		/// <summary>
		/// Returns a triggered action that specifies taking a capture.
		/// </summary>
		public static readonly TriggeredAction TakeCapture = new TriggeredAction( ActionType.TakeCapture );

		/// <summary>
		/// Gets the size of this object instance.
		/// </summary>
		public const int Size = 2;

		/// <summary>
		/// Retrieves or sets the value of the <see cref="TriggeredAction"/> object.
		/// </summary>
		public ushort Value {
			get;
			private set;
		}

		/// <summary>
		/// Retrieves the action described by the <see cref="TriggeredAction"/>.
		/// </summary>
		public ActionType Action {
			get {
				// The high byte holds the action and the low byte the channel.
				return ( ActionType )( Value >> 8 );
			}
		}

		/// <summary>
		/// Retrieves the numeric channel that the <see cref="TriggeredAction.Action"/> is associated with.
		/// </summary>
		public int ChannelNumber {
			get {
				return Value & 0xFF;
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="TriggeredAction"/> class
		/// based off a received packet.
		/// </summary>
		/// <param name="value">A <see cref="UInt16"/> value representing the action.</param>
		public TriggeredAction( ushort value ) : this()
		{
			this.Value = value;
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="TriggeredAction"/> class.
		/// </summary>
		/// <param name="action">An <see cref="ActionType"/> that specifies the action.</param>
		public TriggeredAction( ActionType action )
			: this( action, 0 )
		{
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="TriggeredAction"/> class.
		/// </summary>
		/// <param name="action">An <see cref="ActionType"/> that specifies the action.</param>
		/// <param name="channelNumber">The affected channel.</param>
		public TriggeredAction( ActionType action, int channelNumber ) : this()
		{
			// Action 3 on channel 10 gives 0x030A; the channel is masked to its low byte, so 256
			// becomes 0.
			this.Value = ( ushort )( ( (int)action << 8 ) + ( channelNumber & 0xFF ) );
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="TriggeredAction"/> class.
		/// </summary>
		/// <param name="buffer">A buffer containing structured data for the object.</param>
		public TriggeredAction( byte[] buffer )
			: this( BitConverter.ToUInt16( buffer, 0 ) )
		{
		}

		/// <summary>
		/// Attempts to parse a <see cref="TriggeredAction"/> out of a given buffer.
		/// </summary>
		/// <param name="buffer">The buffer to parse for data.</param>
		/// <param name="index">Where, within the buffer, to start parsing.</param>
		/// <param name="value">Stores the parsed data. Initialized to zero-value if not found.</param>
		/// <returns><c>true</c> if the data as parsed, otherwise <c>false</c>.</returns>
		public static bool TryParse( byte[] buffer, int index, out TriggeredAction value )
		{
			value = new TriggeredAction();
			bool parsed = false;

			if( buffer != null ) {
				if( index <= buffer.Length - Size ) {
					// The two bytes are read in host byte order, matching GetBytes.
					value = new TriggeredAction( BitConverter.ToUInt16( buffer, index ) );
					parsed = true;
				}
			}

			return parsed;
		}

		/// <summary>
		/// Retrieves a byte array that identifies the stored action.
		/// </summary>
		/// <returns>A two-member array, where the low order comes first.</returns>
		public byte[] GetBytes()
		{
			return BitConverter.GetBytes( Value );
		}

		#region Overrides

		/// <summary>
		/// Retrieves a <see cref="String"/> value which represents the serialized version
		/// of this instance.
		/// </summary>
		/// <returns>A string value.</returns>
		public override string ToString()
		{
			// Channels are shown 1-based, so channel 0 prints as 1.
			int channel = this.ChannelNumber + 1;
			string serialized = channel.ToString();

			// Actions not listed here print as the bare channel number.
			switch( this.Action ) {
				case ActionType.Lower:
					serialized = "Lower channel " + serialized;
					break;
				case ActionType.Raise:
					serialized = "Raise channel " + serialized;
					break;
				case ActionType.StartMacro:
					serialized = "Start macro " + serialized;
					break;
				case ActionType.StopMacro:
					serialized = "Stop macro " + serialized;
					break;
				case ActionType.TakeCapture:
					serialized = "Take Capture";
					break;
				case ActionType.StartTimer:
					serialized = "Start Timer " + serialized;
					break;
				case ActionType.StopTimer:
					serialized = "Stop Timer " + serialized;
					break;
				case ActionType.ResetTimer:
					serialized = "Reset Timer " + serialized;
					break;
				case ActionType.None:
					serialized = "None";
					break;
			}

			return serialized;
		}

		#endregion Overrides

		#region Comparer override members

		/// <summary>
		/// Compares two instances, a and b, for equality.
		/// </summary>
		/// <param name="a">The first object to compare.</param>
		/// <param name="b">The second object to compare.</param>
		/// <returns>
		/// <c>true</c> if the two objects have the same numeric value,
		/// otherwise, <c>false</c>.
		/// </returns>
		public static bool operator ==( TriggeredAction a, TriggeredAction b )
		{
			// A boxed struct is never null, so this comes down to comparing Value.
			if( ( object )a == null || ( object )b == null )
				return false;
			else
				return ( a.Value == b.Value );
		}

		/// <summary>
		/// Compares two instances, a and b, for inequality.
		/// </summary>
		/// <param name="a">The first object to compare.</param>
		/// <param name="b">The second object to compare.</param>
		/// <returns>
		/// <c>true</c> if the two objects have different numeric values,
		/// otherwise, <c>false</c>.
		/// </returns>
		public static bool operator !=( TriggeredAction a, TriggeredAction b )
		{
			return !( a == b );
		}

		/// <summary>
		/// Compares this instance to another <see cref="Object"/> instance.
		/// </summary>
		/// <param name="obj">The object to compare against this instance.</param>
		/// <returns>
		/// <c>true</c> if the two objects have the same value; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals( object obj )
		{
			// A null or non-TriggeredAction argument compares unequal.
			return ( obj is TriggeredAction && this == ( TriggeredAction )obj );
		}

		/// <summary>
		/// Retrieves a hash code specifically for this instance.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			return this.Value.GetHashCode();
		}

		#endregion Comparer override members
	}
}
