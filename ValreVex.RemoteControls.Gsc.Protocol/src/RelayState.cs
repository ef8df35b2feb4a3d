namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// A relay state of A or B, ordinal 0 and 1.
   /// </summary>
   public enum RelayState
   {
      A,
      B,
      // Side B is lower unless the user maps Raise to command B (Setting.GscCommandAisRaise).
      Lower = B,
   }
}
