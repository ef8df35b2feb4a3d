using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where the navigator shows the description of the selected item.
	/// </summary>
	public enum NavigatorItemDescriptionLocation
	{
		Default = 0,
		BelowLists,
		HeaderAndFooter,
		None,
	}
}
