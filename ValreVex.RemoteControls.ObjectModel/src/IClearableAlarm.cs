namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// An alarm that the user can ask the unit to terminate.
    /// </summary>
    public interface IClearableAlarm : IAlarm
    {
        /// <summary>
        /// Mark the alarm as terminated.
        /// <para>Try to delete now, whenever alarm is already gone by any other method, the deletion will occur within 2 seconds.</para>
        /// </summary>
        void ClearAlarm();
    }
}
