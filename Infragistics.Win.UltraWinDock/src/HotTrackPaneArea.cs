using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The area of a pane the mouse is over.
	/// </summary>
	public enum HotTrackPaneArea
	{
		None = 0,
		Caption,
		SlidingGroup,
		Tab,
	}
}
