namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Options available for when the view should show the value.
    /// </summary>
    public enum StatusVisibility
    {
        /// <summary>
        /// Always
        /// </summary>
        Always,
        /// <summary>
        /// When On/True
        /// </summary>
        WhenOn,
        /// <summary>
        /// When Off/False
        /// </summary>
        WhenOff
    }
}
