namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies the line style in a graphics control
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// Displays a solid line.
        /// </summary>
        Solid,
        /// <summary>
        /// Displays a dashed line
        /// </summary>
        Dash,
        /// <summary>
        /// Displays a dotted line
        /// </summary>
        Dot,
        /// <summary>
        /// Displays a line composed of a repeating pattern of dash followed by a dot.
        /// </summary>
        DashDot,
        /// <summary>
        /// Displays a line composed of a repeating pattern of dash followed by two dots.
        /// </summary>
        DashDotDot
    }
}
