using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Sent by a unit when one of its blocks (set files) changes: the block's name and the time
    /// it was modified. The name takes a 20-byte field, as in the request for this information,
    /// of which the first three characters name the block.
    /// </summary>
    public class BlockModification : Packet
    {
        public string BlockName { get; set; }

        public DateTime ModificationTime { get; set; }

        public BlockModification(byte[] buffer) : base(buffer)
        {
            int startIndex = 0;
            BlockName = GscString.GetString(Payload, ref startIndex, 20).Substring(0, 3);
            ModificationTime = TimeF.GetDateValue(Payload, ref startIndex);
        }

        public BlockModification(PacketAddress address, string blockName, DateTime modificationTime)
            : base(PacketType.BlockModification, address)
        {
            BlockName = blockName;
            ModificationTime = modificationTime;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(26);
            int offset = 0;
            GscString.CopyToArray(BlockName, 20, Payload, ref offset);
            TimeF.CopyToArray(ModificationTime, Payload, ref offset);
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1} {2}]", base.ToString(), BlockName, ModificationTime);
        }
    }
}
