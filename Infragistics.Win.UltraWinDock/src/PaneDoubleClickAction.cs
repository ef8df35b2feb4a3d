using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// What a double click on a pane caption or tab does.
	/// </summary>
	public enum PaneDoubleClickAction
	{
		Default = 0,
		None,
		ToggleDockedState,
	}
}
