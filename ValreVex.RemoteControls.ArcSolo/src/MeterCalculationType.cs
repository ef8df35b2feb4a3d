namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// Normal applies no combining; the other three reduce the sub values to one figure.
    /// </summary>
    public enum MeterCalculationType : int
    {
        Normal = 0,
        Average = 1,			// the average of the individual sub values
        Minimum = 2,			// the minimum of the individual sub values
        Maximum = 3,			// the maximum of the individual sub values
    }
}
