namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents an ArcPlusSettings object that supports PLUS-X Control.
	/// </summary>
	public interface ISupportsPlusX
	{
		/// <summary>
		/// Gets or sets the plus x device id.
		/// </summary>
		/// <value>
		/// The plus x device id.
		/// </value>
		byte PlusXDeviceId { get; set; }
		/// <summary>
		/// Gets or sets the plus x device channel.
		/// </summary>
		/// <value>
		/// The plus x device channel.
		/// </value>
		ushort PlusXDeviceChannel { get; set; }
		/// <summary>
		/// Finds the plus x device.
		/// </summary>
		PlusXDevice FindPlusXDevice();
		/// <summary>
		/// Gets the plus x devices.
		/// </summary>
		/// <value>
		/// The plus x devices.
		/// </value>
		ArcPlusSettingsCollection<PlusXDevice> PlusXDevices { get; }
		/// <summary>
		/// Gets a value indicating whether [plus x in use].
		/// </summary>
		/// <value>
		///   <c>true</c> if [plus x in use]; otherwise, <c>false</c>.
		/// </value>
		bool PlusXInUse { get; }
		/// <summary>
		/// Clears the plus x binding.
		/// </summary>
		void ClearPlusXBinding();
	}
}
