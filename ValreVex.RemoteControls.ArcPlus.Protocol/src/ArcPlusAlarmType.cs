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
      Invalid  = 0xFF,
      // Used by the code; their device codes are not in the sources: numbered from 0x70,
      // a range no known code uses.
      Channel       = 0x70,
      Input1        = 0x71,
      Autobalance   = 0x72,
      Meter         = 0x73,
      SpecialStatus = 0x74
   }
}
