using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Bit flags sent in one byte of the send-block request and its acknowledgement.
   /// </summary>
   [Flags]
   public enum TransferOptions
   {
      None = 0,
      /// <summary>
      /// Marked as an error to use, so only UseCrc can be requested.
      /// </summary>
      [Obsolete("This value is not supported on the GSC", true)]
      UseRle = 1,
      UseCrc = 2,
      /// <summary>
      /// The Gsc classes' name: a block request asks for the CRC the same way.
      /// </summary>
      RequestCrc = UseCrc,
   }
}
