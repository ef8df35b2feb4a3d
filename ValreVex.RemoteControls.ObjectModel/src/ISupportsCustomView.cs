namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Provides support to study a custom screen path
	/// </summary>
	public interface ISupportsCustomView
	{
		/// <summary>
		/// The name of the target custom screen file
		/// </summary>
		string CustomView { get; set; }
	}
}
