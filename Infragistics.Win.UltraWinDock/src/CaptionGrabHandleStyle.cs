namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the style of the grab handle displayed in a caption.
	/// </summary>
	public enum CaptionGrabHandleStyle : int
	{
		/// <summary>
		/// The default grab handle style is used.
		/// </summary>
		Default = 0,

		/// <summary>
		/// No grab handle is displayed.
		/// </summary>
		None = 1,

		/// <summary>
		/// An Office 2003 style grab handle is displayed.
		/// </summary>
		Office2003 = 2,

		/// <summary>
		/// A grab handle without a glyph is used.
		/// </summary>
		NoGlyph = 3,
	}
}
