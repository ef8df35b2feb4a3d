namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// State that the alarm is in. 
    /// This setting is used for status alarms and meter channel alarms
    /// to determine the state that the channel's channel is in.
    /// </summary>
    public enum AlarmState
    {
        /// <summary>
        /// Normal operating conditions.
        /// No alarm.
        /// </summary>
        Normal = -1,
        /// <summary>
        /// Channel is in warning alarm state.
        /// </summary>
        Warning = 0,
        /// <summary>
        /// Channel is in critical alarm state.
        /// </summary>
        Critical = 1,

        /// <summary>
        /// The ARC Plus capture's two-bit alarm states: none is normal; set, reset and invalid are
        /// its own (the next free values).
        /// </summary>
        None = Normal,
        Set = 2,
        Reset = 3,
        Invalid = 4
    }
}
