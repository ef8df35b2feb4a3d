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
        Information,
        // Used by the code; their codes are not in the sources: numbered from 0x70, a range no
        // known code uses.
        Channel = 0x70,
        Input1 = 0x71,
        AutoBalance = 0x72,
        Meter = 0x73,
        AnalogInputChannelAlarm = 0x74,
        BinaryInputChannelAlarm = 0x75,
        Device = 0x76,
        // The ARC Solo's alarm kinds that it keeps in Redis as numbers the sources don't give;
        // numbered on in the same range.
        Configuration = 0x77,
        Data = 0x78,
        Other = 0x79
    }
}
