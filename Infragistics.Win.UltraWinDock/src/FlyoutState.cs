using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The state of the flyout of an unpinned pane.
	/// </summary>
	public enum FlyoutState
	{
		Hidden = 0,
		Closing,
		Displayed,
		DisplayedPotentialHide,
		ForceClosing,
		Opening,
		OpeningMouseHover,
	}
}
