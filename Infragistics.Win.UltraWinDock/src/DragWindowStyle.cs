using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// How the outline of a dragged pane is shown.
	/// </summary>
	public enum DragWindowStyle
	{
		Outline = 0,
		LayeredWindow,
		LayeredWindowWithIndicators,
		OutlineWithIndicators,
	}
}
