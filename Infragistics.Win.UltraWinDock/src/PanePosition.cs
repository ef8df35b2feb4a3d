using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A position relative to a pane, where another pane is moved.
	/// </summary>
	public enum PanePosition
	{
		First = 0,
		ChildPaneLast,
		Last,
		Next,
		Previous,
		Tabbed,
	}
}
