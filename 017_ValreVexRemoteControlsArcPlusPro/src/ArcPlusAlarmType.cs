namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ArcPlusAlarmType
   {
      HighLimit = 0, 
      LowLimit  = 1,
      Status	= 2,
      System   = 3,
      User     = 4,
      /// <summary>
      /// 0xFF marks a type that could not be read.
      /// </summary>
      Invalid  = 0xFF
   }
}
