using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where a dockable pane is: docked to a side of its host or floating.
	/// </summary>
	public enum DockedLocation
	{
		DockedLeft = 0,
		DockedBottom,
		DockedRight,
		DockedTop,
		Floating,
		FloatingOnTop,
	}
}
