using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Groups of pane properties copied by InitializeFrom.
	/// </summary>
	[Flags]
	public enum PropertyCategories
	{
		None = 0,
		DefaultPaneSettings = 1,
		General = 2,
		GroupSettings = 4,
		Settings = 8,
		All = DefaultPaneSettings | General | GroupSettings | Settings,
	}
}
