/*
 * Label kind, taken from the high four bits of a label packet's byte 2.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public enum LabelType
    {
        Invalid,
        Channel,
        Site
    }
}
