/*
 * Reply closing a transfer, whose only content is a TransferFinishResult in its first value; only
 * Success (0) counts, so Failure, Abort and ChecksumError all report failure.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class TransferFinishAck : Ack
   {
      public TransferFinishResult Result => (TransferFinishResult)this.Value1;

      public override Boolean Success => this.Result == TransferFinishResult.Success;

      public TransferFinishAck(Byte[] buffer) : base(buffer) {}

      public TransferFinishAck(PacketAddress address, TransferFinishResult result)
      : base(PacketType.TransferFinish, address, (UInt16)result)
      {
      }

      public override string ToString() => 
         String.Format("{0} [{1}]", base.ToString(), this.Result);
   }
}
