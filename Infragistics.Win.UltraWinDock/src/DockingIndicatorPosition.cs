using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where a docking indicator is shown.
	/// </summary>
	public enum DockingIndicatorPosition
	{
		Left = 0,
		Bottom,
		Center,
		Right,
		Top,
	}
}
