namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   /// <summary>
   /// Values follow order from 0; Unknown is fixed at 8 after the seven listed.
   /// </summary>
   public enum SystemChannels {
      UnclearedAlarmCount = 0,
	   ActiveAlarmCount,
      MacrosRunning,
      MetersInAlarm,
      StatusInAlarm,
      AcitveCriticalAlarmCount,
      ActiveWarningAlarmCount,
       LastConfigurationChange,
       Unknown = 8
   }
}
