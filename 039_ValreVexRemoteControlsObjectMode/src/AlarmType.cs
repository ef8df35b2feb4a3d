namespace ValreVex.RemoteControls.ObjectModel
{
    public enum AlarmType
    {
        /// <summary>
        /// High Limit Alarm
        /// </summary>
        HighLimit,
        /// <summary>
        /// Low Limit Alarm
        /// </summary>
        LowLimit,
        /// <summary>
        /// Status Alarm
        /// </summary>
        Status,
        /// <summary>
        /// Unit generated and un-collapsable alarm
        /// </summary>
        System,
        /// <summary>
        /// These members have no description. Invalid marks an alarm type that is unknown or not
        /// set.
        /// </summary>
        User,
        Invalid,
        Information
    }
}
