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
      // The Gsc Uploader sends the block again on this answer; no file gives its code, so it
      // stands apart from the codes above.
      ChecksumError = 0x100,
   }
}
