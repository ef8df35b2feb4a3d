/*
 * Text SNMP channel bound to an OID. SetValue stores each polled value as a string, and when
 * IsUptime is set the Value setter rewrites a count in hundredths of a second as a TimeSpan
 * string. Save writes the configuration that SnmpNetwork.LoadStringChannel reads back, and CopyTo
 * copies it to another channel.
 */
using System;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using System.Xml;

namespace ValreVex.RemoteControls.Snmp
{
    public class SnmpStringChannel : StringChannel<SnmpUnit>, IOid, ISupportsSave
    {
        public SnmpStringChannel(SnmpUnit myUnit)
            : base(myUnit)
        {
            PollingRate = TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// An obsolete channel renders as an empty string and, through Visible, is hidden.
        /// </summary>
        public override string ToString()
        {
            if (Obsolete)
            {
                return String.Empty;
            }

            return base.ToString();
        }

        // SNMP "Uptime" Oids are in hundredths of a second and need special formatting to be displayable
        public bool IsUptime { get; set; }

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

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The conversion happens at assignment time. Values stored while IsUptime is false
                // stay raw even if the flag is set later.
                base.Value = IsUptime ? GetUpTime(value) : value;
            }
        }

        /// <summary>
        /// Null data is ignored and Online is left unchanged. Other data is converted with ToString
        /// before the Value setter applies any uptime formatting.
        /// </summary>
        public void SetValue(object data, bool Online)
        {
            if (data != null)
            {
                this.Online = Online;
                SetValueReceived();
                Value = data.ToString();
            }
        }

        /// <summary>
        /// Copies configuration only, not ChannelNumber or Value. A target of any other type throws
        /// ArgumentException.
        /// </summary>
        public void CopyTo(object target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            SnmpStringChannel t = target as SnmpStringChannel;
            if (t != null)
            {
                t.Label = Label;
                t.Obsolete = Obsolete;
                t.Oid = Oid;
                t.OidName = OidName;
                t.PollingRate = PollingRate;
                t.IsUptime = IsUptime;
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
                xml.WriteStartElement("StringChannel");
                xml.AddAttribute("ChannelNumber", ChannelNumber.ToString());
                xml.AddSetting("Label", Label);
                xml.AddSetting("OID", Oid);
                xml.AddSetting("OIDName", OidName);
                xml.AddSetting("PollingRate", PollingRate.TotalMinutes);
                xml.AddSetting("Obsolete", Obsolete);
                // Always written, although the loader also accepts channels without it.
                xml.AddSetting("IsUptime", IsUptime);
                xml.WriteEndElement();
            }
            catch (SaveXmlException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new SaveXmlException(e);
            }
        }

        /// <summary>
        /// Integer division drops the hundredths. For example "123456" gives 1234 seconds, which is
        /// "00:20:34", and counts of a day or more show as "d.hh:mm:ss". Text that is not an int is
        /// returned unchanged.
        /// </summary>
        private static string GetUpTime(string value)
        {
            int i;
            if (int.TryParse(value, out i))
            {
                var d = new TimeSpan(0, 0, i / 100);
                return d.ToString();
            }

            return value;
        }

    }
}
