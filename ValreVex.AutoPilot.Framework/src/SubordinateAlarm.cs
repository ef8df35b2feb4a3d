using System;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework
{
    /// <summary>Defines the alarm conditions and pre/post windows for a subordinate alarm.</summary>
    public class SubordinateAlarm : ISubordinateAlarm
    {
        /// <summary>The network the device is on.</summary>
        public string Network { get; set; }
        /// <summary>The unit alias the device has.</summary>
        public int Alias { get; set; }
        /// <summary>The 16-bit (0-FFFF) source index of the alarm as defined by OS and System alarm classes.</summary>
        /// The AlarmSourceIndex is the identifier of a specific alarm, such as an analog, pulse, or digital alarm
        /// instance.
        public ushort AlarmSourceIndex { get; set; }
        /// <summary>The alarm class of the alarm, such as OS, System, or Analog.</summary>
        /// AlarmClass is the type of alarm that the source index refers, such as AnalogAlarmSource.TypeId.
        public uint AlarmClass { get; set; }
        /// <summary>The 32-bit (0-FFFFFFFF) source identifier that uniquely identifies the alarm.</summary>
        /// AlarmSourceId is a unique ID created from the AlarmClass and the AlarmSourceIndex.
        public uint AlarmSourceId
        {
            // The class fills the high 16 bits and the index the low 16. Example: class 3, index 5
            // gives 0x00030005 = 196613. Class bits above 16 are shifted out.
            get { return (AlarmClass << 16) + AlarmSourceIndex; }
        }
        /// <summary>Alarms that should be considered subordinate if they occur in the pre/post window.</summary>
        public SubordinateAlarmCollection SubordinateAlarms { get; private set; }
        /// <summary>The amount of time in seconds before the root alarm where a subordinate may occur.</summary>
        public int PreAlarmWindow { get; set; }
        /// <summary>The amount of time in seconds after the root alarm where a subordinate may occur.</summary>
        public int PostAlarmWindow { get; set; }

        /// <summary>
        /// Reads a root alarm or a subordinate from XML; missing values default to "" or 0.
        /// Children of a Subordinates element load recursively.
        /// </summary>
        internal SubordinateAlarm(XmlNode alarm) : this()
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }
            Network = XmlProcessor.ReadValue(alarm, "Network", "");
            Alias = XmlProcessor.ReadValue(alarm, "Alias", 0);
            // The casts do not check range, so values outside ushort or uint wrap.
            AlarmSourceIndex = (ushort)XmlProcessor.ReadValue(alarm, "AlarmSourceIndex", 0);
            AlarmClass = (uint)XmlProcessor.ReadValue(alarm, "AlarmClass", 0);
            PreAlarmWindow = XmlProcessor.ReadValue(alarm, "PreAlarmWindow", 0);
            PostAlarmWindow = XmlProcessor.ReadValue(alarm, "PostAlarmWindow", 0);

            var subordinates = alarm.SelectSingleNode("Subordinates");
            if (subordinates != null)
            {
                foreach (XmlNode subordinate in subordinates.ChildNodes)
                {
                    // A duplicate network, alias and source ID key makes KeyedCollection.Add
                    // throw, and the whole load fails.
                    SubordinateAlarms.Add(new SubordinateAlarm(subordinate));
                }
            }
        }

        public SubordinateAlarm()
        {
            SubordinateAlarms = new SubordinateAlarmCollection();
        }

        /// <summary>
        /// A root writes its subordinates but not its windows; a subordinate writes its windows but
        /// not its subordinates. So windows live on subordinates only, and nesting is one level
        /// deep on save.
        /// </summary>
        public void Save(XmlWriter xml, bool isRoot)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            try
            {
                xml.WriteStartElement(isRoot ? "Alarm" : "Subordinate");

                xml.WriteElementString("Network", Network);
                xml.WriteElementString("Alias", Alias.ToString());
                xml.WriteElementString("AlarmSourceIndex", AlarmSourceIndex.ToString());
                xml.WriteElementString("AlarmClass", AlarmClass.ToString());

                if (isRoot)
                {
                    xml.WriteStartElement("Subordinates");
                    foreach (var alarm in SubordinateAlarms)
                    {
                        alarm.Save(xml, false);
                    }
                    xml.WriteEndElement();
                }
                else
                {
                    xml.WriteElementString("PreAlarmWindow", PreAlarmWindow.ToString());
                    xml.WriteElementString("PostAlarmWindow", PostAlarmWindow.ToString());
                }
                xml.WriteEndElement();
            }
            catch (Exception err)
            {
                // Any writer failure is wrapped, so callers catch SaveXmlException only.
                throw new SaveXmlException("Error saving XML data.", err);
            }
        }
    }
}
