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
      // Part 018's names: the segment was taken, send the next one.
      Success = SendNext,
      Acknowledgment = SendNext,
      // Part 018's name: the unit already holds the whole block, so the sender goes on to the
      // finish.
      AlreadyReceived = SendFinish,
      // Part 018 asks for (and answers) a resend from the last good sequence; no file gives its
      // code, so it stands apart from the codes above.
      Resend = 0x100,
      BadSequence = Resend,
   }
}
