/*
 * Set-parameter message under the UnauthSetParameter type, with body handling from
 * MsgSubscriptionValueBase.
 */
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System.Linq;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.UnauthSetParameter)]
   public class MsgUnauthSetParameter : MsgSubscriptionValueBase {
      public MsgUnauthSetParameter()
         : base(ArcMessageType.UnauthSetParameter) {
      }

      public MsgUnauthSetParameter(byte[] buffer, int index)
         : base(buffer, index) {
      }

      public MsgUnauthSetParameter(Pid pid, byte[] data)
         : base(ArcMessageType.UnauthSetParameter) {
         // A true result from Validate leaves Data empty. Otherwise the data, possibly replaced
         // through ref, is added as one PidValue.
         if(PidValidator.Validate(pid, ref data, "Corrupt data from AutoLoad Plus")) {
            return;
         }
         Data.Add(new PidValue(pid, data));
      }
   }
}
