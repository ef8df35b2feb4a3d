using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Ends a block transfer: the number of bytes sent and the block's name, laid out as in
    /// <see cref="QuerySendBlock"/> (four-byte size, 20-byte name).
    /// </summary>
    public class TransferFinish : Packet
    {
        public uint BlockSize { get; set; }

        public string BlockName { get; set; }

        public TransferFinish(byte[] buffer) : base(buffer)
        {
            int startIndex = 0;
            BlockSize = GscBigEndianConverter.ToUInt32(Payload, ref startIndex);
            BlockName = GscString.GetString(Payload, ref startIndex, 20);
        }

        public TransferFinish(PacketAddress address, uint blockSize, string blockName)
            : base(PacketType.TransferFinish, address)
        {
            BlockSize = blockSize;
            BlockName = blockName;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(24);
            int offset = 0;
            GscBigEndianConverter.CopyToArray(BlockSize, Payload, ref offset);
            GscString.CopyToArray(BlockName, 20, Payload, ref offset);
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1} {2} bytes]", base.ToString(), BlockName, BlockSize);
        }
    }
}
