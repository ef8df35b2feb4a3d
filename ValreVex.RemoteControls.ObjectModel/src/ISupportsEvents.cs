/*
 * Gives access to an object's event list and its new-event notifications.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsEvents
    {
        IEventList EventList { get; }
    }
}
