/*
 * Parse-only reply to a password: a first value of 0 is success, the second value is the granted
 * SecurityLevel (1 reads as Operator), and the first four bytes of AckData give the unit's alias.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class SetPasswordAck : Ack
   {
      public override bool Success => this.Value1 == 0;

      public SecurityLevel SecurityLevel => (SecurityLevel)this.Value2;

      public GscAlias Alias
      {
         get
         {
            // Ack data shorter than four bytes yields NullAlias instead of a read past the end.
            if (this.AckData.Length < 4)
            {
               return GscAlias.NullAlias;
            }
            return new GscAlias(GscBigEndianConverter.ToUInt32(this.AckData, 0));
         }
      }

      public SetPasswordAck(Byte[] buffer) : base(buffer) {}

      public override String ToString()
      {
         String securityLevel = this.Success ? this.SecurityLevel.ToString() : "ERROR";
         return String.Format("{0} [{1} on {2}]", base.ToString(), securityLevel, this.Alias);
      }
   }
}
