namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Packet type codes as sent on the wire; values are fixed and gaps are unassigned.
   /// </summary>
   public enum PacketType
   {
      None = 0x00,
      DetermineNetworkConfiguration = 0x04,
      SetAlias = 0x05,
      DetermineEntryAddress = 0x06,
      SetNode = 0x07,
      SetInitializationMode = 0x08,
      Reboot = 0x09,
      InitiateConversation = 0x0A,
      TerminateConversation = 0x0B,
      GetDateTime = 0x0C,
      SetDateTime = 0x0D,
      SetPassword = 0x0E,
      /// <summary>
      /// Acknowledged by a packet carrying the key in Value2.
      /// </summary>
      RequestEncryptionKey = 0x0F,
      ChangeCalibrationConstant = 0x10,
      ChangeMeterLimits = 0x11,
      NetworkConfiguration = 0x13,
      Command = 0x1E,
      DataCapture = 0x1F,
      RequestMacroExecutionList = 0x20,
      TerminateMacro = 0x21,
      RequestUnitStatus = 0x24,
      RequestModemVersionString = 0x25,
      /// <summary>
      /// Block transfer packets 0x28 to 0x30 run in sequence; an acknowledgement reuses the type of
      /// the packet it answers.
      /// </summary>
      QuerySendBlock = 0x28,
      QueryReceiveBlock = 0x29,
      TransferData = 0x2A,
      TransferFinish = 0x2B,
      RequestBlockModificationInformation = 0x2C,
      BlockModificationInformation = 0x2D,
      BlockModification = 0x2E,
      RequestBlockDirectoryListing = 0x2F,
      BlockDirectoryListing = 0x30,
      IOValueUpdate = 0x32,
      MacroExecutionList = 0x34,
      CommandSuspend = 0x35,
      UnitStatus = 0x38,
      ModemVersionString = 0x39,
      Alarm = 0x4B,
      AlarmClear = 0x4C,
      CaptureClear = 0x4D,
      Capture = 0x4E,
      MacroNotification = 0x53,
      StatusNotification = 0x55,
      WarningAlarm = 0x56,
      AlarmsCleared = 0x57,
      WriteSpecialInformation = 0x5B,
      ReadSpecialInformation = 0x5C,
      GetLicense = 0x5D,
      SetLicense = 0x5E,
      LicenseReport = 0x5F,
   }
}
