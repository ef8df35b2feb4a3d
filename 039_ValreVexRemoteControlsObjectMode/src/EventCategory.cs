namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Type of event.
    /// </summary>
    public enum EventCategory
    {
        /// <summary>
        /// General Notification
        /// </summary>
        General = 0,
        /// <summary>
        /// Warning Notification
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Critical Notification
        /// </summary>
        Error = 2,
        /// <summary>
        /// User defined notification.
        /// </summary>
        User = 3
    }
}
