/*
 * Reply carrying an encryption key in its second value, where a first value of 0 means success.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class RequestEncryptionKeyAck : Ack
   {
      public override bool Success => this.Value1 == 0;

      public UInt16 EncryptionKey => this.Value2;

      public RequestEncryptionKeyAck(Byte[] buffer) : base(buffer)
      {
         // Swaps the two bytes of the parsed key, so 0x1234 becomes 0x3412; the outgoing
         // constructor stores its key unswapped.
         Byte[] encryptionBytes = BitConverter.GetBytes(this.EncryptionKey);
         Array.Reverse(encryptionBytes);
         this.Value2 = BitConverter.ToUInt16(encryptionBytes, 0);
      }

      public RequestEncryptionKeyAck(PacketAddress address, Boolean success, UInt16 encryptionKey)
         : base(PacketType.RequestEncryptionKey, address, (UInt16)(success ? 0 : 1), encryptionKey)
      {
      }

      public override String ToString()
      {
         String encryptionKey = this.Success ? this.EncryptionKey.ToString("X2") : "ERROR";
         return String.Format("{0} [{1}]", base.ToString(), encryptionKey);
      }
   }
}
