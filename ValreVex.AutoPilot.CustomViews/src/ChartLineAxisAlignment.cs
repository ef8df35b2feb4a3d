namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies chart line axis alignment.
    /// </summary>
    public enum ChartLineAxisAlignment
    {
        /// <summary>
        /// Specifies alignment with the left axis.
        /// </summary>
        Left,
        /// <summary>
        /// Specifies alignment with the right axis.
        /// </summary>
        Right
    }
}
