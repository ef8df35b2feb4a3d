namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// The four address bytes of a packet header, right after the header ID: destination network
    /// and node, then source network and node.
    /// </summary>
    public class PacketAddress
    {
        public const int Size = 4;

        public byte DestinationNet { get; set; }
        public byte DestinationNode { get; set; }
        public byte SourceNet { get; set; }
        public byte SourceNode { get; set; }

        public PacketAddress(int destinationNet, int destinationNode, int sourceNet, int sourceNode)
        {
            DestinationNet = (byte)destinationNet;
            DestinationNode = (byte)destinationNode;
            SourceNet = (byte)sourceNet;
            SourceNode = (byte)sourceNode;
        }

        public PacketAddress(byte[] buffer, ref int index)
            : this(buffer[index], buffer[index + 1], buffer[index + 2], buffer[index + 3])
        {
            index += Size;
        }

        public void CopyToArray(byte[] buffer, ref int index)
        {
            buffer[index++] = DestinationNet;
            buffer[index++] = DestinationNode;
            buffer[index++] = SourceNet;
            buffer[index++] = SourceNode;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1} -> {2}.{3}", SourceNet, SourceNode, DestinationNet, DestinationNode);
        }
    }
}
