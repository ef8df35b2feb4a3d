namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// How a unit's default view is shown; the values match the DisplayMode list of
	/// DefaultViewContainer (0 Graphical, 1 Grid, 2 Logged Data) and the ViewMode setting.
	/// </summary>
	public enum DefaultViewMode
	{
		Graphical = 0,
		Grid = 1,
		Log = 2
	}
}
