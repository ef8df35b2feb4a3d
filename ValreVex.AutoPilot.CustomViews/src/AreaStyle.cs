namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies the appearance of a DrawingArea control.
    /// </summary>
    public enum AreaStyle
    {
        /// <summary>
        /// No style, control has no background and no border.
        /// </summary>
        None,
        /// <summary>
        /// Solid background, no border.
        /// </summary>
        Solid
    }
}
