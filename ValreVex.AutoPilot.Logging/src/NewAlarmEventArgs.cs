/*
 * Carries the alarm that EventLogger raises through its NewAlarm event.
 */
namespace ValreVex.AutoPilot.Logging
{
  using System;
  using ValreVex.RemoteControls.ObjectModel;

  public class NewAlarmEventArgs : EventArgs
  {
    public IAlarm Alarm { get; protected set; }

    public NewAlarmEventArgs(IAlarm alarm)
    {
      this.Alarm = alarm;
    }
  }
}
