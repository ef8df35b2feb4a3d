using System;
namespace ValreVex.Core.IO
{
	/// <summary>
	/// Contains bad packet event information.
	/// </summary>
	public class BadPacketEventArgs: EventArgs
	{
		#region Fields

		/// <summary>
		/// Never null after construction, so GetData always works on an array.
		/// </summary>
		byte[] m_data = null;
		
		#endregion
		
		#region Properties (1)

		/// <summary>
		/// Gets the timestamp.
		/// </summary>
		public DateTime Timestamp { get; protected set; }

		#endregion Properties

		#region Constructors (1)
		
		/// <summary>
		/// Initializes an instance of the <see cref="BadPacketEventArgs" /> class.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="timestamp">The timestamp.</param>
		public BadPacketEventArgs(byte[] data, DateTime timestamp)
		{
			m_data = data;
			// A null payload becomes an empty array, so handlers see zero bytes instead of null.
			if (m_data == null)
			{
				m_data = new byte[0];
			}
			// The timestamp is supplied by the caller and is not read from the clock here.
			Timestamp = timestamp;
		}

		#endregion Constructors

		#region Methods (1)

		/// <summary>
		/// Returns a copy of the data that was received when this event occurred.
		/// </summary>
		public byte[] GetData()
		{
			return FastArray.CloneBuffer(m_data);
		}
		#endregion Methods

	}
}
