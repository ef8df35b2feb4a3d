namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The state of the drag manager's drag operation.
	/// </summary>
	internal enum DragState
	{
		/// <summary>No drag is in progress.</summary>
		None,

		/// <summary>The mouse went down on a pane; the drag starts once it moves far enough.</summary>
		Pending,

		/// <summary>A pane is being dragged.</summary>
		Dragging,
	}
}
