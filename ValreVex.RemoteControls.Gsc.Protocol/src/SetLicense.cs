/*
 * Packet that sets a six-character serial number as the licence, written as UTF-8 into a six-byte
 * payload.
 */
using System;
using System.Text;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class SetLicense : Packet
   {
      public const int SerialNumberLength = 6;

      public String SerialNumber
      { get; set; }

      public SetLicense(PacketAddress address, String serialNumber)
         : base(PacketType.SetLicense, address)
      {
         this.SerialNumber = serialNumber;
      }

      public SetLicense(byte[] buffer)
         : base(buffer)
      {
         // Decodes exactly the first six payload bytes, whatever the declared data size.
         this.SerialNumber = Encoding.UTF8.GetString(this.Payload, 0, 6);
      }

      public override Byte[] GetBytes()
      {
         this.SetDataSize(6);

         return this.SetPayload();
      }

      protected Byte[] SetPayload()
      {
         // GetBytes throws InvalidOperationException here for a null, empty or not-six-character
         // serial, before anything is copied.
         if (String.IsNullOrEmpty(this.SerialNumber) || this.SerialNumber.Length != SerialNumberLength)
         {
            throw new InvalidOperationException("Invalid serial number length");
         }

         Encoding.UTF8.GetBytes(this.SerialNumber).CopyTo(this.Payload, 0);

         return base.GetBytes();
      }

      public override String ToString() => "Set license to " + this.SerialNumber;
   }
}
