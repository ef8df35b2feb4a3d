/*
 * Holds root alarms keyed by network, unit alias and alarm source id, each carrying the alarms
 * that count as its subordinates along with their time windows. A collection is read from and
 * written to an XML file of Alarm elements. IsSubordinate decides whether an alarm pair, given
 * their timestamps, matches a configured root.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework
{
    /// <summary>
    /// Defines a list of subordinate alarms.  Used for top allarms and can
    /// be used for subordinates.
    /// </summary>
    public class SubordinateAlarmCollection : KeyedCollection<string, ISubordinateAlarm>
    {
        protected override string GetKeyForItem(ISubordinateAlarm item)
        {
            // Keys have the form network.alias.sourceId, and a second item with the same key makes
            // Add throw ArgumentException.
            return GetAlarmSourceKey(item);
        }

        public static SubordinateAlarmCollection CreateSubordinateAlarms(string fileName)
        {
            var subordinateAlarms = new SubordinateAlarmCollection();
            // A null or missing file yields an empty collection. Otherwise each child element of
            // the root becomes one root alarm, whose Subordinates children the SubordinateAlarm
            // constructor reads.
            if (fileName != null && File.Exists(fileName))
            {
                var doc = new System.Xml.XmlDocument();
                doc.Load(fileName);
                foreach (System.Xml.XmlElement element in doc.DocumentElement.ChildNodes)
                {
                    subordinateAlarms.Add(new SubordinateAlarm(element));
                }
            }
            return subordinateAlarms;
        }

        /// <summary>
        /// Saves the subordinate alarm collection to the specified file.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            using (var xml = new BufferedXmlWriter())
            {
                xml.WriteStartElement("Alarms");
                foreach (var item in this)
                {
                    // Passing true writes each item as an Alarm element with its Subordinates
                    // list, which is the layout CreateSubordinateAlarms reads back.
                    item.Save(xml, true);
                }
                xml.WriteEndElement();
                xml.Save(fileName);
            }
        }

        #region GetAlarmSourceKey

        public static string GetAlarmSourceKey(ISubordinateAlarm alarm)
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }
            return GetAlarmSourceKey(alarm.Network, alarm.Alias, alarm.AlarmSourceId);
        }
        public static string GetAlarmSourceKey(IAlarm alarm)
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }
            return GetAlarmSourceKey(alarm.MyAlarmList.MyUnit.MySite.NetworkName,
                alarm.MyAlarmList.MyUnit.UnitId, alarm.UniqueSourceIdentifier);
        }
        public static string GetAlarmSourceKey(string networkName, int alias, uint alarmSourceId)
        {
            // Example: network North, alias 3 and an alarm of class 2, index 5 give a source id of
            // (2 << 16) + 5 = 131077, and so the key North.3.131077.
            return networkName + "." + alias.ToString() + "." + alarmSourceId.ToString();
        }

        #endregion GetAlarmSourceKey

        #region IsSubordinate

        /// <summary>
        /// Determins if the alarm key is in the subordinate alarm list with the
        /// root alarm key.
        /// </summary>
        public bool IsSubordinate(string rootKey, DateTime rootTimestamp, bool rootInactive,
            DateTime rootInactiveTimestamp, string subordinateKey, DateTime subordinateTimestamp,
            bool subordinateInactive, DateTime subordinateInactiveTimestamp)
        {
            var retValue = Contains(rootKey) && this[rootKey].SubordinateAlarms.Contains(subordinateKey);
            if (retValue)
            {
                var subordinateAlarm = this[rootKey].SubordinateAlarms[subordinateKey];
                if (rootInactive)
                {
                    // For subordinate alarms, assume if the point clears, the root clears also.
                    // Then check if it occurred between the active and inactive windows.
                    if (subordinateInactive)
                    {
                        // With the root cleared, the subordinate must also have cleared. It must
                        // have started no earlier than the root's start minus PreAlarmWindow and
                        // cleared no later than the root's clear plus PostAlarmWindow. Both
                        // windows are applied as milliseconds, so a PreAlarmWindow of 500 allows a
                        // start as early as 500 ms before the root's.
                        retValue =
                            (subordinateTimestamp >= rootTimestamp.AddMilliseconds(-subordinateAlarm.PreAlarmWindow) &&
                            subordinateInactiveTimestamp <= rootInactiveTimestamp.AddMilliseconds(subordinateAlarm.PostAlarmWindow));
                    }
                    else
                    {
                        retValue = false;
                    }
                }
                else
                {
                    // While the root is active only the start is checked, with no upper bound: any
                    // subordinate starting at or after the root's start minus PreAlarmWindow
                    // milliseconds qualifies.
                    retValue = (subordinateTimestamp >= rootTimestamp.AddMilliseconds(-subordinateAlarm.PreAlarmWindow));
                }
            }
            return retValue;
        }

        #endregion IsSubordinate
    }
}
