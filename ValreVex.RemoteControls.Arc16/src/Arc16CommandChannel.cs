/*
 * One raise/lower output channel of an ARC-16 unit. Each command sends a CommandPacket over the
 * site's connection, addressed from the local site letter to the unit's letter, and then logs an
 * event in the unit's event list. The parameterless Raise and Lower use the stored per-channel
 * durations. Labels and durations round-trip through Save and Load as XML settings, and Clone
 * builds a channel for the same unit and number, then copies those four values with CopyTo.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    public class Arc16CommandChannel : CommandChannelBase<Arc16Unit>, ISupportsSave, ICloneable, ISupportsLoad
    {
        // Public constructor

        public Arc16CommandChannel(Arc16Unit myUnit, int channelNumber) : base(myUnit)
        {
            if (channelNumber >= Arc16Unit.Arc16ChannelCount) throw new ArgumentOutOfRangeException("channelNumber", channelNumber,
                "Value must be less than " + Arc16Unit.Arc16ChannelCount);
            ChannelNumber = channelNumber;
            // Default labels are one-based, so channel 0 becomes "1 Raise" and "1 Lower".
            RaiseLabel = (channelNumber + 1) + " Raise";
            LowerLabel = (channelNumber + 1) + " Lower";
            RaiseDuration = 1.0f;
            LowerDuration = 1.0f;
        }

        // *****Public properties*****

        public override bool Visible
        {
            get { return true; }
        }

        public float RaiseDuration { get; set; }

        public float LowerDuration { get; set; }

        /// <summary>
        /// Always reports true; assigned values are discarded.
        /// </summary>
        public override bool ValueReceived
        {
            get { return true; }
            set { }
        }

        public override DateTime LastUpdate
        {
            // Returns the current time on every read rather than a stored timestamp.
            get { return DateTime.Now; }
            protected set { }
        }

        // *****Public methods*****

        public override void Raise()
        {
            Raise(RaiseDuration);
        }

        public override void Lower()
        {
            Lower(LowerDuration);
        }

        public void Raise(float duration)
        {
            // The packet goes out before the event is logged, so if sending throws, no event is
            // recorded.
            SendCommand(CommandType.Raise, duration);
            MyUnit.EventList.AddNewEvent(RaiseLabel + " command issued.", EventSeverity.Normal, EventCategory.General);
        }

        public void Lower(float duration)
        {
            SendCommand(CommandType.Lower, duration);
            MyUnit.EventList.AddNewEvent(LowerLabel + " command issued.", EventSeverity.Normal, EventCategory.General);
        }

        // *****Protected methods*****

        protected void SendCommand(CommandType command, float duration)
        {
            MyUnit.MySite.Connection.SendPacket(new CommandPacket(MyUnit.MySite.LocalSiteLetter, MyUnit.SiteLetter, command,
                ChannelNumber, duration));
        }

        #region ISupportsSave Members

        public void Save(XmlWriter xml)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            xml.WriteStartElement("CommandChannel");
            // The channel number is written as an attribute, while labels and durations are child
            // settings.
            XmlProcessor.AddAttribute(xml, "ChannelNumber", ChannelNumber.ToString());
            XmlProcessor.AddSetting(xml, "RaiseLabel", RaiseLabel);
            XmlProcessor.AddSetting(xml, "LowerLabel", LowerLabel);
            XmlProcessor.AddSetting(xml, "RaiseDuration", RaiseDuration);
            XmlProcessor.AddSetting(xml, "LowerDuration", LowerDuration);
            xml.WriteEndElement();
        }

        #endregion

        #region ISupportsLoad Members

#pragma warning disable 108
        /// <summary>
        /// Warning 108 is suppressed because this Load hides an inherited member of the same name.
        /// </summary>
        public void Load(IXPathNavigable xml)
#pragma warning restore 108
        {
            // The channel number is not read back; it comes from the constructor. Missing settings
            // fall back to empty labels and zero durations, not the constructor's 1.0 defaults.
            RaiseLabel = XmlProcessor.ReadValue(xml, "RaiseLabel", "");
            LowerLabel = XmlProcessor.ReadValue(xml, "LowerLabel", "");
            RaiseDuration = XmlProcessor.ReadValue(xml, "RaiseDuration", 0.0f);
            LowerDuration = XmlProcessor.ReadValue(xml, "LowerDuration", 0.0f);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The constructor's default labels and durations are overwritten by CopyTo straight
            // after.
            Arc16CommandChannel clone = new Arc16CommandChannel(MyUnit, ChannelNumber);
            CopyTo(clone);
            return clone;
        }

        #endregion

        public void CopyTo(Arc16CommandChannel target)
        {
            // Only labels and durations are copied; the target keeps its own unit and channel
            // number.
            if (target == null) throw new ArgumentNullException("target");
            target.RaiseLabel = RaiseLabel;
            target.LowerLabel = LowerLabel;
            target.RaiseDuration = RaiseDuration;
            target.LowerDuration = LowerDuration;
        }
    }
}
