using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Groups of the dock manager's events.
	/// </summary>
	public enum DockManagerEventGroups
	{
		AllEvents = 0,
		AfterEvents,
		BeforeEvents,
	}
}
