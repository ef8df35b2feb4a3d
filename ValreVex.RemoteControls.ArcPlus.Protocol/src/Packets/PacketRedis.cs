namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets
{
	/// <summary>
	/// Describes an ARC packet arriving over a Redis connection.
	/// </summary>
	public class PacketRedis : Packet
	{
		/// <summary>
		/// Retrieves the size of the maximum packet that can be sent to an ARC using Redis.
		/// </summary>
		public override int MaxSize
		{
			get { return 1500; }
		}

		/// <summary>
		/// Returns the number of bytes required to send this packet, not including its Messages.
		/// </summary>
		/// <remarks>
		/// A Redis packet carries only the message bytes, so there is no overhead.
		/// </remarks>
		public override int OverheadSize
		{
			get { return 0; }
		}

		/// <summary>
		/// Gets a byte array that represents the current packet.
		/// </summary>
		/// <returns>A byte array that represents the data contained within the packet.</returns>
		public override byte[] GetBytes()
		{
			// Only the message bytes are sent: there is no header, token or CRC.
			return this.Messages.GetBytes();
		}
	}
}
