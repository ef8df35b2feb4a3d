namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Marks an editor control whose child controls are its own parts: the editor does not list
	/// them as separate controls.
	/// </summary>
	public interface INonParentControl
	{
	}
}
