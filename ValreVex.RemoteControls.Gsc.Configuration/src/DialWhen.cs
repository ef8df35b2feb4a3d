namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the conditions under which dialout will be attempted.
    /// </summary>
    public enum DialWhen
    {
        /// <summary>
        /// Members take the default values 0 to 3 in declaration order.
        /// </summary>
        Always,
        Weekdays,
        Weekends,
        EveryDay
    }
}
