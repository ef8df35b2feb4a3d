namespace Infragistics.Win.UltraWinDock
{
    #region ChildPaneStyle
    /// <summary>
	/// Specifies how the child panes of a group are arranged.
	/// </summary>
	public enum ChildPaneStyle : int
	{
		/// <summary>
		/// Specifies that the child panes are split vertically.
		/// </summary>
		VerticalSplit = 0,

		/// <summary>
		/// Specifies that the child panes are split horizontally.
		/// </summary>
		HorizontalSplit = 1,

		/// <summary>
		/// Specifies that the child panes are displayed in a tab group.
		/// </summary>
		TabGroup = 2,

		/// <summary>
		/// Specifies that the child panes are displayed in a sliding group.
		/// </summary>
		SlidingGroup = 3

	}
	#endregion // ChildPaneStyle
}
