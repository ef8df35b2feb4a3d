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
      // The Gsc classes' names: a scan (the answer to a query) lists every unit present; an automatic
      // report lists the units added.
      Scan = Requested,
      Auto = UnitsAdded,
   }
}
