/*
 * Reply to a QuerySendBlock: a first value of 0 accepts, and the second value then packs the
 * window size in its low byte and TransferOptions in its high byte; on refusal the whole second
 * value is the SendBlockFailureCause. For example, 0x0201 reads as window 1 with UseCrc.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class QuerySendBlockAck : Ack
   {
      public override bool Success => this.Value1 == 0;

      public SendBlockFailureCause FailureCause => (SendBlockFailureCause)this.Value2;

      public int WindowsSize => this.Value2 & 0xff;

      public TransferOptions TransferOptions => (TransferOptions)(this.Value2 >> 8);

      public bool UseCrc => (this.TransferOptions & TransferOptions.UseCrc) == TransferOptions.UseCrc;

      public QuerySendBlockAck(byte[] buffer) : base(buffer) {}

      public QuerySendBlockAck(PacketAddress address)
         : base(PacketType.QuerySendBlock, address, 0, QuerySendBlock.WindowSize)
      {
      }

      public QuerySendBlockAck(PacketAddress address, SendBlockFailureCause failureCause)
         : base(PacketType.QuerySendBlock, address, 1, (ushort)failureCause)
      {
      }

      public override string ToString()
      {
         string type = this.Success ? "OK" : this.FailureCause.ToString();
         return $"{base.ToString()} [{type}]";
      }
   }
}
