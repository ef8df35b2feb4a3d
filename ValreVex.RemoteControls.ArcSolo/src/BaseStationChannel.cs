/*
 * Gives a base-station view over a unit's channels. It reports push-to-talk state and forward and
 * reflected power from the channel numbers in its BaseStationCfg, where 255 marks a channel as not
 * set.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcSolo.IO;

namespace ValreVex.RemoteControls.ArcSolo
{
    /// <summary>
    /// Carries one set of push-to-talk readings: time, forward power, reflected power and the PTT
    /// flag.
    /// </summary>
    public class NewPttValuesEventArgs : EventArgs
    {
        public DateTime Time { get; set; }
        public float FwdPower { get; set; }
        public float RefPower { get; set; }
        public bool PttSignal { get; set; }

        public NewPttValuesEventArgs(DateTime d, float f, float r, bool p) {
            Time = d;
            FwdPower = f;
            RefPower = r;
            PttSignal = p;
        }
    }

    public class BaseStationChannel : IChannel, IUnitValueProvider
    {
        public long LastPttEvent { get; set; }
        public DateTime LastPttDateTime { get; set; }
        public int ChannelNumber { get; set; }
        public bool Visible { get; set; }
        public bool Online { get; set; }
        public IUnit MyUnit { get; set; }
        public BaseStationCfg Config = new BaseStationCfg();

        public BaseStationChannel(ArcherUnit unit) {
            this.MyUnit = unit;
        }

        private bool synthPttValue = false;

        public event EventHandler<NewPttValuesEventArgs> NewPttValues;

        public event EventHandler<NewValueEventArgs> GetConfiguration;

        #region IUnitValueProvider
        public bool ValueReceived { get; set; }
        public DateTime LastUpdate { get; set; }

        public void ResetValueReceived(bool treatAsFirstUpdate) {
        }

        public void SetValueReceived() {
        }
        #endregion
        /// <summary>
        /// A configured PTT status channel is used directly. Otherwise PTT is derived from forward
        /// power with hysteresis: with on 10 and off 5, a reading of 12 gives true, 7 keeps true,
        /// and 4 gives false.
        /// </summary>
        public bool GetPttSignal() {

            // Option #1: return itself - set if there is a ptt status channel 
            if (Config.PttStatusChannel != 255) {
                return (MyUnit.StatusChannels[Config.PttStatusChannel]).Value;
            }
            
            // Option #2: calculated - set fwd power channel and threshold
            if (Config.PttFwdPowerChannel == 255) {
                // not set 
                synthPttValue = false;
            }
            else if (MyUnit.MeterChannels[Config.PttFwdPowerChannel].Value >= Config.PttOnLevel) {
                synthPttValue = true;
            }
            else if (MyUnit.MeterChannels[Config.PttFwdPowerChannel].Value <=  Config.PttOffLevel) {
                synthPttValue = false;
            }
            // Between the two levels the previous result in synthPttValue is kept, which stops the
            // signal flickering near a single threshold.
            return synthPttValue;
        }

        public float GetRefPower() {
            if (Config.PttRefPowerChannel != 255) {
                return MyUnit.MeterChannels[Config.PttRefPowerChannel].Value;
            }
            // -1 signals that no reflected-power channel is configured.
            return -1.0f;
        }

        public float GetFwdPower() {
            if (Config.PttFwdPowerChannel != 255) {
                return MyUnit.MeterChannels[Config.PttFwdPowerChannel].Value;
            }
            return -1.0f;
        }
        /// <summary>
        /// Falls back to a one-based label, so channel 0 shows as "Base Station 1".
        /// </summary>
        public override string ToString() {
            if (!String.IsNullOrEmpty(Config.PttBaseStationName)) {
                return Config.PttBaseStationName;
            }
            return "Base Station " + (ChannelNumber + 1);
        }
    }
}
