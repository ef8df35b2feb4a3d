/*
 * Keeps one meter input of an Arc16 unit and saves its display settings as XML. Each value packet
 * goes through HandleValuePacket, which counts it and marks the value received. When the value,
 * decimal places or a limit flag differs from what is held, it stores the new data, passes flag
 * changes to the unit's alarm list and raises OnNewValue. InitializeValue resets the received
 * state so the next packet is passed on even if unchanged. Clone and CopyTo duplicate only the
 * settings.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    public class Arc16MeterChannel : MeterChannel<Arc16Unit>, IArc16InputChannel, ISupportsSave, ICloneable, ISupportsLoad
    {
        /// <summary>
        /// The limit flags are exactly as the last packet reported them, not computed from Value2L
        /// through Value2U. They start false and are changed only by HandleValuePacket, so
        /// InitializeValue leaves them as they were.
        /// </summary>
        private bool m_meterLow;
        private bool m_meterHigh;

        // Public constructor

        public Arc16MeterChannel(Arc16Unit myUnit, int channelNumber) : base(myUnit)
        {
            // Only the upper bound is checked, the same as for command channels.
            if (channelNumber >= Arc16Unit.Arc16ChannelCount) throw new ArgumentOutOfRangeException("channelNumber", channelNumber,
                "Value must be less than " + Arc16Unit.Arc16ChannelCount);
            ChannelNumber = channelNumber;
            MaximumValue = 100.0f;
            // Default limits are ordered 20 < 40 < 60 < 80 within the range up to 100.
            Value2L = 20.0f;
            Value1L = 40.0f;
            Value1U = 60.0f;
            Value2U = 80.0f;
            ColorLow2 = Color.Red;
            ColorLow1 = Color.Yellow;
            ColorNormal = Color.Lime;
            ColorHigh1 = Color.Yellow;
            ColorHigh2 = Color.Red;
            // The one-based label, such as "Meter 1" for channel 0, is also the text
            // HandleMeterAlarm puts in alarm messages.
            Label = "Meter " + (channelNumber + 1);
        }

        // *****Public properties*****

        public override bool Visible
        {
            get { return true; }
        }

        /// <summary>
        /// Both critical statuses report the packet flags directly.
        /// </summary>
        public override bool LowCriticalStatus
        {
            get { return m_meterLow; }
        }

        public override bool HighCriticalStatus
        {
            get { return m_meterHigh; }
        }

        /// <summary>
        /// This count is not saved, loaded, copied or reset by InitializeValue, so it runs for the
        /// life of the object.
        /// </summary>
        public long ValueReceivedCount { get; set; }

        // *****Internal methods*****
        internal void HandleValuePacket(ValuePacket packet)
        {
            // The count rises on every packet, even when nothing changes.
            ValueReceivedCount++;
            // The first packet after InitializeValue always raises OnNewValue, even if it carries
            // the same value.
            bool brandNew = !ValueReceived;
            // brandNew has to be read before this call, because the call sets ValueReceived and
            // the first packet would then look like a repeat.
            SetValueReceived();
            if (brandNew || Value != packet.Value || DecimalPlaces != packet.DecimalPlaces || m_meterLow != packet.MeterLow ||
                m_meterHigh != packet.MeterHigh)
            {
                Value = packet.Value;
                DecimalPlaces = packet.DecimalPlaces;
                // Alarms are only re-evaluated when a limit flag changes, not on every value
                // change, so repeated packets do not pile up duplicate alarms.
                if (m_meterLow != packet.MeterLow || m_meterHigh != packet.MeterHigh)
                {
                    m_meterLow = packet.MeterLow;
                    m_meterHigh = packet.MeterHigh;
                    // If high goes from true to false with low false, the call gets (false,
                    // false), which makes the channel's active HighLimit alarm inactive. If low
                    // changes to high, the call gets (true, false) and adds a HighLimit alarm, but
                    // the LowLimit alarm stays active, because clearing happens only when both
                    // flags are false.
                    MyUnit.AlarmList.HandleMeterAlarm(ChannelNumber, Label, m_meterHigh, m_meterLow);
                }
                // The event reads the properties after the update, so listeners see the new value
                // and flags.
                OnNewValue(new NewValueEventArgs(0, 0, Value, HighCriticalStatus, LowCriticalStatus, HighWarningStatus,
                    LowWarningStatus, AlarmState));
            }
        }

        /// <summary>
        /// Resets the channel so the next packet counts as brand new.
        /// </summary>
        public void InitializeValue()
        {
            // Only Value and ValueReceived are reset. The limit flags keep their values, so a flag
            // that is still set after the reset raises no second alarm.
            Value = 0.0f;
            ValueReceived = false;
        }

        #region ISupportsSave Members

        public void Save(XmlWriter xml)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            xml.WriteStartElement("MeterChannel");
            // Load never reads this attribute. The channel number comes from the constructor of
            // the object being loaded.
            XmlProcessor.AddAttribute(xml, "ChannelNumber", ChannelNumber.ToString());
            XmlProcessor.AddSetting(xml, "Label", Label);
            XmlProcessor.AddSetting(xml, "UnitsLabel", Units);
            XmlProcessor.AddSetting(xml, "MinimumValue", MinimumValue);
            XmlProcessor.AddSetting(xml, "MaximumValue", MaximumValue);
            XmlProcessor.AddSetting(xml, "SecondLowerLimit", Value2L);
            XmlProcessor.AddSetting(xml, "FirstLowerLimit", Value1L);
            XmlProcessor.AddSetting(xml, "FirstUpperLimit", Value1U);
            XmlProcessor.AddSetting(xml, "SecondUpperLimit", Value2U);
            XmlProcessor.AddSetting(xml, "SecondLowerLimitColor", ColorLow2);
            XmlProcessor.AddSetting(xml, "FirstLowerLimitColor", ColorLow1);
            XmlProcessor.AddSetting(xml, "NormalColor", ColorNormal);
            XmlProcessor.AddSetting(xml, "FirstUpperLimitColor", ColorHigh1);
            XmlProcessor.AddSetting(xml, "SecondUpperLimitColor", ColorHigh2);
            xml.WriteEndElement();
        }

        #endregion

        #region ISupportsLoad Members

#pragma warning disable 108
        public void Load(IXPathNavigable xml)
#pragma warning restore 108
        {
            // A missing label loads as empty, not as the "Meter n" default the constructor sets.
            Label = XmlProcessor.ReadValue(xml, "Label", "");
            Units = XmlProcessor.ReadValue(xml, "UnitsLabel", "");
            MinimumValue = XmlProcessor.ReadValue(xml, "MinimumValue", 0.0f);
            // A missing MaximumValue matches the constructor's 100. A missing MinimumValue becomes
            // 0.
            MaximumValue = XmlProcessor.ReadValue(xml, "MaximumValue", 100.0f);
            // Load defaults differ from the constructor defaults. Missing limits become 0, 0, 100
            // and 100 instead of 20, 40, 60 and 80.
            Value2L = XmlProcessor.ReadValue(xml, "SecondLowerLimit", 0.0f);
            Value1L = XmlProcessor.ReadValue(xml, "FirstLowerLimit", 0.0f);
            Value1U = XmlProcessor.ReadValue(xml, "FirstUpperLimit", 100.0f);
            Value2U = XmlProcessor.ReadValue(xml, "SecondUpperLimit", 100.0f);
            ColorLow2 = XmlProcessor.ReadValue(xml, "SecondLowerLimitColor", Color.Red);
            ColorLow1 = XmlProcessor.ReadValue(xml, "FirstLowerLimitColor", Color.Yellow);
            ColorNormal = XmlProcessor.ReadValue(xml, "NormalColor", Color.Lime);
            ColorHigh1 = XmlProcessor.ReadValue(xml, "FirstUpperLimitColor", Color.Yellow);
            ColorHigh2 = XmlProcessor.ReadValue(xml, "SecondUpperLimitColor", Color.Red);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The clone gets constructor defaults that CopyTo then overwrites. Its limit flags
            // start false and its received count starts at zero.
            Arc16MeterChannel clone = new Arc16MeterChannel(MyUnit, ChannelNumber);
            CopyTo(clone);
            return clone;
        }

        #endregion

        /// <summary>
        /// Live state such as the value, alarm flags and received count is not copied, only the
        /// configuration.
        /// </summary>
        public void CopyTo(Arc16MeterChannel target)
        {
            // DecimalPlaces is left out here, because it comes from packets and not from settings.
            if (target == null) throw new ArgumentNullException("target");
            target.MinimumValue = MinimumValue;
            target.MaximumValue = MaximumValue;
            target.Value2L = Value2L;
            target.Value1L = Value1L;
            target.Value1U = Value1U;
            target.Value2U = Value2U;
            target.ColorLow2 = ColorLow2;
            target.ColorLow1 = ColorLow1;
            target.ColorNormal = ColorNormal;
            target.ColorHigh1 = ColorHigh1;
            target.ColorHigh2 = ColorHigh2;
            // Label and Units are copied last, but nothing in this method depends on that order.
            target.Label = Label;
            target.Units = Units;
        }
    }
}
