using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A side of a pane where its caption or tabs are shown.
	/// </summary>
	public enum Location
	{
		Default = 0,
		Bottom,
		Left,
		Right,
		Top,
	}
}
