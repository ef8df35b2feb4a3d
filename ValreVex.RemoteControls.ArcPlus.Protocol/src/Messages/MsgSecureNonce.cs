/*
 * Carries a 24-byte nonce followed by a 16-byte salt, 40 data bytes in all. Only the parsing
 * constructor fills Nonce and Salt, because both setters are private. A message built with the
 * default constructor sends 40 zero bytes after its header.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.SecureNonce)]
   public class MsgSecureNonce : ArcMessage {
      public const int ArcPingSize = 4;
      private const int NonceSize = 24;
      private const int SaltSize = 16;

      public MsgSecureNonce()
         : base(ArcMessageType.SecureNonce) {
      }

      public MsgSecureNonce(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         if(index > buffer.Length - MessageHeaderSize) {
            throw new ArgumentOutOfRangeException("index");
         }
         // shift to the data
         index += MessageHeaderSize;

         // The header's DataLength must be exactly 24 + 16 = 40; any other value throws
         // DataMisalignedException before anything is copied.
         if(DataLength != MsgSecureNonce.NonceSize + MsgSecureNonce.SaltSize) {
            throw new DataMisalignedException("The nonce must be 24 bytes");
         }

         Nonce = new byte[MsgSecureNonce.NonceSize];
         // The base constructor already checked that the buffer holds DataLength bytes past the
         // header, so both copies stay in range.
         Array.Copy(buffer, index, Nonce, 0, MsgSecureNonce.NonceSize);

         Salt = new byte[MsgSecureNonce.SaltSize];
         Array.Copy(buffer, index + MsgSecureNonce.NonceSize, Salt, 0, MsgSecureNonce.SaltSize);
      }

      public byte[] Nonce { get; private set; }
      public byte[] Salt { get; private set; }

      #region Overrides of ArcMessage

      public override byte[] GetBytes() {
         byte[] payload = base.GetBytes();

         // The null-conditional copies leave zeros in place when Nonce or Salt is unset.
         Nonce?.CopyTo(payload, MessageHeaderSize);
         Salt?.CopyTo(payload, MessageHeaderSize + MsgSecureNonce.NonceSize);
         
         return payload;
      }

      public override void CalculateDataLength() {
         DataLength = MsgSecureNonce.NonceSize + MsgSecureNonce.SaltSize;
      }
      #endregion Overrides of ArcMessage

      public override string ToString() {
         return "ARC Ping";
      }
   }
}
