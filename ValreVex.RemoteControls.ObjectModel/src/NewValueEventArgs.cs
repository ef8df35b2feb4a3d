/*
 * Carries one meter reading: the raw and scaled shorts, the real value, four limit flags, the
 * alarm state, and muted and online flags. The constructors chain from shortest to longest, each
 * adding one flag on top of the previous one. The flags and AlarmState are stored exactly as
 * passed and are not derived from Value, so the caller keeps them consistent.
 */
using System;


namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The remote control site will fire this event in response to any
    /// of the measure channel's NewValue events.
    /// </summary>
    public class NewValueEventArgs : EventArgs
    {
        /// <summary>
        /// The measure channel value.
        /// </summary>
        public short RawValue { get; protected set; }
        public short ScaledValue { get; protected set; }

        public float Value { get; protected set; }

        public bool HighCriticalStatus { get; protected set; }
        public bool LowCriticalStatus { get; protected set; }
        public bool HighWarningStatus { get; protected set; }
        public bool LowWarningStatus { get; protected set; }
        public bool IsMuted { get; protected set; }
        public MeterAlarmState AlarmState { get; protected set; }

        public bool Online { get; protected set; }

        public NewValueEventArgs(short rawValue, short scaledValue, float realValue, bool highCriticalStatus, bool lowCriticalStatus, bool highWarningStatus, bool lowWarningStatus, MeterAlarmState alarmState)
        {
            RawValue = rawValue;
            ScaledValue = scaledValue;
            Value = realValue;
            HighCriticalStatus = highCriticalStatus;
            LowCriticalStatus = lowCriticalStatus;
            HighWarningStatus = highWarningStatus;
            LowWarningStatus = lowWarningStatus;
            AlarmState = alarmState;
            // Online defaults to true, so callers using the shorter overloads report the reading
            // as online.
            Online = true;
        }
        /// <summary>
        /// IsMuted stays false unless this overload or the longer one is used.
        /// </summary>
        public NewValueEventArgs(short rawValue, short scaledValue, float realValue, bool highCriticalStatus, bool lowCriticalStatus, bool highWarningStatus, bool lowWarningStatus, MeterAlarmState alarmState, bool isMuted)
            :this(rawValue, scaledValue, realValue, highCriticalStatus, lowCriticalStatus, highWarningStatus, lowWarningStatus, alarmState)
        {
            IsMuted = isMuted;
        }

        public NewValueEventArgs(short rawValue, short scaledValue, float realValue, bool highCriticalStatus, bool lowCriticalStatus, bool highWarningStatus, bool lowWarningStatus, MeterAlarmState alarmState, bool isMuted, bool Online)
            : this(rawValue, scaledValue, realValue, highCriticalStatus, lowCriticalStatus, highWarningStatus, lowWarningStatus, alarmState, isMuted)
        {
            // The parameter named Online hides the property, so the this. prefix is required;
            // without it the parameter would be assigned to itself.
            this.Online = Online;
        }
    }
}
