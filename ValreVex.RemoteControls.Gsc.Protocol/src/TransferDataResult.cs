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
      // The Gsc classes' names: the segment was taken, send the next one.
      Success = SendNext,
      Acknowledgment = SendNext,
      // The Gsc classes' name: the unit already holds the whole block, so the sender goes on to the
      // finish.
      AlreadyReceived = SendFinish,
      // The Gsc classes ask for (and answer) a resend from the last good sequence; no file gives its
      // code, so it stands apart from the codes above.
      Resend = 0x100,
      BadSequence = Resend,
   }
}
