namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   /// <summary>
   /// Each value is the byte stored at header offset 3 and used to pick the constructor when
   /// reading.
   /// </summary>
   public enum ArcMessageType {
      NoOP = 0x00,
      ArcPing = 0x01,
      Ack = 0x02,
      Reboot = 0x03,
      RequestArcPing = 0x04,
      Nack = 0x05,
      SecureNonce = 0x06,
      SubscribeRealTime = 0x10,
      UnsubscribeRealTime = 0x11,
      SetParameter = 0x12,
      SubscribeOneShot = 0x13,
      RequestPollingData = 0x18,
      UnauthSetParameter = 0x1F,
      SubscribeRenewal = 0x20,
      RealTimeUpdate = 0x21,
      Update = 0x23,
      ResponsePollingData = 0x28,
      RequestUserKey = 0x30,
      RequestSecureTcp = 0x31,
      RequestSiteInfo = 0x50,
      ModemDisconnect = 0x51,
      RequestFileDownload = 0x60,
      RequestFileUpload = 0x68,
      FirmwareUpload = 0x80,
      FirmwareVerify = 0x81,
      FirmwareCommit = 0x82,

      // Names of another ARC Plus version, each the message above that does that job:
      QueryLogin = NoOP,                            // header only; its ack tells whether the login holds
      Reset = Reboot,
      SubscribeInitiate = SubscribeRealTime,
      SubscribeRequest = SubscribeRenewal,          // the site asks to renew; the client answers in kind
      DataResponse = Update,                        // PID values answering a subscription
      PidValue = Update,
      PollingReportMessageType = ResponsePollingData,
      Identify = RequestSiteInfo,                   // the site answers with its serial number
      Close = ModemDisconnect                       // ends a modem or serial session
   }
}
