using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The buttons of a pane caption.
	/// </summary>
	public enum PaneButton
	{
		Close = 0,
		Maximize,
		Menu,
		Minimize,
		Pin,
	}
}
