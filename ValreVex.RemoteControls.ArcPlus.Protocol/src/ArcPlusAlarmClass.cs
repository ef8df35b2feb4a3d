namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   /// <summary>
   /// Defines the various alarm classes
   /// </summary>
   public enum ArcPlusAlarmClass {
      /// <summary>
      /// Alarm class not known
      /// </summary>
      Unknown = 0,

      /// <summary>
      /// The network connection has been lost
      /// </summary>
      LostNetworkLink = 1,

      /// <summary>
      /// AutoLoad Plus has lost communications with a remote I/O
      /// </summary>
      LostPlusBus = 2,

      /// <summary>
      /// AutoLoad Plus can no longer communicate with the AutoLoad+X panel
      /// </summary>
      LostPlusX = 3,

      /// <summary>
      /// Critically high meter alarm
      /// </summary>
      MeterHighCritical = 0x10,

      /// <summary>
      /// Warning level high alarm
      /// </summary>
      MeterHighWarning = 0x11,

      /// <summary>
      /// Warning level low alarm
      /// </summary>
      MeterLowWarning = 0x12, 

      /// <summary>
      /// Critically low alarm
      /// </summary>
      MeterLowCritical = 0x13, 

      /// <summary>
      /// Status changed alarm.
      /// </summary>
      StatusAlarm = 0x20,

      /// <summary>
      /// User generated alarm
      /// </summary>
      UserAlarm = 0x30,

      /// <summary>
      /// Plus X available alarm message
      /// </summary>
      PlusXAlarm = 0x40,

      /// <summary>
      /// An alarm added by the user (another version's name).
      /// </summary>
      AlarmAdded = UserAlarm,

      /// <summary>
      /// The status changed alarm (another version's name).
      /// </summary>
      Status = StatusAlarm,

      /// <summary>
      /// A limit deviation; its device code is not in the sources: numbered from 0x70, a range no
      /// known class uses.
      /// </summary>
      AlarmLimitDeviation = 0x70
   }
}
