namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// An alarm that belongs to an alarm list of a known type.
    /// </summary>
    /// <typeparam name="TAlarmList">The type of the alarm list.</typeparam>
    public abstract class Alarm<TAlarmList> : AlarmBase
        where TAlarmList : class, IAlarmList
    {
        protected Alarm(TAlarmList myAlarmList)
            : base(myAlarmList)
        {
        }

        public new TAlarmList MyAlarmList
        {
            get { return (TAlarmList)base.MyAlarmList; }
            protected set { base.MyAlarmList = value; }
        }
    }
}
