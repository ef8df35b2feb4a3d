using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Gives the unit that has <see cref="ExistingAlias"/> the alias <see cref="NewAlias"/>; the
    /// payload is the two aliases, four bytes each, new one first.
    /// </summary>
    public class SetAlias : Packet
    {
        public GscAlias NewAlias { get; set; }

        public GscAlias ExistingAlias { get; set; }

        public SetAlias(PacketAddress address, GscAlias newAlias, GscAlias existingAlias)
            : base(PacketType.SetAlias, address)
        {
            NewAlias = newAlias;
            ExistingAlias = existingAlias;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(8);
            int offset = 0;
            GscBigEndianConverter.CopyToArray(NewAlias.Value, Payload, ref offset);
            GscBigEndianConverter.CopyToArray(ExistingAlias.Value, Payload, ref offset);
            return base.GetBytes();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1} -> {2}]", base.ToString(), ExistingAlias, NewAlias);
        }
    }
}
