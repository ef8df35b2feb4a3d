using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Opens a conversation (log-on) with a unit; the payload is the password encrypted with the
    /// unit's encryption key, nine bytes as in <see cref="SetPassword"/> (all zero to only identify the unit).
    /// </summary>
    public class InitiateConversation : Packet
    {
        public byte[] EncryptedPassword { get; set; }

        public InitiateConversation(byte[] buffer) : base(buffer)
        {
            EncryptedPassword = new byte[SetPassword.PasswordSize];
            Buffer.BlockCopy(Payload, 0, EncryptedPassword, 0, Math.Min(Payload.Length, SetPassword.PasswordSize));
        }

        public InitiateConversation(PacketAddress address, byte[] encryptedPassword)
            : base(PacketType.InitiateConversation, address)
        {
            if (encryptedPassword == null)
            {
                throw new ArgumentNullException("encryptedPassword");
            }
            if (encryptedPassword.Length != SetPassword.PasswordSize)
            {
                throw new ArgumentOutOfRangeException("encryptedPassword");
            }
            EncryptedPassword = encryptedPassword;
        }

        public override byte[] GetBytes()
        {
            SetDataSize(SetPassword.PasswordSize);
            Buffer.BlockCopy(EncryptedPassword, 0, Payload, 0, SetPassword.PasswordSize);
            return base.GetBytes();
        }
    }
}
