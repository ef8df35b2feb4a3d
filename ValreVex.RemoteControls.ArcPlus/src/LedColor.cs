namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the possible LED colors.
	/// </summary>
	public enum LedColor
	{
		/// <summary>
		/// Dark is zero, so a default value reads as Dark.
		/// </summary>
		Dark,
		Red,
		Green,
		Amber
	}
}
