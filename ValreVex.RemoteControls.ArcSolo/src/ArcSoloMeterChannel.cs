/*
 * Models one meter channel of an Arc Solo unit. It tracks mute, visibility and online state,
 * passes new readings to listeners, and saves and restores its display settings as XML. The
 * constructor hooks the site's connection-state event, so Online follows the site connection once
 * the unit and site exist. UpdateValue stores a reading and then raises the base new-value event
 * with the current alarm statuses and mute flag. Save and Load write and read the same settings
 * under one Meter element, and Load supplies defaults for missing ones.
 */
namespace ValreVex.RemoteControls.ArcSolo
{
    using System;
    using System.Drawing;
    using ValreVex.Core;
    using ValreVex.RemoteControls.ObjectModel;
    using System.Xml.XPath;

    public class ArcSoloMeterChannel : MeterChannel<ArcSoloBaseUnit>, ISupportsBasicMuting
    {
        private const int NoData = 30583;
        public const int UnitsLabelLength = 4;
        public const int LabelLength = 8;

        /// <summary>
        /// Backing field for the read-only Visible override; it changes only through SetVisible,
        /// which Load also uses when it restores the saved flag.
        /// </summary>
        private bool m_Visible;

        /// <summary>
        /// Gets or sets whether or not the channel is muted
        /// </summary>
        public bool IsMuted
        {
            get;
            set;
        }

        public override bool Visible
        {
            get
            {
                return this.m_Visible;
            }
        }

        public override bool Online
        {
            get;
            set;
        }

        public ArcSoloMeterChannel.MeterAlarmRegion AlarmRegion { get; set; }

        public void SetVisible(bool b)
        {
            this.m_Visible = b;
        }

        /// <summary>
        /// The cast runs unchecked by default, so a ChannelNumber outside 0 to 65535 wraps rather
        /// than throws, for example 65536 becomes 0.
        /// </summary>
        public ushort PidChannelNumber
        {
            get
            {
                return (ushort)this.ChannelNumber;
            }
        }

        /// <summary>
        /// Handlers are attached during construction, so the unit and its site must already be set
        /// for Online to follow the connection.
        /// </summary>
        public ArcSoloMeterChannel(ArcSoloBaseUnit myUnit)
            : base(myUnit)
        {
            this.InitializeHandlers();
        }

        public void InitializeHandlers()
        {
            // If the unit or its site is null, no handler is attached and Online keeps its default
            // of false.
            if (this.MyUnit != null && this.MyUnit.MySite != null)
            {
                this.MyUnit.MySite.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(this.MySite_ConnectionStateChanged);
            }
        }

