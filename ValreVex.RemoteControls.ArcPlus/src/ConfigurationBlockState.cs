namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the state of a configuration block with regard to the ArcPlus unit.
	/// </summary>
	public enum ConfigurationBlockState
	{
		/// <summary>
		/// No dirty objects exist within the configuration block.
		/// </summary>
		Synchronized,
		/// <summary>
		/// Signals that dirty objects were found within the configuration block.
		/// </summary>
		NotSynchronized,
		/// <summary>
		/// Indicates that the synchronization action is in progress.
		/// </summary>
		Synchronizing,
	}
}
