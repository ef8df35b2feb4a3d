using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where a pane dragged over a docking indicator will be docked.
	/// </summary>
	public enum DockTarget
	{
		None = 0,
		Bottom,
		Floating,
		Left,
		Right,
		TabbedOrMdiChildren,
		Top,
	}
}
