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
        User = 3,
        /// <summary>
        /// No category (an empty event record).
        /// </summary>
        Unknown = 4,
        /// <summary>
        /// A command was issued.
        /// </summary>
        Command = 5,
        /// <summary>
        /// Communications with a site.
        /// </summary>
        Communications = 6,
        /// <summary>
        /// The system itself.
        /// </summary>
        System = 7,
        /// <summary>
        /// A link to a site failed.
        /// </summary>
        LinkError = 8,
        /// <summary>
        /// An alarm.
        /// </summary>
        Alarm = 9
    }
}
