using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The look of the docking indicators.
	/// </summary>
	public enum DragIndicatorStyle
	{
		Default = 0,
		VisualStudio2005,
		VisualStudio2008Vista,
		VisualStudio2008XP,
	}
}
