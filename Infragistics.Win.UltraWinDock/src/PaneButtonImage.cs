namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The images of the pane caption buttons. The values index the dock manager's image cache.
	/// </summary>
	internal enum PaneButtonImage
	{
		Close,
		Pin,
		Unpin,
		Maximize,
		Restore,
		Minimize,
		Menu,
		VCClose,
		VCExpandUp,
		VCExpandDown,
		VCExpandLeft,
		VCExpandRight,
	}
}
