using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// What happens when the mouse rests on an unpinned tab.
	/// </summary>
	public enum UnpinnedTabHoverAction
	{
		Flyout = 0,
		DisplayToolTip,
		None,
	}
}
