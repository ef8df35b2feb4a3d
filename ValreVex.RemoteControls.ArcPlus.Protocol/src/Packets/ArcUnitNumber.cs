namespace ValreVex.RemoteControls.ArcPlus.Protocol.Packets {
   public enum ArcUnitNumber {
      Plus = 0x00,
      A = 0x01,
      B = 0x02,
      C = 0x03,
      D = 0x04,
      /// <summary>
      /// Polling sits at 0x20, apart from the numbered units.
      /// </summary>
      Polling = 0x20,

      // Names of another version for the units above.
      Zero = Plus,
      Unit1 = Plus,
      // A site-list entry without a letter is the ARC Plus itself (the site wizard matches it to
      // the unit whose SiteLetter is Plus).
      Unknown = Plus,
      Invalid = Plus,
      Unspecified = Polling,                        // a UDP packet carries 0x20 whatever the unit
      // Site letter F: the letters run on from A = 1.
      Ef = 6,
      // The unit number of the dial-in identify packet; the sources give no code: the top of the
      // serial header's four bits, apart from the letters A-J.
      SerialFraming = 0x0F
   }
}
