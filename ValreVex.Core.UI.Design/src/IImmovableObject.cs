namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Marks an editor control that stays where it is: clicking it does not select it for moving,
	/// and resizing keeps its position.
	/// </summary>
	public interface IImmovableObject
	{
	}
}
