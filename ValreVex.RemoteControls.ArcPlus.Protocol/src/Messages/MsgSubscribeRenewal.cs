/*
 * Renewal message with a 2-byte PID list, offering only an empty constructor and a parsing one.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  [ArcMessageType(ArcMessageType.SubscribeRenewal)]
  public class MsgSubscribeRenewal : MsgShortSubscriptionBase {
    public MsgSubscribeRenewal()
        : base(ArcMessageType.SubscribeRenewal) {}

    public MsgSubscribeRenewal(byte[] buffer, int index)
        : base(buffer, index) {}
  }
}
