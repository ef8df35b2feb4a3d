/*
 * Base for received label packets: it reads a seven-character ASCII label from byte 3 with
 * surrounding spaces trimmed, and the label kind from the high four bits of byte 2.
 * CreateLabelPacket reads the same bits to choose the channel or site subclass.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    public abstract class LabelPacket : Packet
    {
        public string Label { get; set; }
        public LabelType LabelType { get; set; }

        public const int LabelLength = 7;

        protected LabelPacket(byte[] buffer)
            : base(buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            
            // Bytes 3 to 9 hold the label, which fits the ten-byte size required for label
            // packets.
            Label = Encoding.ASCII.GetString(buffer, MinimumPacketLength, LabelLength).Trim();
            LabelType = (LabelType)(buffer[2] >> 4);
        }

        public static LabelPacket CreateLabelPacket(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            LabelPacket labelPacket = null;
            // Any label kind other than Channel or Site leaves the result null.
            switch ((LabelType)(buffer[2] >> 4))
            {
                case LabelType.Channel:
                    labelPacket = new ChannelLabelPacket(buffer);
                    break;
                case LabelType.Site:
                    labelPacket = new SiteLabelPacket(buffer);
                    break;
            }

            return labelPacket;
        }
    }
}
