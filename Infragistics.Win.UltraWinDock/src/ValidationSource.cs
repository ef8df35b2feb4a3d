using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// What is validated when the active pane changes.
	/// </summary>
	public enum ValidationSource
	{
		HostControl = 0,
		AllDockAreas,
	}
}
