using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// What the pin button of a pane in a tab group pins.
	/// </summary>
	public enum PinButtonBehavior
	{
		Default = 0,
		PinTabGroup,
	}
}
