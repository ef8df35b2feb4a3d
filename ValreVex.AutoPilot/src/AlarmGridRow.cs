using System;
using System.Collections.Generic;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
    /// <summary>
    /// One alarm as the alarm grid shows it: the values of the grid's data columns, in their order
    /// (ToArray), taken from the alarm when the row is made.
    /// </summary>
    internal class AlarmGridRow : ICloneable
    {
        public IAlarm Alarm;
        public byte AlarmState;
        public DateTime AlarmDateTime;
        public string NetworkName;
        public string SiteName;
        public int Severity;
        public int AlarmType;
        public string Message;
        public DateTime ClearedTime;
        public int Alias;
        public int AlarmHashCode;
        public bool Cleared;
        public byte Priority;
        public string Duration;
        public bool IsNew;
        public bool IsActive;
        public bool IsInactive;
        public uint UniqueSourceID;
        public bool IsAlwaysUnique;
        public bool IsDuplicate;
        public string DuplicatesExist;
        public DateTime InactiveTime;

        public AlarmGridRow(IAlarm alarm)
        {
            IUnit unit = alarm.MyAlarmList.MyUnit;
            Alarm = alarm;
            AlarmState = (byte)AlarmGrid.GetAlarmState(alarm);
            AlarmDateTime = alarm.AlarmLocalTime;
            NetworkName = unit.MySite.NetworkName;
            SiteName = unit.UnitName;
            Severity = (int)alarm.Severity;
            AlarmType = (int)alarm.AlarmType;
            Message = alarm.Message;
            // The grid shows DateTime.MinValue as a blank Time Cleared cell.
            ClearedTime = alarm.Cleared ? alarm.ClearedTime.ToLocalTime() : DateTime.MinValue;
            Alias = unit.UnitId;
            AlarmHashCode = alarm.GetHashCode();
            Cleared = alarm.Cleared;
            Priority = (byte)alarm.Priority;
            Duration = alarm.DurationString;
            IsNew = alarm.IsNew;
            IsActive = alarm.Disposition == AlarmDisposition.Active;
            IsInactive = alarm.Disposition == AlarmDisposition.Inactive;
            UniqueSourceID = alarm.UniqueSourceIdentifier;
            IsAlwaysUnique = alarm.IsAlwaysUnique;
            InactiveTime = alarm.InactiveTime.ToLocalTime();
        }

        /// <summary>
        /// A row from the values ToArray gave.
        /// </summary>
        public AlarmGridRow(object[] values)
        {
            Alarm = (IAlarm)values[0];
            AlarmState = (byte)values[1];
            AlarmDateTime = (DateTime)values[2];
            NetworkName = (string)values[3];
            SiteName = (string)values[4];
            Severity = (int)values[5];
            AlarmType = (int)values[6];
            Message = (string)values[7];
            ClearedTime = (DateTime)values[8];
            Alias = (int)values[9];
            AlarmHashCode = (int)values[10];
            Cleared = (bool)values[11];
            Priority = (byte)values[12];
            Duration = (string)values[13];
            IsNew = (bool)values[14];
            IsActive = (bool)values[15];
            IsInactive = (bool)values[16];
            UniqueSourceID = (uint)values[17];
            IsAlwaysUnique = (bool)values[18];
            IsDuplicate = (bool)values[19];
            DuplicatesExist = (string)values[20];
            InactiveTime = (DateTime)values[21];
        }

        /// <summary>
        /// The values in the order of the grid's data columns (Alarm, AlarmState, AlarmDateTime,
        /// Network, Site, Severity, AlarmType, Message, ClearedDateTime, Alias, AlarmHash, Cleared,
        /// Priority, Duration, IsNew, Active, Inactive, UniqueSourceID, IsAlwaysUnique, IsDuplicate,
        /// DuplicatesExist, InactiveTime).
        /// </summary>
        public object[] ToArray()
        {
            return new object[]
            {
                Alarm, AlarmState, AlarmDateTime, NetworkName, SiteName, Severity, AlarmType, Message,
                ClearedTime, Alias, AlarmHashCode, Cleared, Priority, Duration, IsNew, IsActive,
                IsInactive, UniqueSourceID, IsAlwaysUnique, IsDuplicate, DuplicatesExist, InactiveTime
            };
        }

        public string SourceKey
        {
            get { return SubordinateAlarmCollection.GetAlarmSourceKey(NetworkName, Alias, UniqueSourceID); }
        }

        /// <summary>
        /// True when the relationships make this alarm a subordinate of the other one.
        /// </summary>
        public bool IsSubordinateOf(AlarmGridRow root, SubordinateAlarmCollection definitions)
        {
            return definitions.IsSubordinate(root.SourceKey, root.AlarmDateTime, root.IsInactive, root.InactiveTime,
                SourceKey, AlarmDateTime, IsInactive, InactiveTime);
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A top-level row of the alarm grid with the subordinate rows it holds.
    /// </summary>
    internal class AlarmGridParentRow : AlarmGridRow
    {
        public AlarmGridParentRow(IAlarm alarm) : base(alarm) { }

        public AlarmGridParentRow(object[] values) : base(values) { }

        public List<AlarmGridRow> Children { get; private set; } = new List<AlarmGridRow>();

        /// <summary>
        /// True when this alarm is a subordinate of one of the root's children.
        /// </summary>
        public bool IsDescendantSubordinateOf(AlarmGridParentRow root, SubordinateAlarmCollection definitions)
        {
            foreach (AlarmGridRow child in root.Children)
            {
                if (IsSubordinateOf(child, definitions))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the row, and the rows it held, as children of this one.
        /// </summary>
        public AlarmGridRow Adopt(AlarmGridRow row)
        {
            Children.Add(row);
            var parent = row as AlarmGridParentRow;
            if (parent != null)
            {
                Children.AddRange(parent.Children);
                parent.Children.Clear();
            }
            return row;
        }

        public override object Clone()
        {
            var copy = (AlarmGridParentRow)base.Clone();
            copy.Children = new List<AlarmGridRow>();
            foreach (AlarmGridRow child in Children)
            {
                copy.Children.Add((AlarmGridRow)child.Clone());
            }
            return copy;
        }
    }
}
