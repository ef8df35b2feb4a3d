namespace ValreVex.RemoteControls.Gsc.Protocol
{
   /// <summary>
   /// Kinds of alarm a unit can raise; values are ordinal from 0.
   /// </summary>
   public enum AlarmType
   {
      System,
      Status,
      Meter,
      // The Gsc classes' name for the alarm that carries only its message.
      UserAlarm = System,
   }
}
