using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A part of a docking indicator that a drop can target.
	/// </summary>
	public enum DockingIndicatorPortion
	{
		Left = 0,
		Bottom,
		CenterBottom,
		CenterLeft,
		CenterRight,
		CenterTabbed,
		CenterTop,
		Right,
		Top,
	}
}
