/*
 * Holds a sequence of ARC messages and converts it to and from one contiguous byte buffer. Parsing
 * walks the buffer one message at a time. It reads the type byte at offset 3 of each header to
 * choose a registered subclass constructor, or ArcMessage itself, then steps ahead by the header
 * plus DataLength. GetBytes first sizes every message and then joins their bytes end to end.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValreVex.RemoteControls.ArcPlus.Protocol.Messages {
  using System.Collections.ObjectModel;
  using ValreVex.Core;
  using Packets;

  public class MessageCollection : Collection<IArcMessage> {
    public MessageCollection() {}

    public MessageCollection(byte[] buffer, int index) {
      if (buffer == null) {
        throw new ArgumentNullException("buffer");
      }
      int maxIndex = buffer.Length;
      // An index already at the buffer's end, including an empty buffer, leaves the collection
      // empty.
      while (index < maxIndex) {
        // Need at least 4 bytes to be a message
        if(index + ArcMessage.MessageHeaderSize > maxIndex) {
          throw new UnreadablePacketException();
        }
        ArcMessageType messageType = ((ArcMessageType)(buffer[index + 3]));
        // A type registered under this key is built through its (buffer, index) constructor. An
        // unknown type still parses as a bare ArcMessage, so the walk can step over its data.
        IArcMessage newMessage = !s_messageConstructors.ContainsKey(messageType)
                                    ? new ArcMessage(buffer, index)
                                    : (IArcMessage)s_messageConstructors.CreateInstance(messageType, new object[] { buffer, index });
        this.Add(newMessage);
        // Example: a message at index 0 with DataLength 3 fills bytes 0-6, so the next one starts
        // at 7.
        index += (ArcMessage.MessageHeaderSize + newMessage.DataLength );
      }
    }

    private static ConstructorDictionary<IArcMessage, ArcMessageType> s_messageConstructors = new ConstructorDictionary<IArcMessage, ArcMessageType>(new Type[] {typeof(byte[]), typeof(int)});

    /// <summary>
    /// The first pass calls CalculateDataLength on each message so the total matches what each
    /// GetBytes then writes. The second pass copies them end to end. An empty collection returns an
    /// empty array.
    /// </summary>
    public byte[] GetBytes() {
      int size = 0;
      foreach(IArcMessage message in this) {
        message.CalculateDataLength();
        size += message.DataLength + ArcMessage.MessageHeaderSize;
      }
      byte[] ret = new byte[size];
      int index = 0;
      foreach(IArcMessage message in this) {
        var temp = message.GetBytes();
        temp.CopyTo(ret, index);
        index += temp.Length;
      }
      return ret;
    }

    /// <summary>
    /// Linear scan that stops at the first match; it returns false for an empty collection.
    /// </summary>
    public bool ContainsMessageType(ArcMessageType messageType) {
      bool found = false;
      foreach(IArcMessage message in this) {
        if(message.MessageType == messageType) {
          found = true;
          break;
        }
      }
      return found;
    }
  }
}
