namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// A relay state of A or B, ordinal 0 and 1.
   /// </summary>
   public enum RelayState
   {
      A,
      B,
   }
}
