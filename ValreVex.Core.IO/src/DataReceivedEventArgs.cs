using System;
namespace ValreVex.Core.IO
{
	/// <summary>
	/// Contains data that was received.
	/// </summary>
	public class DataReceivedEventArgs : EventArgs
	{
		#region Fields
		
		/// <summary>
		/// Holds the caller's array. A null is kept as null here, whereas BadPacketEventArgs swaps
		/// null for an empty array.
		/// </summary>
		byte[] m_data = null;
		
		#endregion
		
		#region Methods (2) 

		// Public Methods (2) 

		/// <summary>
		/// Returns a copy of the data that was received.
		/// </summary>
		public byte[] GetData()
		{
			// Every call goes back to the stored array, so repeated calls do not build on each
			// other.
			return FastArray.CloneBuffer(m_data);
		}

		// Constructors
		
		/// <summary>
		/// Initializes an instance of the <see cref="DataReceivedEventArgs" /> class.
		/// </summary>
		/// <param name="data">The data that was received.</param>
		public DataReceivedEventArgs(byte[] data)
		{
			m_data = data;
		}
		#endregion Methods 
	}
}
