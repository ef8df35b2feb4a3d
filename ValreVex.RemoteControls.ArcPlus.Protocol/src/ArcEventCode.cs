/*
 * Numbers the events a unit reports in three runs: codes counting up from 0, a run starting at
 * 21845 and a run starting at 43690.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum ArcEventCode {
      None = 0 ,
      MacroStart = 1 ,
      MacroOutput = 2 ,
      MacroComplete = 3 ,
      IOUnitFirstEverOnline = 4 ,
      IOUnitBackOnline = 5 ,
      ClearAlarm = 6 ,
      ClearAllAlarms = 7 , 
      TcpUserLogin = 8, 
      EsiUserLogin = 9 ,
      TcpUserLogout = 10 ,
      EsiUserLogout = 11 ,
      Reboot = 12 ,
      MaintenanceMode = 13 ,
      NewFirmware = 14 ,
      NewConfiguration = 15 ,
      NoAddressListForEmail = 16 ,
      EmailServerError = 17 ,
      // Codes for events the user adds (EventCollection.AddNewEvent); the sources give none for
      // them: the next free code of the band GetCategory reads (general, error).
      SystemInformation = 18,
      SiteInformation = 19,

      /// <summary>
      /// 21845 is 0x5555; this run counts up by one through Alarm at 21850.
      /// </summary>
      ValueChange = 21845,
      ChannelLimitReached = 21846,
      LinkLost = 21847,
      LinkEstablished = 21848, 
      IOUnitLost = 21849, 
      Alarm = 21850, 

      /// <summary>
      /// 43690 is 0xAAAA; codes count up by one through SiteCritical at 43703.
      /// </summary>
      IOInit = 43690 ,
      MenuInit = 43691,
      MacroInit = 43692,
      CommInit = 43693,
      ConfigInit = 43694,
      SysClockInit = 43695,
      ConfigUnableToSave = 43696,
      AlarmsUnableToSave = 43697,
      EventsUnableToSave = 43698,
      IOInterruptFailed = 43699,
      HbsbPortDriverFrozen = 43700,
      EsiDialOutFailure = 43701,
      SiteError = 43702,
      SiteCritical = 43703,
      /// <summary>
      /// Stands apart from the run above instead of following it at 43704.
      /// </summary>
      DivideByZero = 46797
   }
}
