namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// The command channel override mode.
	/// </summary>
	public enum CommandOverrideMode
	{
		/// <summary>
		/// Normal operation. 
		/// </summary>
		Normal,
		/// <summary>
		/// The command is controlled by macros.
		/// </summary>
		Macro,
		/// <summary>
		/// The command is controlled by a PLUS-X device.
		/// </summary>
		PlusX,
		/// <summary>
		/// The command is controlled by a remote SNMP manager.
		/// </summary>
		Snmp,
		/// <summary>
		/// The command is controlled by an Arc16 receiver.
		/// </summary>
		Arc16,
		/// <summary>
		/// The command is controlled by a timer channel.
		/// </summary>
		Timer,
	}
}
