/*
 * Failure causes carried in a QuerySendBlockAck's second value: Refused (0) or Busy (1).
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public enum SendBlockFailureCause
   {
      Refused,
      Busy,
   }
}
