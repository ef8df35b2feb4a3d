using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Whether a pane is docked or floating.
	/// </summary>
	public enum DockedState
	{
		None = 0,
		Docked,
		Floating,
		Unknown,
	}
}
