namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the type of context menu for the <see cref="UltraDockManager.BeforeDockContextMenuDisplay"/> event.
	/// </summary>
    public enum DockContextMenuType
	{
		/// <summary>
		/// Context menu is about to be displayed over a pane.
		/// </summary>
		Pane = 0,

		/// <summary>
		/// Context menu is about to be displayed over an unpinned tab area or a tab in an unpinned tab area.
		/// </summary>
        UnpinnedTabArea = 1
	}
}
