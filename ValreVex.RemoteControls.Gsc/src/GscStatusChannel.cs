/*
 * Presents one status input of a GSC unit as a two-state channel. Labels, colours and alarm
 * severities are read and written straight through to the unit's Status and DISPDEF set files at
 * this channel's index, with the A entry serving the low state and the B entry the high state.
 * SetValue records readings from the unit and raises a new-status event only when the value, the
 * mute flag or the first-reading state changes what a listener would see.
 */
using System;
using System.Drawing;
using System.Linq;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    public class GscStatusChannel : StatusChannel<GscUnit>, ISupportsBasicMuting
    {
        public override bool Visible
        {
            get
            {
                // Visibility depends only on ToString returning a non-empty string.
                return !String.IsNullOrEmpty(this.ToString());
            }
        }

        public GscUnit MyGscUnit { get; protected set; }

        public bool IsMuted { get; set; }

        /// <summary>
        /// Check this before using the Status-based properties below: they need the Status set file
        /// to be loaded and to hold an entry at ChannelNumber.
        /// </summary>
        internal bool ConfigurationAvailable
        {
            get
            {
                return MyGscUnit.SetFiles.Contains(SetFileName.Status)
                    && StatusConfiguration.Channels.Length > ChannelNumber;
            }
        }

        /// <summary>
        /// Each access looks the set file up again, so edits made through these properties change
        /// the shared set-file object rather than a copy held here.
        /// </summary>
        private Status StatusConfiguration
        {
            get
            {
                return (Status)MyGscUnit.SetFiles[SetFileName.Status];
            }
        }

        private StatusChannelSettings MyStatusConfiguration
        {
            get
            {
                return StatusConfiguration.Channels[this.ChannelNumber];
            }
        }

        private DisplaySettings DisplayConfiguration
        {
            get
            {
                return (DisplaySettings)MyGscUnit.SetFiles[SetFileName.DISPDEF];
            }
        }

        private DisplaySettingsChannel MyDisplayConfiguration
        {
            get
            {
                return DisplayConfiguration.DisplayChannels[this.ChannelNumber];
            }
        }

        public Configuration.AlarmSeverity AlarmSeverityLow
        {
            get
            {
                return StatusConfiguration.Channels[this.ChannelNumber].A.AlarmConfiguration.Severity;
            }
        }

        public Configuration.AlarmSeverity AlarmSeverityHigh
        {
            get
            {
                return StatusConfiguration.Channels[this.ChannelNumber].B.AlarmConfiguration.Severity;
            }
        }

        /// <summary>
        /// The off (low) colour is stored as the DISPDEF channel's StatusLow, and the on colour
        /// below as StatusHigh.
        /// </summary>
        public override Color ColorOff
        {
            get
            {
                return this.MyDisplayConfiguration.StatusLow;
            }
            set
            {
                this.MyDisplayConfiguration.StatusLow = value;
            }
        }

        public override Color ColorOn
        {
            get
            {
                return this.MyDisplayConfiguration.StatusHigh;
            }
            set
            {
                this.MyDisplayConfiguration.StatusHigh = value;
            }
        }

        public override string LabelOff
        {
            get
            {
                return this.LowLabel;
            }
            set
            {
                this.LowLabel = value;
            }
        }

        public override string LabelOn
        {
            get
            {
                return this.HighLabel;
            }
            set
            {
                this.HighLabel = value;
            }
        }

        /// <summary>
        /// Low and high labels map to the A and B entries of this channel's Status settings,
        /// matching LabelOff and LabelOn.
        /// </summary>
        public string LowLabel
        {
            get
            {
                return this.MyStatusConfiguration.A.Label;
            }
            set
            {
                this.MyStatusConfiguration.A.Label = value;
            }
        }

        public string HighLabel
        {
            get
            {
                return this.MyStatusConfiguration.B.Label;
            }
            set
            {
                this.MyStatusConfiguration.B.Label = value;
            }
        }

        public StatusChannelValue StatusValue { get; set; }

        /// <summary>
        /// True only when StatusValue is High; setting false stores Low.
        /// </summary>
        public override bool Value
        {
            get
            {
                return this.StatusValue == StatusChannelValue.High;
            }
            set
            {
                this.StatusValue = value ? StatusChannelValue.High : StatusChannelValue.Low;
            }
        }

        public override bool CriticalAlarmStatus
        {
            get
            {
                // && binds tighter than ||, so this is true when the channel is Low and A is
                // Critical, or High and B is Critical. For example, High with A Critical and B
                // Warning gives false here and true in WarningAlarmStatus.
                return StatusValue == StatusChannelValue.Low 
                    && (int)this.MyStatusConfiguration.A.AlarmConfiguration.Severity == (int)Configuration.AlarmSeverity.Critical
                    || StatusValue == StatusChannelValue.High && (int)this.MyStatusConfiguration.B.AlarmConfiguration.Severity == (int)Configuration.AlarmSeverity.Critical;
            }
        }

        public override bool WarningAlarmStatus
        {
            get
            {
                // The same rule as CriticalAlarmStatus with Warning severity: the A severity
                // applies while Low and the B severity while High.
                return this.StatusValue == StatusChannelValue.Low && this.MyStatusConfiguration.A.AlarmConfiguration.Severity == Configuration.AlarmSeverity.Warning
                    || StatusValue == StatusChannelValue.High && this.MyStatusConfiguration.B.AlarmConfiguration.Severity == Configuration.AlarmSeverity.Warning;
            }
        }

        public GscStatusChannel(GscUnit myUnit, int channelNumber)
            : base(myUnit)
        {
            this.MyGscUnit = myUnit;
            this.ChannelNumber = channelNumber;
        }

        /// <summary>
        /// initial and valueChanged are computed before SetValueReceived and the assignment, so
        /// they compare against the previous reading. Example: a Low reading after an earlier
        /// unmuted Low, still unmuted, raises no event; Low to High raises one with valueChanged
        /// true, and a mute-only change raises one with valueChanged false.
        /// </summary>
        public void SetValue(StatusChannelValue value, bool isMuted)
        {
            bool initial = !this.ValueReceived;
            bool valueChanged = StatusValue != value;
            this.SetValueReceived();
            if (initial || valueChanged || isMuted != IsMuted)
            {
                this.StatusValue = value;
                this.IsMuted = isMuted;
                this.OnNewStatus(new NewStatusEventArgs(this.CurrentLabel, this.Value, valueChanged, initial, this.AlarmState, this.IsMuted));
            }
        }

        public void SetValue(StatusChannelValue value)
        {
            // Keeps the current mute state, so a mute change never raises the event here.
            this.SetValue(value, this.IsMuted);
        }
    }
}
