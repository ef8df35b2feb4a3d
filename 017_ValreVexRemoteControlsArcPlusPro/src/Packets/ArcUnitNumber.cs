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
      Polling = 0x20
   }
}
