/*
 * Exposes a settable time zone name for an object that has one.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IDefinesTimeZone
    {
        string TimeZoneName { get; set; }
    }
}
