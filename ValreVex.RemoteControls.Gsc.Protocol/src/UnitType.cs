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
      // The Gsc classes' name for the GX-128: the site's 128-channel server unit, which gets no
      // navigator node of its own.
      GSC128Server = GX128,
      // Unit kinds the Gsc classes name whose type code no file gives: kept apart from the wire's
      // one-byte codes (0x100 and up), so no unit read from an alias takes them.
      AlarmPanel = 0x100,
      AnalogInput = 0x101,
      AnalogModem = 0x102,
      ComputerInterface = 0x103,
      DigitalInput = 0x104,
      DigitalModem = 0x105,
      Hardware = 0x106,
      IconProjectionUnit = 0x107,
      Maintenance = 0x108,
      Mic300 = 0x109,
   }
}
