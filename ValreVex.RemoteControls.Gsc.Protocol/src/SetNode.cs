/*
 * Packet that assigns a network and node number to the unit holding ExistingAlias: one byte each,
 * then the alias value written through GscBigEndianConverter, in a six-byte payload.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class SetNode : Packet
   {
      public Byte NetworkNumber
      { get; set; }

      public Byte NodeNumber
      { get; set; }

      public GscAlias ExistingAlias
      { get; set; }

      public SetNode(PacketAddress address, Byte networkNumber, Byte nodeNumber, GscAlias existingAlias)
      : base(PacketType.SetNode, address)
      {
         this.NetworkNumber = networkNumber;
         this.NodeNumber = nodeNumber;
         this.ExistingAlias = existingAlias;
      }

      public override Byte[] GetBytes()
      {
         this.SetDataSize(6);
         int offset = 0;
         this.Payload[offset++] = this.NetworkNumber;
         this.Payload[offset++] = this.NodeNumber;
         GscBigEndianConverter.CopyToArray(this.ExistingAlias.Value, this.Payload, ref offset);

         return base.GetBytes();
      }

      /// <summary>
      /// Shows the numbers as two hex digits each, so network 1 and node 10 print as 01:0A.
      /// </summary>
      public override String ToString() =>
         String.Format("{0} [Set {1} to {2:X2}:{3:X2}]", base.ToString(), this.ExistingAlias, this.NetworkNumber, this.NodeNumber);
   }
}
