namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum PollChannelType {
      /// <summary>
      /// Order sets the values 0 to 3 and must not change.
      /// </summary>
      System = 0,
      Status,
      Meter,
      Command,

      // Names of another version.
      MeterChannel = Meter,
      StatusChannel = Status,
      // Read only to be skipped; its code is not in the sources: the next free value.
      NOCAlarmChannel = 4
   }
}
