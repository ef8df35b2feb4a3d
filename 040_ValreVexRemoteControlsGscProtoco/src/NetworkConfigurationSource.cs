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
   }
}
