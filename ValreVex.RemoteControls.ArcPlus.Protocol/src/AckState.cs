namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum AckState {
      /// <summary>
      /// Zero means no valid state was read.
      /// </summary>
      Invalid  = 0,
      DataAccepted = 1,
      DataRejected = 2,

      // Names of another version for the states above.
      Ack = DataAccepted,
      Ok = DataAccepted,
      Valid = DataAccepted,
      ErrorCommand = DataRejected,
      NoneReceived = Invalid
   }
}
