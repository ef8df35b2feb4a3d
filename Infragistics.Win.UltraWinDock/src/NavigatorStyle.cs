using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The look of the pane navigator.
	/// </summary>
	public enum NavigatorStyle
	{
		Default = 0,
		VisualStudio2005,
		VisualStudio2008Vista,
		VisualStudio2008XP,
	}
}
