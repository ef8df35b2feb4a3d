namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Status channel level; High is 0, Low is 1.
   /// </summary>
   public enum StatusChannelValue
   {
      High,
      Low,
   }
}
