namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Maps a <see cref="Map" /> can show; each names its "Maps.&lt;name&gt;.wmf" resource.
	/// </summary>
	public enum MapName
	{
		UnitedStates
	}
}
