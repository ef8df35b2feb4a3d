using System;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the possible types of mute targets.
    /// </summary>
    public enum MuteTarget : Byte
    {
        /// <summary>
        /// Byte-backed, so the values match the single byte stored.
        /// </summary>
        None,
        Meter,
        Status
    }
}
