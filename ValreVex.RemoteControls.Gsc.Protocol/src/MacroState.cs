namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Started and Stopped use the character codes of 'C' and 'P'.
   /// </summary>
   public enum MacroState
   {
      None,
      Started = 'C',
      Stopped = 'P',
      // The Gsc classes' name for a started macro.
      Running = Started,
   }
}
