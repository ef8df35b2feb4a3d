namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the modes a device can be configured to use when dialing out for an alarm.
    /// </summary>
    public enum DialoutMode
    {
        /// <summary>
        /// Pager uses the maximum byte value rather than the next integer.
        /// </summary>
        Data  = 0,
        VoiceMessage = 1,
        Voice = 2,
        Pager = 0xFF,
    }
}
