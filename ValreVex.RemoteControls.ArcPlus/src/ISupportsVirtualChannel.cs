namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents an object which can be configured as a channel type supporting Virtual Channel Configuration.
	/// </summary>
	public interface ISupportsVirtualChannel : ISupportsPlusX
	{
		/// <summary>
		/// Gets or sets the virtual channel definition.
		/// </summary>
		/// <value>
		/// The virtual channel definition.
		/// </value>
		byte[] VirtualChannelDefinition { get; set; }
		/// <summary>
		/// Gets or sets the mode of the virtual channel.
		/// </summary>
		/// <value>
		/// The mode of the virtual channel.
		/// </value>
		VirtualChannelMode VirtualChannelMode { get; set; }

	}
}
