/*
 * Answers whether a given channel number is hidden on this object.
 */
namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsHiddenChannels
    {
        bool IsChannelHidden(int channelNumber);
    }
}
