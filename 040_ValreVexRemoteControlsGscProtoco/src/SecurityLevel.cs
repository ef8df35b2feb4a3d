namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Granted level reported in a password acknowledgement's Value2.
   /// </summary>
   public enum SecurityLevel
   {
      System,
      Operator,
      Observer
   }
}
