/*
 * Label packet naming a site; it adds only its own string form to the label its base decodes.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class SiteLabelPacket : LabelPacket
    {
        public SiteLabelPacket(byte[] buffer)
            : base(buffer)
        {
        }

        public override string ToString()
        {
            return base.ToString() + " = " + Label;
        }
    }
}
