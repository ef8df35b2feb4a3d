using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The look of the dock manager's windows.
	/// </summary>
	public enum WindowStyle
	{
		Default = 0,
		Office2003,
		Office2007,
		VC6,
		VSNet,
		VisualStudio2005,
		VisualStudio2008,
		Windows,
	}
}
