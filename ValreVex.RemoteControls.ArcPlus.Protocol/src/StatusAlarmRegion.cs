/*
 * Three states of a status alarm region, with Unknown as the zero default.
 */
namespace ValreVex.RemoteControls.ArcPlus.Protocol {
   public enum StatusAlarmRegion {
      Unknown = 0,
      Normal,
      Alarm
   }
}
