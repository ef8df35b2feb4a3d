namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Reason a network configuration report was produced.
   /// </summary>
   public enum NetworkConfigurationSource
   {
      Requested,
      UnitsAdded,
      UnitsRemoved,
      // Part 018's names: a scan (the answer to a query) lists every unit present; an automatic
      // report lists the units added.
      Scan = Requested,
      Auto = UnitsAdded,
   }
}
