using ValreVex.Core;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [ArcMessageTypeAttribute(ArcMessageType.RequestUserKey)]
   public class MsgRequestUserKey : ArcMessage {
      public MsgRequestUserKey()
         : base(ArcMessageType.RequestUserKey) {
      }

      /// <summary>
      /// The whole data length is read as the user name.
      /// </summary>
      public MsgRequestUserKey(byte[] buffer, int index) : base(buffer, index) {
         if(buffer == null) {
            throw new ArgumentNullException("buffer");
         }
         if(index > buffer.Length - MessageHeaderSize) {
            throw new ArgumentOutOfRangeException("index");
         }

         // get the length of the username
         int length = buffer[index];

         // move the index
         index += MessageHeaderSize;

         // The bytes are decoded as UTF-8 without the trailing terminator byte.
         UserName = Encoding.UTF8.GetString(buffer, index, length > 0 && buffer[index + length - 1] == 0 ? length - 1 : length);
      }

      public MsgRequestUserKey(string userName)
         : base(ArcMessageType.RequestUserKey) {
         this.UserName = userName;
      }

      public string UserName { get; set; }

      #region Overrides of ArcMessage

      /// <summary>
      /// Data is the user name in UTF-8 with a zero terminator in the last byte.
      /// </summary>
      public override byte[] GetBytes() {
         byte[] payload = base.GetBytes();
         if(!string.IsNullOrEmpty(UserName)) {
            Encoding.UTF8.GetBytes(UserName).CopyTo(payload, MessageHeaderSize);
            payload[payload.Length - 1] = 0;
         }
         return payload;
      }

      public override void CalculateDataLength() {
         // Sized from UTF-8 byte count plus one terminator; a null or empty name sends a header
         // only.
         DataLength = (byte)(string.IsNullOrEmpty(this.UserName) ? 0 : Encoding.UTF8.GetByteCount(this.UserName) + 1);
      }
      #endregion Overrides of ArcMessage

      public override string ToString() {
         return String.Format("Request User Key ({0})", UserName);
      }
   }
}
