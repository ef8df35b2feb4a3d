using System;
using System.Xml;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Represents an SNMP meter channel.
    /// </summary>
    public class SnmpMeterChannel : MeterChannel<SnmpUnit>, IOid, ISupportsSave
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpMeterChannel"/> class.
        /// </summary>
        /// <param name="myUnit">The unit this channel belongs to.</param>
        public SnmpMeterChannel(SnmpUnit myUnit)
            : base(myUnit)
        {
            // A multiplier of 1 leaves the raw value unchanged until it is configured.
            Multiplier = 1;
            PollingRate = TimeSpan.FromMinutes(1);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the object is visible.
        /// </summary>
        public override bool Visible
        {
            get
            {
                if (Obsolete)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ValreVex.RemoteControls.ObjectModel.ChannelBase"/> is online.
        /// </summary>
        /// <value><c>true</c> if online; otherwise, <c>false</c>.</value>
        public override bool Online
        {
            // Stores its own flag, which SetValue sets from the poll result.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        public float Multiplier
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to convert OID value to Opaque Float.
        /// </summary>
        public bool OpaqueFloat
        {
            get;
            set;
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

        #endregion

        #region Methods

        /// <summary>
        /// Sets the actual value.  This is called from the network manager.
        /// </summary>
        /// <param name="data">The data; a float is the channel's own value, already read and scaled.</param>
        /// <param name="Online">if set to <c>true</c> polling is online.</param>
        public void SetValue(object data, bool Online)
        {
            float returnValue;
            try
            {

                if (data is float)
                {
                    returnValue = (float)data;
                }
                else if (OpaqueFloat)
                {
                    // The raw 32-bit integer, signed or unsigned, is reinterpreted as float bits; for
                    // example, 1065353216 (0x3F800000) becomes 1.0 and -1082130432 (0xBF800000) -1.0.
                    returnValue = BitConverter.ToSingle(BitConverter.GetBytes(unchecked((int)Convert.ToInt64(data))), 0);
                }
                else
                {
                    try
                    {
                        // Null data converts to 0. A non-numeric string also gives 0, and the
                        // channel is still reported online with that value.
                        returnValue = Convert.ToSingle(data);
                    }
                    catch (FormatException)
                    {
                        returnValue = 0;
                    }
                }

                // Online and the received mark are set before Value, so the event below carries
                // the new online state.
                this.Online = Online;
                SetValueReceived();

                // The multiplier scales the raw value; for example, a raw 2500 with a multiplier
                // of 0.1 gives 250.
                Value = data is float ? returnValue : returnValue * Multiplier;
                OnNewValue(
                    new NewValueEventArgs(
                        0,
                        0,
                        Value,
                        HighCriticalStatus,
                        LowCriticalStatus,
                        HighWarningStatus,
                        LowWarningStatus,
                        AlarmState,
                        false,
                        this.Online));
            }
            catch (InvalidCastException)
            {
                // On an InvalidCastException, for example when the data is not convertible, Value
                // becomes 0. No event is raised, and Online and the received mark are left
                // unchanged.
                Value = 0;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (Obsolete)
                return String.Empty;
            else
                return base.ToString();
        }

        /// <summary>
        /// Copies the parameters of this <see cref="SnmpMeterChannel"/> to the target object.
        /// </summary>
        /// <param name="target">The target object.</param>
        public void CopyTo(object target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            SnmpMeterChannel mTarget = target as SnmpMeterChannel;

            if (mTarget != null)
            {
                // Only configuration is copied. The current value, online state and ChannelNumber
                // stay with the target.
                mTarget.ColorHigh1 = ColorHigh1;
                mTarget.ColorHigh2 = ColorHigh2;
                mTarget.ColorLow1 = ColorLow1;
                mTarget.ColorLow2 = ColorLow2;
                mTarget.ColorNormal = ColorNormal;
                mTarget.DecimalPlaces = DecimalPlaces;
                mTarget.Label = Label;
                mTarget.MaximumValue = MaximumValue;
                mTarget.MinimumValue = MinimumValue;
                mTarget.Obsolete = Obsolete;
                mTarget.Oid = Oid;
                mTarget.OidName = OidName;
                mTarget.PollingRate = PollingRate;
                mTarget.Units = Units;
                mTarget.Value1L = Value1L;
                mTarget.Value1U = Value1U;
                mTarget.Value2L = Value2L;
                mTarget.Value2U = Value2U;
                mTarget.Multiplier = Multiplier;
                mTarget.OpaqueFloat = OpaqueFloat;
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
                xml.WriteStartElement("MeterChannel");

                // The channel number is written as an attribute, and the rest as child settings.
                XmlProcessor.AddAttribute(xml, "ChannelNumber", ChannelNumber.ToString());

                XmlProcessor.AddSetting(xml, "Label", Label);
                XmlProcessor.AddSetting(xml, "Value2L", Value2L);
                XmlProcessor.AddSetting(xml, "Value1L", Value1L);
                XmlProcessor.AddSetting(xml, "Value1U", Value1U);
                XmlProcessor.AddSetting(xml, "Value2U", Value2U);
                // Colours are saved as ARGB integers and must be rebuilt from ARGB when read.
                XmlProcessor.AddSetting(xml, "ColorLow2", ColorLow2.ToArgb());
                XmlProcessor.AddSetting(xml, "ColorLow1", ColorLow1.ToArgb());
                XmlProcessor.AddSetting(xml, "ColorNormal", ColorNormal.ToArgb());
                XmlProcessor.AddSetting(xml, "ColorHigh1", ColorHigh1.ToArgb());
                XmlProcessor.AddSetting(xml, "ColorHigh2", ColorHigh2.ToArgb());
                XmlProcessor.AddSetting(xml, "OID", Oid);
                XmlProcessor.AddSetting(xml, "OIDName", OidName);
                // Saved in total minutes, so 30 seconds is written as 0.5.
                XmlProcessor.AddSetting(xml, "PollingRate", PollingRate.TotalMinutes);
                XmlProcessor.AddSetting(xml, "Units", Units);
                XmlProcessor.AddSetting(xml, "DecimalPlaces", DecimalPlaces);
                XmlProcessor.AddSetting(xml, "Obsolete", Obsolete);
                XmlProcessor.AddSetting(xml, "MinimumValue", MinimumValue);
                XmlProcessor.AddSetting(xml, "MaximumValue", MaximumValue);
                XmlProcessor.AddSetting(xml, "Multiplier", Multiplier);
                XmlProcessor.AddSetting(xml, "OpaqueFloat", OpaqueFloat);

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
        #endregion
    }
}
