/*
 * Tags a message class with the ArcMessageType it decodes, exposed as DictionaryKey. Each class
 * takes one tag, and the tag is not inherited, so every subclass, such as MsgUpdate, carries its
 * own.
 */
using ValreVex.Core;
using System;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
   [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
   public sealed class ArcMessageTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<ArcMessageType> {
      public ArcMessageTypeAttribute(ArcMessageType key) {
         DictionaryKey = key;
      }

      #region IDefinesConstructorDictionaryKey<ArcMessageType> Members

      public ArcMessageType DictionaryKey { get; private set; }

      #endregion
   }
}
