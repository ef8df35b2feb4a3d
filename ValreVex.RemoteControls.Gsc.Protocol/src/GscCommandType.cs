/*
 * Command kinds: none, either relay side, starting or stopping a macro, and a capture.
 */
namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public enum GscCommandType
   {
      None,
      RelayA,
      RelayB,
      StartMacro,
      StopMacro,
      TakeCapture,
   }
}
