/*
 * Cancels real-time subscriptions, listing PIDs in the 2-byte RealTime form of
 * MsgShortSubscriptionBase; the Pid constructor names one PID to drop.
 */
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.UnsubscribeRealTime)]
   public class MsgUnsubscribe : MsgShortSubscriptionBase {
      public MsgUnsubscribe()
         : base(ArcMessageType.UnsubscribeRealTime) {
      }

      public MsgUnsubscribe(byte[] buffer, int index)
         : base(buffer, index) {
      }

      public MsgUnsubscribe(Pid subscriptionValue)
      : base(ArcMessageType.UnsubscribeRealTime) {
         this.Data.Add(subscriptionValue);
      }
   }
}