        private void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.NotConnected)
            {
                this.Online = false;
            }
            else
            {
                // Any state other than NotConnected, Connected or ConnectedBackup returns early
                // and leaves Online at its previous value.
                if (!(this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected || this.MyUnit.MySite.SiteConnectionState == SiteConnectionState.ConnectedBackup))
                {
                    return;
                }
                this.Online = true;
            }
        }

        public void ResetToDefaultValues()
        {
        }

        public static bool SupportsCalibration(MeterType meter)
        {
            return true;
        }

        public void CalibrateTo(float calibrationValue)
        {
        }

        public void PrepareData()
        {
        }

        public void RefreshData()
        {
        }

        public void CreateDefaultData()
        {
        }

        public void RefreshValue()
        {
            // The parameterless overload always polls.
            this.RefreshValue(true);
        }

        public void RefreshValue(bool poll)
        {
        }

        internal void Subscribe()
        {
        }

        internal void Unsubscribe()
        {
        }

        public void UpdateValue(float f)
        {
            // Value is assigned before the event is raised, so handlers that read Value see the
            // new reading; the event's first two arguments are always zero.
            this.Value = (float)f;
            base.OnNewValue(new NewValueEventArgs((short)0, (short)0, (float)f, this.HighCriticalStatus, this.LowCriticalStatus, this.HighWarningStatus, this.LowWarningStatus, base.AlarmState, this.IsMuted));
        }

        internal void Save(System.Xml.XmlWriter xml)
        {
            // Each channel writes only its own Meter element; the caller owns the enclosing
            // element, and the setting names must match those Load reads.
            xml.WriteStartElement("Meter");
            XmlProcessor.AddSetting(xml, "Channel", base.ChannelNumber);
            XmlProcessor.AddSetting(xml, "Label", this.Label);
            XmlProcessor.AddSetting(xml, "Units", this.Units);
            XmlProcessor.AddSetting(xml, "DecimalPlaces", this.DecimalPlaces);
            XmlProcessor.AddSetting(xml, "Value2L", this.Value2L);
            XmlProcessor.AddSetting(xml, "Value1L", this.Value1L);
            XmlProcessor.AddSetting(xml, "Value1U", this.Value1U);
            XmlProcessor.AddSetting(xml, "Value2U", this.Value2U);
            XmlProcessor.AddSetting(xml, "ColorLow2", this.ColorLow2);
            XmlProcessor.AddSetting(xml, "ColorLow1", this.ColorLow1);
            XmlProcessor.AddSetting(xml, "ColorHigh1", this.ColorHigh1);
            XmlProcessor.AddSetting(xml, "ColorHigh2", this.ColorHigh2);
            XmlProcessor.AddSetting(xml, "ColorNormal", this.ColorNormal);
            XmlProcessor.AddSetting(xml, "MinimumValue", this.MinimumValue);
            XmlProcessor.AddSetting(xml, "MaximumValue", this.MaximumValue);
            XmlProcessor.AddSetting(xml, "Visible", this.Visible);
            xml.WriteEndElement();
        }

        internal void Load(XPathNavigator xml)
        {
            // Load does not read the Channel setting that Save writes, so the channel number keeps
            // whatever value it already has.
            this.Label = XmlProcessor.ReadValue(xml, "Label", "");
            this.Units = XmlProcessor.ReadValue(xml, "Units", "");
            this.DecimalPlaces = XmlProcessor.ReadValue(xml, "DecimalPlaces", 0);
            // Missing thresholds default to -200, -100, 100 and 200 within a -200 to 200 range, so
            // a default meter has both warning and critical bands inside its scale.
            this.Value2L = XmlProcessor.ReadValue(xml, "Value2L", -200);
            this.Value1L = XmlProcessor.ReadValue(xml, "Value1L", -100);
            this.Value1U = XmlProcessor.ReadValue(xml, "Value1U", 100);
            this.Value2U = XmlProcessor.ReadValue(xml, "Value2U", 200);
            // Missing colours default to red for the outer bands, yellow for the inner bands and
            // lime for normal.
            this.ColorLow2 = XmlProcessor.ReadValue(xml, "ColorLow2", Color.Red);
            this.ColorLow1 = XmlProcessor.ReadValue(xml, "ColorLow1", Color.Yellow);
            this.ColorHigh1 = XmlProcessor.ReadValue(xml, "ColorHigh1", Color.Yellow);
            this.ColorHigh2 = XmlProcessor.ReadValue(xml, "ColorHigh2", Color.Red);
            this.ColorNormal = XmlProcessor.ReadValue(xml, "ColorNormal", Color.Lime);
            this.MinimumValue = XmlProcessor.ReadValue(xml, "MinimumValue", -200);
            this.MaximumValue = XmlProcessor.ReadValue(xml, "MaximumValue", 200);
            // A Meter node without a Visible setting loads as hidden.
            this.SetVisible(XmlProcessor.ReadValue(xml, "Visible", false));
        }

        /// <summary>
        /// Regions are ordered from lowest to highest band, with Unknown first.
        /// </summary>
        public enum MeterAlarmRegion
        {
            Unknown,
            LowCritical,
            LowWarning,
            Normal,
            HighWarning,
            HighCritical
        }
    }
}
