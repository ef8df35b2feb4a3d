/*
 * Parses an incoming capture notice: a big-endian 16-bit capture count, a 4-byte alias, and then
 * one 46-byte Capture, all read in order with a single index.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
    public class CaptureNotification : Packet
    {
        public ushort CaptureCount { get; set; }

        public GscAlias Alias { get; set; }

        public Capture Capture { get; set; }

        public CaptureNotification(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            CaptureCount = GscBigEndianConverter.ToUInt16(Payload, ref index);
            Alias = new GscAlias(GscBigEndianConverter.ToUInt32(Payload, ref index));
            Capture = new Capture(Payload, ref index);
        }

        public override string ToString()
        {
            return string.Format("{0} [New capture on {1} at {2}]", base.ToString(), Alias, Capture.Timestamp);
        }
    }
}
