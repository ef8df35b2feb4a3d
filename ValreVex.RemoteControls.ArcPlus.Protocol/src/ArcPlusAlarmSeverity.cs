namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ArcPlusAlarmSeverity {
      /// <summary>
      /// Warning is 0 and Critical is 1.
      /// </summary>
      Warning, 
      Critical,

      // Names the macro compilers of another version give the two severities.
      Alert = Warning,
      Check = Warning,
      Fault = Critical
   }
}
