namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the severity of an alarm when it occurs for a status channel.
	/// </summary>
	public enum StatusSeverity
	{
		/// <summary>
		/// The alarm is a warning.
		/// </summary>
		Warning,
		/// <summary>
		/// The alarm is critical.
		/// </summary>
		Critical
	}
}
