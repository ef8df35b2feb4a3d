/*
 * One-shot subscription listing PIDs in their 4-byte form, parsed and written by
 * MsgSubscriptionBase; the Pid constructor starts it with one entry.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  using Packets;

  [ArcMessageType(ArcMessageType.SubscribeOneShot)]
  public class MsgSubscribeOneShot : MsgSubscriptionBase {
    public MsgSubscribeOneShot()
        : base(ArcMessageType.SubscribeOneShot) {}

    public MsgSubscribeOneShot(byte[] buffer, int index)
        : base(buffer, index) {}

    public MsgSubscribeOneShot(Pid subscriptionValue)
        : base(ArcMessageType.SubscribeOneShot) {
      Data.Add(subscriptionValue);
    }
  }
}
