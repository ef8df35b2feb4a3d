namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum MeterAlarmRegion {
      /// <summary>
      /// Regions rise in order from low critical to high critical, with 0 unknown.
      /// </summary>
      Unknown = 0,
      LowCritical = 1,
      LowWarning = 2,
      Normal = 3,
      HighWarning = 4,
      HighCritical = 5,

      // Names of another version, by the alarm class each is raised with (0x10-0x13).
      Limit3 = HighCritical,
      Limit1 = HighWarning,
      Limit2 = LowWarning,
      Linkloss = LowCritical
   }
}
