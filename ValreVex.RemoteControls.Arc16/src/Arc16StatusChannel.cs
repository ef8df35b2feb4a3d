/*
 * Models one on/off status input of an ARC-16 unit. The constructor checks the channel number and
 * sets default numbered labels and lime/red colors. HandleValuePacket updates the value and the
 * alarm flag, reports alarm changes to the unit's alarm list and raises NewStatus. Save, Load,
 * Clone and CopyTo carry only the labels and colors, and Save also writes the number.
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
    public class Arc16StatusChannel : StatusChannel<Arc16Unit>, IArc16InputChannel, ISupportsSave, ICloneable, ISupportsLoad
    {
        /// <summary>
        /// Alarm flag from the last value packet; it alone drives CriticalAlarmStatus, since
        /// warnings are never raised.
        /// </summary>
        private bool m_inAlarm;

        public override bool CriticalAlarmStatus
        {
            get { return m_inAlarm; }
        }

        public override bool WarningAlarmStatus
        {
            get { return false; }
        }

        public override bool Visible
        {
            get { return true; }
        }

        /// <summary>
        /// Incremented by each value packet and zeroed by the site's PrepareToLog.
        /// </summary>
        public long ValueReceivedCount { get; set; }

        #region Constructors

        /// <summary>
        /// Numbers at or above Arc16ChannelCount throw. Labels are 1-based, so channel 0 gets "1
        /// Off" and "1 On".
        /// </summary>
        public Arc16StatusChannel(Arc16Unit myUnit, int channelNumber) : base(myUnit)
        {
            if (channelNumber >= Arc16Unit.Arc16ChannelCount)
            {
                throw new ArgumentOutOfRangeException(
                    "channelNumber", channelNumber, "Value must be less than " + Arc16Unit.Arc16ChannelCount);
            }

            ChannelNumber = channelNumber;
            LabelOff = (channelNumber + 1) + " Off";
            LabelOn = (channelNumber + 1) + " On";
            ColorOff = Color.Lime;
            ColorOn = Color.Red;
        }

        #endregion

        #region Event Handlers

        #region Value Packet

        /// <summary>
        /// The first-update and change flags are taken before SetValueReceived, which would make
        /// ValueReceived true. The event fires on the first packet, on a value change or on an
        /// alarm change. An identical repeat packet only bumps the count. For example, a value of
        /// false followed by a packet with Status true raises the event with updateValue true.
        /// </summary>
        internal void HandleValuePacket(ValuePacket packet)
        {
            ValueReceivedCount++;
            bool firstUpdate = !ValueReceived;
            bool updateValue = Value != packet.Status;
            SetValueReceived();
            if (firstUpdate || updateValue || m_inAlarm != packet.StatusInAlarm)
            {
                Value = packet.Status;
                if (m_inAlarm != packet.StatusInAlarm)
                {
                    m_inAlarm = packet.StatusInAlarm;
                    MyUnit.AlarmList.HandleStatusAlarm(ChannelNumber, LabelOn, m_inAlarm);
                }

                OnNewStatus(new NewStatusEventArgs(CurrentLabel, Value, updateValue, firstUpdate, AlarmState));
            }
        }

        #endregion

        #endregion

        #region Input Channel

        /// <summary>
        /// Clears the received flag, so the next packet is treated as a first update.
        /// </summary>
        public void InitializeValue()
        {
            Value = false;
            ValueReceived = false;
        }

        #endregion

        #region XML Support

        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("StatusChannel");
            XmlProcessor.AddAttribute(xml, "ChannelNumber", ChannelNumber.ToString());
            XmlProcessor.AddSetting(xml, "LabelOn", LabelOn);
            XmlProcessor.AddSetting(xml, "LabelOff", LabelOff);
            XmlProcessor.AddSetting(xml, "ColorOn", ColorOn);
            XmlProcessor.AddSetting(xml, "ColorOff", ColorOff);
            xml.WriteEndElement();
        }

        /// <summary>
        /// Label defaults here are empty rather than the numbered labels the constructor sets; the
        /// color defaults match the constructor's. ChannelNumber is not read here.
        /// </summary>
        public void Load(IXPathNavigable xml)
        {
            LabelOn = XmlProcessor.ReadValue(xml, "LabelOn", "");
            LabelOff = XmlProcessor.ReadValue(xml, "LabelOff", "");
            ColorOn = XmlProcessor.ReadValue(xml, "ColorOn", Color.Red);
            ColorOff = XmlProcessor.ReadValue(xml, "ColorOff", Color.Lime);
        }
        #endregion

        #region Clone

        /// <summary>
        /// The clone gets the same unit and number, but its value, alarm flag and count start
        /// fresh, because CopyTo copies only labels and colors.
        /// </summary>
        public object Clone()
        {
            var theClone = new Arc16StatusChannel(MyUnit, ChannelNumber);
            CopyTo(theClone);
            return theClone;
        }

        public void CopyTo(Arc16StatusChannel target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            target.LabelOff = LabelOff;
            target.LabelOn = LabelOn;
            target.ColorOff = ColorOff;
            target.ColorOn = ColorOn;
        }
        #endregion
    }
}
