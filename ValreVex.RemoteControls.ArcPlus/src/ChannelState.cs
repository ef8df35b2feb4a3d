namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the possible state of a channel.
	/// </summary>
	public enum ChannelState
	{
		/// <summary>
		/// Gets the value of 'nonexistent'.
		/// </summary>
		Nonexistent,
		/// <summary>
		/// Gets a value of 'online'.
		/// </summary>
		Online,
		/// <summary>
		/// Gets a value of 'missing'.
		/// </summary>
		Missing,
		// Used by the code (a polled channel reported not online); not in the sources.
		Offline,
	}
}
