/*
 * Declares a generic contract with two operations, Swap and CopyTo, each taking another T.
 */
namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public interface ISwappable<T>
    {
        void Swap(T pair);
        void CopyTo(T target);
    }
}
