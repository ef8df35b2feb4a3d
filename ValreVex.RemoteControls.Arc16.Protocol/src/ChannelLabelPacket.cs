/*
 * Label packet for a channel, adding the channel number taken from the low four bits of byte 2.
 */
namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public class ChannelLabelPacket : LabelPacket
    {
        public int ChannelNumber { get; set; }

        public ChannelLabelPacket(byte[] buffer)
            : base(buffer)
        {
            ChannelNumber = buffer[2] & 0xf;
        }

        public override string ToString()
        {
            // The channel number is zero-based in the packet, so channel 0 prints as "Ch. 1".
            return base.ToString() + " Ch. " + (ChannelNumber + 1) + " Label = " + Label;
        }
    }
}
