using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Ends a block transfer. Payload: the 4-byte size of the block, then its name in a 20-byte
    /// field, as in QuerySendBlock.
    /// </summary>
    public class TransferFinish : Packet
    {
        public const int BlockNameSize = 20;

        public uint BlockSize { get; set; }

        public string BlockName { get; set; }

        public TransferFinish(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            BlockSize = GscBigEndianConverter.ToUInt32(Payload, ref index);
            BlockName = GscString.GetString(Payload, ref index, BlockNameSize);
        }

        public TransferFinish(PacketAddress address, uint blockSize, string blockName)
            : base(PacketType.TransferFinish, address)
        {
            BlockSize = blockSize;
            BlockName = blockName;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(4 + BlockNameSize);
            int index = 0;
            GscBigEndianConverter.CopyToArray(BlockSize, Payload, ref index);
            GscString.CopyToArray(BlockName, BlockNameSize, Payload, ref index);
            return base.GetBytes();
        }

        public override string ToString() =>
            String.Format("{0} [{1} Size: {2}]", base.ToString(), BlockName, BlockSize);
    }
}
