using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Which docking indicators are shown while a pane is dragged.
	/// </summary>
	[Flags]
	public enum DockingIndicators
	{
		None = 0,
		Global = 1,
		Central = 2,
		GlobalAndCentral = Global | Central,
	}
}
