using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The common contract for alarms reported by a unit. Its time fields are UTC unless their name
    /// says local.
    /// </summary>
    public interface IAlarm
    {
        int Channel { get; set; }
        string ChannelName { get; set; }

        DateTime AlarmUtcTime { get; set; } //When the alarm was generated on the unit, ballpark estimate 

        DateTime InactiveTime { get; set; } //When the alarm triggered inactive state

        DateTime ClearedTime { get; set; } //When the alarm was cleared from the unit

        /// <summary>
        /// This is the computed property that provides meaningful message in conjunction with the type of alarm and its related calculated variables.
        /// </summary>
        string Message { get; set; } //Computed Message Text for the alarm to view currently, note that it is mutable

        /// <summary>
        /// This is the raw text that comes directly from the unit.
        /// </summary>
        string RawMessage { get; } // Pertinent original text that needs to reside as one of the properties to duplicate the communications process

        /// <summary>
        /// Cleared is set once clearing has been requested, which can be before the unit has acted
        /// on the request.
        /// </summary>
        bool Cleared { get; set; } //True if alarm terminate Request has been sent to the site, but not processed

        bool IsNew { get; set; } //True if Alarm should be drawn in new pattern due to initial SetIcon and Backcolor

        IAlarmList MyAlarmList { get; }//The Alarm List where this alarm belongs to

        /// <summary>
        /// Key differentiator for the designated alarm.
        /// </summary>
        AlarmType AlarmType { get; set; } //Type of alarm, which dictates subtle differences in general decay

        AlarmSeverity Severity { get; set; }//Critical or Warning
        
        AlarmDisposition Disposition { get; set; }//Method of computing disposition

        /// <summary>
        /// AlarmClass, SourceIndex and Priority carry no description here. Their meaning comes from
        /// the implementing unit.
        /// </summary>
        int AlarmClass { get; set; }//Alarm group
        int SourceIndex { get; set; }
        int Priority { get; set; }

        DateTime AlarmLocalTime { get; }

        TimeSpan Duration { get; }

        string DurationString { get; }

        /// <summary>
        /// The uniqueness and hashing members serve to tell alarms apart, for example when
        /// FindByHashCode looks them up.
        /// </summary>
        bool IsAlwaysUnique { get; }

        uint UniqueSourceIdentifier { get; }

        string Hash();

        string GetAlarmTypeDescription();
    }
}
