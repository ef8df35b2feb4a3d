namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Value 1 is unassigned; Abort is 3 and SendFinish 4.
   /// </summary>
   public enum TransferDataResult
   {
      SendNext = 0,
      Error = 2,
      Abort,
      SendFinish,
   }
}
