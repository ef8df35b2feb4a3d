/*
 * Numbers nine event filter categories in order, from Tcp = 0 to Macro = 8.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ArcEventFilterCategory {
      Tcp = 0,
      Command = 1 ,
      Email = 2,
      PlusX = 3,
      Modem = 4 ,
      Esi = 5,
      Alarm = 6,
      Diagnostic = 7, 
      Macro = 8
   }
}
