/*
 * One numbered segment of a block transfer: the payload is the raw data, and the sequence number
 * is held by the base Packet.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class TransferData : Packet
   {
      public Byte[] Data
      { get; set; }

      public TransferData(Byte[] buffer)
         : base(buffer)
      {
         // Copies DataSize bytes out of Payload, so Data is a new array rather than the payload
         // itself.
         this.Data = new Byte[(int)this.DataSize];
         Buffer.BlockCopy(this.Payload, 0, this.Data, 0, (int)this.DataSize);
      }

      public TransferData(PacketAddress address, Byte[] data, UInt16 sequence) 
      : base(PacketType.TransferData, address)
      {
         this.Sequence = sequence;
         this.Data = data;
      }

      public override Byte[] GetBytes()
      {
         // The payload takes its size from Data, so a null Data fails here.
         this.SetDataSize(this.Data.Length);
         Buffer.BlockCopy(this.Data, 0, this.Payload, 0, (int)this.DataSize);

         return base.GetBytes();
      }

      public override string ToString() => 
         String.Format("{0} [Sequence {1}, {2} bytes]", base.ToString(), this.Sequence, this.Data.Length);
   }
}
