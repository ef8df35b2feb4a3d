/*
 * Reply to a TransferData: the first value is the TransferDataResult, the second is the last
 * sequence taken, and AckData read as text gives an abort reason. Only SendNext (0) and SendFinish
 * (4) count as success; Error and Abort do not.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class TransferDataAck : Ack
   {
      public TransferDataResult Result => (TransferDataResult)this.Value1;

      public UInt16 LastSequence => this.Value2;

      public String ReasonForAbort => GscString.GetString(this.AckData);

      public override Boolean Success => this.Result == TransferDataResult.SendNext || this.Result == TransferDataResult.SendFinish;

      public TransferDataAck(Byte[] buffer) : base(buffer) {}

      public TransferDataAck(PacketAddress address, TransferDataResult result, UInt16 lastSequence) 
      : base(PacketType.TransferData, address, (UInt16)result, lastSequence)
      {
         this.Sequence = lastSequence;
      }

      public override string ToString() => 
         String.Format("{0} [{1}, last packet: {2}]", base.ToString(), this.Result, this.LastSequence);
   }
}
