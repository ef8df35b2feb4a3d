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
       Unknown = 8,

      // Names of another version. The unit reads these in the poll reply:
      ConfigUpdated = LastConfigurationChange,
      ActiveAlarmChanged = UnclearedAlarmCount,
      WarningAlarmChanged = ActiveWarningAlarmCount,
      CriticalAlarmChanged = AcitveCriticalAlarmCount,
      // and the poller asks for them: the configuration when due, the three alarm counts always.
      ArcPlusSystemConfig = LastConfigurationChange,
      AlarmStatus = UnclearedAlarmCount,
      ArcPlusSysStatus = AcitveCriticalAlarmCount,
      ActionMessages = ActiveWarningAlarmCount
   }
}
