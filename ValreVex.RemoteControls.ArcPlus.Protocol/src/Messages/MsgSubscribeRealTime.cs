/*
 * Real-time subscription whose PIDs travel in the 2-byte RealTime form handled by
 * MsgShortSubscriptionBase; the Pid constructor adds one subscription.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  using Packets;

  [ArcMessageType(ArcMessageType.SubscribeRealTime)]
  public class MsgSubscribeRealTime : MsgShortSubscriptionBase {
    public MsgSubscribeRealTime()
        : base(ArcMessageType.SubscribeRealTime) {}

    public MsgSubscribeRealTime(byte[] buffer, int index)
        : base(buffer, index) {}

    public MsgSubscribeRealTime(Pid subscriptionValue) : base(ArcMessageType.SubscribeRealTime) {
      this.Data.Add(subscriptionValue);
    }
  }
}
