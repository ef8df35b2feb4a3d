using System.Collections.Generic;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// A fixed set of message slots: at most MaxMessages, each up to MessageLength characters.
    /// SetMessageText reuses a slot whose text already matches before taking a free one. The
    /// implementation's GetMessageText returns null for an index no slot holds.
    /// </summary>
    public interface IUserMessageCollection
    {
        /// <summary>
        /// Gets the maximum number of messages allowed.
        /// </summary>
        /// <value>
        /// The maximum messages.
        /// </value>
        int MaxMessages { get; }
        /// <summary>
        /// Gets the message length.
        /// </summary>
        /// <value>
        /// The message length.
        /// </value>
        int MessageLength { get; }
        /// <summary>
        /// Gets the text at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        string GetMessageText(int index);
        /// <summary>
        /// Sets the message text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The index at which the message text was set; negative if the message was not set.</returns>
        int SetMessageText(string text);
        /// <summary>
        /// Messages the or space exists. 
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>True if the message exists or there is a place where the message can be stored.</returns>
        bool MessageOrSpaceExists(string text);
        /// <summary>
        /// Gets all of the message objects held in this instance.
        /// </summary>
        IEnumerable<IUserMessage> GetMessages();
    }
}
