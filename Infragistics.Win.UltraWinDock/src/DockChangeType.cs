namespace Infragistics.Win.UltraWinDock
{
    #region DockChangeType

	/// <summary>
	/// Specifies the type of the dock operation that is about to take place.
	/// </summary>
    /// <seealso cref="BeforeDockChangeEventArgs"/>
    public enum DockChangeType
	{
		/// <summary>
		/// Specifies that a new sibling pane will be created.
		/// </summary>
		NewSiblingPane = 0,

		/// <summary>
		/// Specifies that a <see cref="DockAreaPane"/> is about to be created.
		/// </summary>
		NewDockArea = 1,

		/// <summary>
		/// Specifies that a tab group is about to be created.
		/// </summary>
		NewGroup = 2,

		/// <summary>
		/// A drag operation to reposition a pane in its floating window.
		/// </summary>
		FloatingWindowReposition = 3,

		/// <summary>
		/// A drag operation to reposition a sibling pane.
		/// </summary>
		SiblingPaneReposition = 4,

		/// <summary>
		/// Specifies that the panes are about to be displayed as Mdi children.
		/// </summary>
		DisplayAsMdiChildren = 5
	} 

	#endregion // DockChangeType
}
