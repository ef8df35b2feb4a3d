using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Opens a conversation with a unit; its payload is the data the unit checks (the encrypted
    /// password, or the MAC and key when loading firmware).
    /// </summary>
    public class InitiateConversation : Packet
    {
        public byte[] Data { get; set; }

        public InitiateConversation(byte[] buffer)
            : base(buffer)
        {
            Data = new byte[DataSize];
            Buffer.BlockCopy(Payload, 0, Data, 0, DataSize);
        }

        public InitiateConversation(PacketAddress address, byte[] data)
            : base(PacketType.InitiateConversation, address)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            Data = data;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(Data.Length);
            Buffer.BlockCopy(Data, 0, Payload, 0, Data.Length);
            return base.GetBytes();
        }
    }
}
