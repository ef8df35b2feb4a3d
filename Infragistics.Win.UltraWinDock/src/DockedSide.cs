using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A side of the host control that panes dock or unpin to.
	/// </summary>
	public enum DockedSide
	{
		Left = 0,
		Bottom,
		Right,
		Top,
	}
}
