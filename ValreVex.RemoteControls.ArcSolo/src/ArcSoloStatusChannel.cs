/*
 * Models one status input on an ArcSolo unit: its on/off labels, colours, visibility and last
 * reported value. Online follows the site's connection state through an event hooked at
 * construction. UpdatesEnabled counts listeners so that Subscribe and Unsubscribe run only at the
 * first and last listener. UpdateStatus records a new value and raises NewStatus with change and
 * first-data flags. Save and Load write and read the channel's settings as XML.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcSoloStatusChannel : StatusChannel<ArcSoloBaseUnit>, ISupportsBasicMuting
    {
        public enum StatusAlarmRegion
        {
            Unknown,
            Normal,
            Alarm
        }
        public const int LabelLength = 20;

        private int m_updateListeners;
        private bool m_lastValue;
        private bool m_Visible;

        public ArcSoloStatusChannel(ArcSoloBaseUnit myUnit)
            : base(myUnit)
        {
            InitializeHandlers();
        }

        public void InitializeHandlers()
        {
            // The handler is attached only when the unit and its site already exist at
            // construction.
            if (MyUnit != null && MyUnit.MySite != null)
            {
                MyUnit.MySite.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(MySite_ConnectionStateChanged);
            }
        }

        private void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // Only NotConnected and the two connected states change Online. Other states, such as
            // Connecting, leave the last value in place.
            if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.NotConnected)
            {
                Online = false;
            }
            else if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected
                || MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
            {
                Online = true;
            }
        }

        /// <summary>
        /// Getter-only override, so SetVisible is the way to change the value, as Load does.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return m_Visible;
            }
        }

        public override bool Online
        {
            get;
            set;
        }

        public StatusAlarmRegion AlarmRegion { get; set; }

        public void SetVisible(bool b)
        {
            m_Visible = b;
        }

        public StatusAlarmBehavior AlarmBehavior
        {
            get
            {
                return StatusAlarmBehavior.AlarmWhenOff;
            }
            set
            {
            }
        }

        internal void LoadRedis()
        {
        }

        public bool UpdatesEnabled
        {
            get
            {
                return m_updateListeners > 0;
            }
            // Reference count: true, true, false leaves the count at 1 and still subscribed, and a
            // second false reaches 0 and calls Unsubscribe. An extra false at 0 gives -1, which
            // skips Unsubscribe and is clamped back to 0.
            set
            {
                if (value)
                {
                    if (++m_updateListeners == 1)
                    {
                        Subscribe();
                    }
                }
                else
                {
                    if (--m_updateListeners == 0)
                    {
                        Unsubscribe();
                    }
                }

                if (m_updateListeners < 0)
                {
                    m_updateListeners = 0;
                }
            }
        }

        public string CombinedLabel
        {
            get
            {
                bool b = !string.IsNullOrEmpty(LabelOff);
                bool d = !string.IsNullOrEmpty(LabelOn);
                string label = "";

                // With LabelOn "Open" and LabelOff "Closed" this gives "Open / Closed". With only
                // one set, that label is returned, and with neither, an empty string.
                if (b && d)
                {
                    label = string.Format("{0} / {1}", LabelOn, LabelOff);
                }
                else if (b)
                {
                    label = LabelOff;
                }
                else if (d)
                {
                    label = LabelOn;
                }

                return label;
            }
        }

        public override bool WarningAlarmStatus
        {
            get
            {
                return IsInAlarm;
            }
        }

        public override bool CriticalAlarmStatus
        {
            get
            {
                return IsInAlarm;
            }
        }

        protected bool IsInAlarm
        {
            get
            {
                return false;
            }
        }

        public void ResetToDefaultValues()
        {
            // ChannelNumber is shown plus one, so channel 0 gets "Status 1 On" and "Status 1 Off".
            LabelOn = string.Format("Status {0} On", ChannelNumber + 1);
            LabelOff = string.Format("Status {0} Off", ChannelNumber + 1);

            AlarmBehavior = StatusAlarmBehavior.Disabled;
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
            RefreshValue(true);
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

        public bool IsMuted { get; set; }

        public void UpdateStatus(bool b)
        {
            Value = b;

            // Both flags are taken before SetValueReceived and before m_lastValue is updated. On
            // the very first update, changed is measured against m_lastValue's initial false.
            bool firstData = !ValueReceived;
            bool changed = Value != m_lastValue;

            SetValueReceived();

            OnNewStatus(new NewStatusEventArgs(CurrentLabel, Value, changed, firstData, AlarmState, IsMuted));

            m_lastValue = Value;
        }

        internal void Save(XmlWriter xml)
        {
            xml.WriteStartElement("Status");
            XmlProcessor.AddSetting(xml, "Channel", this.ChannelNumber);
            XmlProcessor.AddSetting(xml, "ColorOn", ColorOn);
            XmlProcessor.AddSetting(xml, "ColorOff", ColorOff);
            XmlProcessor.AddSetting(xml, "LabelOn", this.LabelOn);
            XmlProcessor.AddSetting(xml, "LabelOff", this.LabelOff);
            XmlProcessor.AddSetting(xml, "Visible", this.Visible);
            xml.WriteEndElement();
        }

        internal void Load(XPathNavigator xml)
        {
            // Any missing setting falls back to a default: Lime and Red colours, "Status
            // On"/"Status Off" labels, and not visible.
            ColorOn = XmlProcessor.ReadValue(xml, "ColorOn", Color.Lime);
            ColorOff = XmlProcessor.ReadValue(xml, "ColorOff", Color.Red);
            LabelOn = XmlProcessor.ReadValue(xml, "LabelOn", "Status On");
            LabelOff = XmlProcessor.ReadValue(xml, "LabelOff", "Status Off");
            SetVisible(XmlProcessor.ReadValue(xml, "Visible", false));
        }
    }
}
