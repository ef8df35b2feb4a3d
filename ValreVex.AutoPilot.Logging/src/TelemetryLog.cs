/*
 * Records one telemetry snapshot of a channel, covering its meter reading and status together, as
 * a log row for the Telemetry table. The constructor that takes a unit and a snapshot copies the
 * snapshot's timestamp, reading and alarm states along with the unit's UTC offset, and it replaces
 * null strings with empty ones. GetValues lists values in the same positions as the thirteen
 * FieldNames set by the parameterless constructor, so adding or moving a column means changing
 * both lists in step.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Logging
{
    // ValreVex.AutoPilot.AlarmState (the alarm grid\'s) would hide the channel alarm state here.
    using AlarmState = ValreVex.RemoteControls.ObjectModel.AlarmState;

    public class TelemetryLog : LogItemBase
    {
        public int ChannelNumber
        {
            get;
            set;
        }
        public string MeterName
        {
            get;
            set;
        }
        public float MeterValue
        {
            get;
            set;
        }
        public string MeterUnits
        {
            get;
            set;
        }
        public AlarmState MeterAlarmState
        {
            get;
            set;
        }
        public bool StatusValue
        {
            get;
            set;
        }
        public string StatusMessage
        {
            get;
            set;
        }
        public AlarmState StatusAlarmState
        {
            get;
            set;
        }


        /// <summary>
        /// The defaults are empty strings and Normal alarm states, so a row built without a
        /// snapshot still has non-null text and defined states.
        /// </summary>
        public TelemetryLog()
        {
            TableName = "Telemetry";
            MeterName = "";
            MeterUnits = "";
            MeterAlarmState = AlarmState.Normal;
            StatusMessage = "";
            StatusAlarmState = AlarmState.Normal;

            // Clearing first leaves exactly these thirteen columns; values are matched by
            // position, so ChannelName receives MeterName and UnitName and UnitID receive SiteName
            // and SiteId.
            FieldNames.Clear();
            FieldNames.Add("UTCDateTime");
            FieldNames.Add("NetworkName");
            FieldNames.Add("UnitName");
            FieldNames.Add("UnitID");
            FieldNames.Add("ChannelNumber");
            FieldNames.Add("ChannelName");
            FieldNames.Add("MeterValue");
            FieldNames.Add("Units");
            FieldNames.Add("AnalogStateID");
            FieldNames.Add("StatusValue");
            FieldNames.Add("StatusMessage");
            FieldNames.Add("StatusStateID");
            FieldNames.Add("TimeZoneOffset");
        }

        public TelemetryLog(IUnit unit, TelemetrySnapshot snapshot)
            : this()
        {
            // Both arguments are checked before any property is set, so a null argument throws
            // ArgumentNullException before the unit or any snapshot value is applied.
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }
            if (snapshot == null)
            {
                throw new ArgumentNullException("snapshot");
            }

            Timestamp = snapshot.Timestamp;
            TimeZoneOffset = unit.UtcOffset;
            Unit = unit;
            ChannelNumber = snapshot.ChannelNumber;
            // The null-coalescing keeps the empty-string defaults when the snapshot has no meter
            // name, units or status message.
            MeterName = snapshot.MeterName ?? "";
            MeterValue = snapshot.MeterValue;
            MeterUnits = snapshot.MeterUnits ?? "";
            MeterAlarmState = snapshot.MeterAlarmState;
            StatusValue = snapshot.StatusValue;
            StatusMessage = snapshot.StatusMessage ?? "";
            StatusAlarmState = snapshot.StatusAlarmState;
        }

        
        /// <summary>
        /// MeterValue is widened from float to double, and MeterAlarmState goes through int to
        /// double, so a state whose int value is 2 is written as 2.0, while StatusAlarmState stays
        /// an int.
        /// </summary>
        protected override IList<object> GetValues()
        {
            return new List<object>
            {
                Timestamp,
                NetworkName,
                SiteName,
                SiteId,
                ChannelNumber,
                MeterName,
                (double)MeterValue,
                MeterUnits,
                (double)(int)MeterAlarmState,
                StatusValue,
                StatusMessage,
                (int)StatusAlarmState,
                TimeZoneOffset
            };
        }

        public override string ToCsvString()
        {
            return "";
        }

        public override string ToLogString()
        {
            return "";
        }
    }
}
