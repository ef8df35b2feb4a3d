using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The parts of the navigator's item description.
	/// </summary>
	public enum NavigatorDescriptionType
	{
		Header = 0,
		Body,
		Body2,
	}
}
