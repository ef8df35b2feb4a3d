using System;
using System.Xml;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Represents a channel capable of sending a command via SNMP.
    /// </summary>
    public class SnmpCommandChannel : CommandChannelBase<SnmpUnit>, IOid, ISupportsSave
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpCommandChannel"/> class.
        /// </summary>
        /// <param name="myUnit">The unit this channel belongs to.</param>
        public SnmpCommandChannel(SnmpUnit myUnit)
            : base(myUnit)
        {
            // Defaults to one minute. The rate is saved in minutes, so fractions of a minute
            // survive as decimals.
            PollingRate = TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// Gets a value indicating whether the object is visible.
        /// </summary>
        public override bool Visible
        {
            get
            {
                // Obsolete channels are hidden here and give an empty string from ToString.
                if (Obsolete)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets or sets the Oid in string format
        /// </summary>
        public string Oid { get; set; }

        /// <summary>
        /// Gets or sets the name of the Oid.
        /// </summary>
        public string OidName { get; set; }

        /// <summary>
        /// Gets or sets the polling rate for this channel.
        /// </summary>
        public TimeSpan PollingRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this channel is fake or real but unused.
        /// </summary>
        public bool Obsolete { get; set; }

        /// <summary>
        /// Sets the actual value of this channel.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="Online">if set to <c>true</c> polling is online.</param>
        public void SetValue(object data, bool Online)
        {
        }

        /// <summary>
        /// Lowers the channel.
        /// </summary>
        public override void Lower()
        {
        }

        /// <summary>
        /// Raises the channel.
        /// </summary>
        public override void Raise()
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (Obsolete)
                return String.Empty;
            else
                return base.ToString();
        }

        /// <summary>
        /// Copies the parameters of this <see cref="SnmpCommandChannel"/> to the target object.
        /// </summary>
        /// <param name="target">The target object.</param>
        public void CopyTo(object target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            // Only an SnmpCommandChannel or a subclass is accepted; other types throw
            // ArgumentException. ChannelNumber is not copied, so the target keeps its own number.
            SnmpCommandChannel mTarget = target as SnmpCommandChannel;

            if (mTarget != null)
            {
                mTarget.LowerLabel = LowerLabel;
                mTarget.Mode = Mode;
                mTarget.Obsolete = Obsolete;
                mTarget.Oid = Oid;
                mTarget.OidName = OidName;
                mTarget.PollingRate = PollingRate;
                mTarget.RaiseLabel = RaiseLabel;
            }
            else
            {
                throw new ArgumentException("Incorrect type.", "target");
            }
        }

        /// <summary>
        /// Saves the configuration of this object as an XML object.
        /// </summary>
        /// <param name="xml">The <see cref="XmlWriter"/> to write to.</param>
        /// <remarks>This method is used to persist application settings.</remarks>
        public void Save(XmlWriter xml)
        {
            try
            {
                xml.WriteStartElement("CommandChannel");

                // The channel number is written as an attribute, and everything else as child
                // settings.
                XmlProcessor.AddAttribute(xml, "ChannelNumber", ChannelNumber.ToString());

                XmlProcessor.AddSetting(xml, "RaiseLabel", RaiseLabel);
                XmlProcessor.AddSetting(xml, "LowerLabel", LowerLabel);
                XmlProcessor.AddSetting(xml, "OID", Oid);
                XmlProcessor.AddSetting(xml, "OIDName", OidName);
                // Written as total minutes, so 90 seconds is saved as 1.5. The loader must read
                // the value back as minutes.
                XmlProcessor.AddSetting(xml, "PollingRate", PollingRate.TotalMinutes);
                XmlProcessor.AddSetting(xml, "Obsolete", Obsolete);

                xml.WriteEndElement();
            }
            catch (SaveXmlException)
            {
                // An existing SaveXmlException is rethrown unchanged so it is not wrapped twice.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped, so callers only need to catch SaveXmlException.
                throw new SaveXmlException(ex);
            }
        }
    }
}
