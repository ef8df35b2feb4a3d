/*
 * Contract for an alarm that holds child alarms, carries settable settings beside a read-only
 * source id, and writes itself through an XmlWriter.
 */
using System.Xml;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Framework
{
    public interface ISubordinateAlarm
    {
        string Network { get; set; }
        int Alias { get; set; }
        uint AlarmSourceId { get; }
        SubordinateAlarmCollection SubordinateAlarms { get; }
        int PreAlarmWindow { get; set; }
        int PostAlarmWindow { get; set; }
        void Save(XmlWriter xml, bool isRoot);
    }
}
