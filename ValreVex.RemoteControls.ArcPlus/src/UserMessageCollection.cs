using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <seealso cref="ValreVex.RemoteControls.ArcPlus.ArcPlusSettingsCollection&lt;T&gt;" />
    /// <seealso cref="ValreVex.RemoteControls.ArcPlus.IUserMessageCollection" />
    public class UserMessageCollection<T> : ArcPlusSettingsCollection<T>, IUserMessageCollection
        where T : ArcPlusSettings, IUserMessage
    {
        /// <summary>
        /// Gets the maximum number of messages allowed.
        /// </summary>
        /// <value>
        /// The maximum messages.
        /// </value>
        public int MaxMessages { get; private set; }
        /// <summary>
        /// Gets the message length.
        /// </summary>
        /// <value>
        /// The message length.
        /// </value>
        public int MessageLength { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserMessageCollection{T}" /> class.
        /// </summary>
        /// <param name="maxMessages">The maximum messages.</param>
        /// <param name="messageLength">Length of the message.</param>
        public UserMessageCollection(int maxMessages, int messageLength)
        {
            this.MaxMessages = maxMessages;
            this.MessageLength = messageLength;
        }

        /// <summary>
        /// Gets the text at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public string GetMessageText(int index)
        {
            // Searches by ListIndex, not by position. Returns null when no message has that index.
            string text = null;
            foreach (T message in this)
            {
                if (message.ListIndex == index)
                {
                    text = message.Message;
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// Finds the message by its text.
        /// </summary>
        /// <param name="text">The text.</param>
        private int FindMessage(string text)
        {
            int index = -1;
            foreach (T message in this)
            {
                // The match ignores case under the current culture, so "Alarm" finds a stored
                // "ALARM".
                if (message.Message.Equals(text, StringComparison.CurrentCultureIgnoreCase))
                {
                    index = message.ListIndex;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Finds the next available index.
        /// </summary>
        public int FindNextAvailable()
        {
            int index = -1;
            foreach (T message in this)
            {
                // Empty or null text marks a free slot. The first such slot in enumeration order
                // is chosen.
                if (string.IsNullOrEmpty(message.Message))
                {
                    index = message.ListIndex;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Sets the message text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>
        /// The index at which the message text was set; negative if the message was not set.
        /// </returns>
        public int SetMessageText(string text)
        {
            // An existing equal text is reused first, so the same message is not stored in two
            // slots.
            int index = this.FindMessage(text);
            if (index < 0)
            {
                index = this.FindNextAvailable();
                if (index >= 0)
                {
                    // Indexes by position using a ListIndex value. Each item must therefore sit at
                    // the position equal to its ListIndex.
                    this[index].Message = text;
                }
            }
            // -1 means the text was not present and every slot is in use.
            return index;
        }

        /// <summary>
        /// Messages the or space exists.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>
        /// True if the message exists or there is a place where the message can be stored.
        /// </returns>
        public bool MessageOrSpaceExists(string text)
        {
            // Same test SetMessageText makes, but nothing is changed.
            return (this.FindMessage(text) >= 0 || this.FindNextAvailable() >= 0);
        }

        /// <summary>
        /// Gets all of the message objects held in this instance.
        /// </summary>
        public IEnumerable<IUserMessage> GetMessages()
        {
            // Copies into a new list, so later additions or removals do not alter the result.
            List<IUserMessage> messages = new List<IUserMessage>();
            foreach (T message in this)
            {
                messages.Add(message);
            }
            return messages;
        }
    }
}
