/*
 * Binary SNMP channel bound to an OID. SetValue turns each polled value into on or off, stores it
 * and raises a new-status event. Save writes its configuration in the element layout that
 * SnmpNetwork.LoadStatusChannel reads back, and CopyTo copies that configuration to another
 * channel. Its alarm flags are fixed at false, and an obsolete channel is hidden and renders as an
 * empty string.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using System.Xml;

namespace ValreVex.RemoteControls.Snmp
{
    public class SnmpStatusChannel : StatusChannel<SnmpUnit>, IOid, ISupportsSave
    {
        /// <summary>
        /// Defaults to a one-minute polling rate, with "True" as the text that counts as on.
        /// </summary>
        public SnmpStatusChannel(SnmpUnit myUnit)
            : base(myUnit)
        {
            PollingRate = TimeSpan.FromMinutes(1);
            OnString = "True";
        }

        public string OnString { get; set; }

        /// <summary>
        /// Both alarm flags are constant false, whatever the value.
        /// </summary>
        public override bool CriticalAlarmStatus
        {
            get
            {
                return false;
            }
        }

        public override bool WarningAlarmStatus
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Obsolete channels are hidden, and ToString returns an empty string for them as well.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return !Obsolete;
            }
        }

        public string Oid { get; set; }

        public string OidName { get; set; }

        public TimeSpan PollingRate { get; set; }

        public bool Obsolete { get; set; }

        public override bool Online { get; set; }

        /// <summary>
        /// Sets the value of the channel.
        /// </summary>
        /// <param name="data">A bool is taken as the state; any other 'object' passed here will be converted with ToString and compared with OnString.</param>
        public void SetValue(object data, bool Online)
        {
            if (data != null)
            {
                // Read before SetValueReceived so the event can report whether this is the first
                // value received.
                bool firstCommunication = !ValueReceived;

                this.Online = Online;

                SetValueReceived();

                // A bool is used as is. Anything else is compared as text with OnString, ignoring
                // case under the current culture. With OnString "True", "TRUE" gives on and "1"
                // gives off.
                bool networkValue = data is bool ? (bool)data : (data.ToString().Equals(OnString, StringComparison.CurrentCultureIgnoreCase));
                // The change is measured against the previous Value before it is overwritten. The
                // event fires on every non-null call, whether or not the value changed.
                bool valueChanged = networkValue != Value;
                Value = networkValue;

                OnNewStatus(new NewStatusEventArgs(CurrentLabel, Value, valueChanged, firstCommunication, AlarmState, false, Online));
            }
        }

        public override string ToString()
        {
            if (Obsolete)
            {
                return String.Empty;
            }
            else
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// Copies configuration only, not ChannelNumber, Value or Online. A target of any other
        /// type throws ArgumentException.
        /// </summary>
        public void CopyTo(object target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            SnmpStatusChannel t = target as SnmpStatusChannel;
            if (t != null)
            {
                t.ColorOff = ColorOff;
                t.ColorOn = ColorOn;
                t.LabelOff = LabelOff;
                t.LabelOn = LabelOn;
                t.Obsolete = Obsolete;
                t.Oid = Oid;
                t.OidName = OidName;
                t.PollingRate = PollingRate;
                t.OnString = OnString;
            }
            else
            {
                throw new ArgumentException("Incorrect type.", "target");
            }
        }

        public void Save(XmlWriter xml)
        {
            try
            {
                // Element names and value forms must match LoadStatusChannel. PollingRate is
                // written as total minutes and colors as ARGB integers.
                xml.WriteStartElement("StatusChannel");
                xml.AddAttribute("ChannelNumber", ChannelNumber.ToString());
                xml.AddSetting("LabelOn", LabelOn);
                xml.AddSetting("LabelOff", LabelOff);
                xml.AddSetting("ColorOn", ColorOn.ToArgb());
                xml.AddSetting("ColorOff", ColorOff.ToArgb());
                xml.AddSetting("OID", Oid);
                xml.AddSetting("OIDName", OidName);
                xml.AddSetting("PollingRate", PollingRate.TotalMinutes);
                xml.AddSetting("Obsolete", Obsolete);
                xml.AddSetting("OnString", OnString);
                xml.WriteEndElement();
            }
            catch (SaveXmlException)
            {
                // A SaveXmlException passes through unchanged, and any other exception is wrapped
                // in one.
                throw;
            }
            catch (Exception e)
            {
                throw new SaveXmlException(e);
            }
        }

    }
}
