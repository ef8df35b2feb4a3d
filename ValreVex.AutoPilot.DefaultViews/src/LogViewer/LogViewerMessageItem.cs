/*
 * Holds one log viewer entry as a timestamp and its message text. Both values are set only by the
 * constructor, because the property setters are private.
 */
using System;

using ValreVex.AutoPilot.CustomViews.UI;
namespace ValreVex.AutoPilot.DefaultViews.LogViewer
{
    internal class LogViewerMessageItem
    {
        #region Properties

        public DateTime Timestamp { get; private set; }

        public string Message { get; private set; }

        #endregion // Properties

        #region Constructors

        public LogViewerMessageItem(DateTime timestamp, string message)
        {
            Timestamp = timestamp;
            Message = message;
        }

        #endregion // Constructors
    }
}
