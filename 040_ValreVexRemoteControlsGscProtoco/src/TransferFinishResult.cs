namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Value 2 is unassigned; Abort is 3.
   /// </summary>
   public enum TransferFinishResult
   {
      Success,
      Failure,
      Abort = 0x03,
   }
}
