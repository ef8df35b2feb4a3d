/*
 * Sends a request naming one block; the payload is only the name, written from offset 0 into 20
 * bytes, and there is no constructor that parses a received buffer.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class RequestBlockModificationInformation : Packet
   {
      public String BlockName
      { get; set; }

      public RequestBlockModificationInformation(PacketAddress address, String blockName)
         : base(PacketType.RequestBlockModificationInformation, address)
      {
         this.BlockName = blockName;
      }

      public override Byte[] GetBytes()
      {
         this.SetDataSize(20);
         GscString.CopyToArray(this.BlockName, this.Payload, 0);

         return base.GetBytes();
      }

      public override String ToString() =>
         String.Format("{0} [{1}]", base.ToString(), this.BlockName);
   }
}
