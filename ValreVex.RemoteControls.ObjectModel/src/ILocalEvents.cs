namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A unit whose event list is kept by the program rather than read from the unit.
    /// </summary>
    public interface ILocalEvents
    {
        IEventList EventList { get; }
    }
}
