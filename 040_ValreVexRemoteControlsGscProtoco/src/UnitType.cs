namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Unit type codes; each besides IO16 is a single bit.
   /// </summary>
   public enum UnitType
   {
      IO16 = 0x00,
      GT4 = 0x02,
      GX128 = 0x04,
      OneConnect = 0x08,
      AC4 = 0x10,
      AC8 = 0x20,
      VoiceInterface = 0x40,
      IO8 = 0x80,
   }
}
