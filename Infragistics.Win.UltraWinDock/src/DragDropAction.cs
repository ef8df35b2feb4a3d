namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The drag and drop notification that a dock control passes to the dock manager.
	/// </summary>
	public enum DragDropAction
	{
		/// <summary>An object was dragged into the control.</summary>
		DragEnter,

		/// <summary>An object is dragged over the control.</summary>
		DragOver,

		/// <summary>An object was dragged out of the control.</summary>
		DragLeave,

		/// <summary>An object was dropped on the control.</summary>
		DragDrop,
	}
}
