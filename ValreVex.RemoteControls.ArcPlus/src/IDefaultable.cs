namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents an object which can be initialized to its default state.
	/// </summary>
	public interface IDefaultable
	{
		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		void ResetToDefaultValues();
	}
}
