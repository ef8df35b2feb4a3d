namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Specifies when the control should be visible.
    /// </summary>
    public enum StatusVisibility
    {
        /// <summary>
        /// Specifies always  visible when the status changes.
        /// </summary>
        Always,

        /// <summary>
        /// Specifies to be visible only when the status is on.
        /// </summary>
        WhenOn,

        /// <summary>
        /// Specifies to be visible only when the status is off.
        /// </summary>
        WhenOff
    }
}
