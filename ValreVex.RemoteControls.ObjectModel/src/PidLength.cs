namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Specifies how to interpret the length field of a PID request packet.
	/// </summary>
	public enum PidLength
	{
		/// <summary>
		/// Determines how the length field of a PID request is interpreted.
		/// </summary>
		Normal = 0x00,
		RealTime = 0x01
	}
}
