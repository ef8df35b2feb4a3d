namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Gets the current state of an individual configuration data block.
	/// </summary>
	public enum PidState
	{
		/// <summary>
		/// The block state has not been initialized.
		/// </summary>
		Uninitialized,
		/// <summary>
		/// The block state was initialized to a default.
		/// </summary>
		BulkInitialize,
		/// <summary>
		/// The block state is synchronized with the unit.
		/// </summary>
		Ok,
		/// <summary>
		/// The block state is not synchronized with the unit.
		/// </summary>
		Dirty,
		/// <summary>
		/// The block has been re-written to the ArcPlus FLASH memory but the ArcPlus has not synchronized it internally in RAM.
		/// </summary>
		PendingFlashWrite
	}
}
