/*
 * Set-parameter message whose body is PID/value entries, parsed and written by
 * MsgSubscriptionValueBase.
 */
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System.Linq;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.SetParameter)]
   public class MsgSetParameter : MsgSubscriptionValueBase {
      public MsgSetParameter()
         : base(ArcMessageType.SetParameter) {
      }

      public MsgSetParameter(byte[] buffer, int index)
         : base(buffer, index) {
      }

      public MsgSetParameter(Pid pid, byte[] data)
         : base(ArcMessageType.SetParameter) {
         // If Validate returns true, Data stays empty. Otherwise the data is stored as Validate
         // leaves it, since it is passed by ref.
         if(PidValidator.Validate(pid, ref data, "Corrupt data from AutoLoad Plus")) {
            return;
         }
         Data.Add(new PidValue(pid, data));
      }
   }
}
