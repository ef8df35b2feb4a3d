namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Granted level reported in a password acknowledgement's Value2.
   /// </summary>
   public enum SecurityLevel
   {
      System,
      Operator,
      Observer,
      // The fourth level after these three; its name gives its place.
      FourthLevel = 3,
      // The Gsc classes' name for level 0, the only one that may write an alias or load firmware.
      User1 = System,
      // Other versions' names for the watch-only level: no commands, no macros.
      LocalReadOnly = Observer,
      Guest = Observer,
      // GscSite's default minimum level, which nothing reads; no file gives its code, so it
      // stands apart from the levels a unit reports.
      Brain = 0x100,
   }
}
