using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Tells that a block (set file) of the unit changed. Payload: the block name in a 3-byte
    /// field, then the time of the change (TimeF).
    /// </summary>
    public class BlockModification : Packet
    {
        public const int BlockNameSize = 3;

        public string BlockName { get; set; }

        public DateTime ModificationTime { get; set; }

        public BlockModification(byte[] buffer)
            : base(buffer)
        {
            int index = 0;
            BlockName = GscString.GetString(Payload, ref index, BlockNameSize);
            ModificationTime = TimeF.GetDateValue(Payload, ref index);
        }

        public override string ToString() =>
            String.Format("{0} [{1} {2}]", base.ToString(), BlockName, ModificationTime);
    }

    /// <summary>
    /// The answer to RequestBlockModificationInformation.
    /// </summary>
    public class BlockModificationInformation : BlockModification
    {
        public BlockModificationInformation(byte[] buffer)
            : base(buffer)
        {
        }
    }
}
