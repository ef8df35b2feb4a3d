/*
 * Packet carrying a nine-byte encrypted password, copied as is into a nine-byte payload.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class SetPassword : Packet
   {
      public const int PasswordSize = 9;

      public Byte[] EncryptedPassword
      { get; set; }

      public SetPassword(PacketAddress address, Byte[] encryptedPassword)
         : base(PacketType.SetPassword, address)
      {
         // A null array or any length other than 9 is rejected here; the array is kept by
         // reference, and an array set later through the property is not checked.
         if (encryptedPassword == null)
         {
            throw new ArgumentNullException("encryptedPassword");
         }

         if(encryptedPassword.Length != PasswordSize)
         { 
            throw new ArgumentOutOfRangeException("encryptedPassword");
         }

         this.EncryptedPassword = encryptedPassword;
      }

      public override Byte[] GetBytes()
      {
         this.SetDataSize(9);
         Buffer.BlockCopy(this.EncryptedPassword, 0, this.Payload, 0, SetPassword.PasswordSize);

         return base.GetBytes();
      }
   }
}
