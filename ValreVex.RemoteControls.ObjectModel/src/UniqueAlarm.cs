namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// An alarm that its unit identifies by a number of its own (<see cref="AlarmId"/>) and that
    /// can be cleared on the unit. Each kind gives the record it is stored as on the unit.
    /// </summary>
    public abstract class UniqueAlarm<TAlarmList> : Alarm<TAlarmList>, IAlarmId
        where TAlarmList : class, IAlarmList
    {
        protected UniqueAlarm()
            : base(null)
        {
        }

        protected UniqueAlarm(TAlarmList myAlarmList)
            : base(myAlarmList)
        {
        }

        /// <summary>The unit's identifier of this alarm.</summary>
        public ushort AlarmId { get; set; }

        /// <summary>Clears the alarm on the unit.</summary>
        public abstract void ClearAlarm();

        /// <summary>Returns the alarm as the record the unit stores.</summary>
        protected abstract byte[] GetBytes();
    }
}
