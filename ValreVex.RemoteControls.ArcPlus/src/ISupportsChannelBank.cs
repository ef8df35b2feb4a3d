namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Defines the required properties of an object which supports assignment of the channel to one or more ChannelBanks.
	/// </summary>
	public interface ISupportsChannelBank
	{
		/// <summary>
		/// Gets or sets the channel bank flags.
		/// </summary>
		/// <value>
		/// The channel bank flags.
		/// </value>
		byte[] ChannelBankFlags { get; set; }
	}
}
