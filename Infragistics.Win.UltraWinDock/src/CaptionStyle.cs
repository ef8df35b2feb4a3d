namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the style of a pane caption.
	/// </summary>
	public enum CaptionStyle : int
	{
		/// <summary>
		/// The default caption style is used.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Visual Studio .NET style captions.
		/// </summary>
		VSNet = 1,

		/// <summary>
		/// Windows style captions.
		/// </summary>
		Windows = 2,

		/// <summary>
		/// Visual C++ 6 style captions.
		/// </summary>
		VC6 = 3,

		/// <summary>
		/// Office 2003 style captions.
		/// </summary>
		Office2003 = 4,

		/// <summary>
		/// Visual Studio 2005 style captions.
		/// </summary>
		VisualStudio2005 = 5,

		/// <summary>
		/// Office 2007 style captions.
		/// </summary>
		Office2007 = 6,

		/// <summary>
		/// Visual Studio 2008 style captions.
		/// </summary>
		VisualStudio2008 = 7,
	}
}
