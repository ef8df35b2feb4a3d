/*
 * Exposes a read-only hierarchy string for an object that has one.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
	public interface ISupportsHierarchy
	{
		string Hierarchy { get; }
	}
}
