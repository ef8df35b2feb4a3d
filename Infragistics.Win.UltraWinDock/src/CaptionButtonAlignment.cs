namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the alignment of the caption buttons.
	/// </summary>
	public enum CaptionButtonAlignment : int
	{
		/// <summary>
		/// The buttons are aligned at the far end of the caption.
		/// </summary>
		Far = 0,

		/// <summary>
		/// The buttons are aligned at the near end of the caption.
		/// </summary>
		Near = 1,
	}
}
