/*
 * Update message carrying PID/value entries, with all parsing and writing done in
 * MsgSubscriptionValueBase.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.Update)]
   public class MsgUpdate : MsgSubscriptionValueBase {
      public MsgUpdate()
         : base(ArcMessageType.Update) {
      }

      public MsgUpdate(byte[] buffer, int index)
         : base(buffer, index) {
      }
   }
}
