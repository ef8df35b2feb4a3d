using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Saved settings for a VSWR meter: the forward channel comes from the base data, the reflected
    /// channel and power units are held here.
    /// </summary>
    public class VswrMeterData : TextMeterData
    {
        #region Properties

        /// <summary>
        ///     Gets/sets the units of the power input channels.
        /// </summary>
        public PowerInputUnits PowerUnits
        {
            get;

            set;
        }

        /// <summary>
        ///     Gets/sets the reflected power MeterChannelAdaptor.
        /// </summary>
        public virtual MeterChannelAdaptor ReflectedPowerAdaptor
        {
            get;

            set;
        }

        #endregion
    }

    /// <summary>
    ///     Represents an analog or digital VSWR meter.
    /// </summary>
    [ToolboxBitmap(typeof(VswrMeter), "ToolboxIcons.VswrMeter.ico")]
    [ToolboxName("VSWR Meter")]
    [HideProperty("UnitsLabel")]
    public class VswrMeter : TextMeter
    {
        private MeterChannelAdaptor m_reflectedPowerAdaptor;

        private PowerInputUnits m_powerUnits;

        /// <summary>
        ///     Returns the default UnitsLabel.
        /// </summary>
        /// <returns>A string value.</returns>
        public override string GetDefaultUnitsLabel()
        {
            // Shown after the value, so 1.5 reads as "1.5 : 1".
            return ": 1";
        }

        /// <summary>
        ///     Returns the default DecimalPlaces.
        /// </summary>
        /// <returns>An int value.</returns>
        public override int GetDefaultDecimalPlaces()
        {
            return 2;
        }

        /// <summary>
        ///     Returns the default FirstLowerLimit.
        /// </summary>
        /// <returns>A float value.</returns>
        public override float GetDefaultFirstLowerLimit()
        {
            return 0;
        }

        /// <summary>
        ///     Returns the default SecondLowerLimit.
        /// </summary>
        /// <returns>A float value.</returns>
        public override float GetDefaultSecondLowerLimit()
        {
            return 0;
        }

        /// <summary>
        ///     Returns the default FirstLowerLimitColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public override Color GetDefaultFirstLowerLimitColor()
        {
            return Color.White;
        }

        /// <summary>
        ///     Returns the default SecondLowerLimitColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public override Color GetDefaultSecondLowerLimitColor()
        {
            return Color.White;
        }

        /// <summary>
        ///     Returns the default SecondLowerLimitForeColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public override Color GetDefaultSecondLowerLimitForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        ///     Returns the default FirstUpperLimit.
        /// </summary>
        /// <returns>A float value.</returns>
        public override float GetDefaultFirstUpperLimit()
        {
            return 2;
        }

        /// <summary>
        ///     Returns the default SecondUpperLimit.
        /// </summary>
        /// <returns>A float value.</returns>
        public override float GetDefaultSecondUpperLimit()
        {
            return 2.2f;
        }

        #region Overrides of CustomMeter

        /// <summary>
        ///     Gets/sets the corresponding ChannelAdaptor.
        /// </summary>
        [Description("Assigns the forward power channel to this control.")]
        [DisplayName("Forward Power")]
        public override MeterChannelAdaptor ChannelAdaptor
        {
            get
            {
                return base.ChannelAdaptor;
            }

            set
            {
                base.ChannelAdaptor = value;
            }
        }

        #endregion

        #region New Properties

        /// <summary>
        ///     Gets/sets the power units of the input channels.
        /// </summary>
        [Category("Meter")]
        [Description("Units used for forward and reflected power input channels")]
        [DisplayName("Power Units")]
        public PowerInputUnits PowerUnits
        {
            get
            {
                return m_powerUnits;
            }

            set
            {
                m_powerUnits = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns the default PowerUnits.
        /// </summary>
        /// <returns>An element in the PowerInputUnits enum.</returns>
        public virtual PowerInputUnits GetDefaultPowerUnits()
        {
            return PowerInputUnits.W;
        }

        /// <summary>
        ///     Resets the PowerUnits to its default value.
        /// </summary>
        public void ResetPowerUnits()
        {
            PowerUnits = GetDefaultPowerUnits();
        }

        /// <summary>
        ///     Returns a value indicating whether or not the PowerUnits property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public bool ShouldSerializePowerUnits()
        {
            return PowerUnits != GetDefaultPowerUnits();
        }

        /// <summary>
        ///     Gets/sets the corresponding MeterChannelAdaptor for this control.
        /// </summary>
        [Category("Meter")]
        [DefaultValue(null)]
        [Description("Assigns the reflected power channel to this control.")]
        [DisplayName("Reflected Power")]
        public virtual MeterChannelAdaptor ReflectedPowerAdaptor
        {
            get
            {
                return m_reflectedPowerAdaptor;
            }

            set
            {
                // Handlers come off the old reflected adaptor before it is replaced.
                if (m_reflectedPowerAdaptor != null)
                {
                    m_reflectedPowerAdaptor.BindingChanged -= m_reflectedPowerAdaptor_BindingChanged;
                    m_reflectedPowerAdaptor.DataChanged -= m_reflectedPowerAdaptor_DataChanged;
                    m_reflectedPowerAdaptor.ConnectionStateChanged -= m_reflectedPowerAdaptor_ConnectionStateChanged;
                }

                m_reflectedPowerAdaptor = value;

                if (m_reflectedPowerAdaptor != null)
                {
                    m_reflectedPowerAdaptor.BindingChanged += m_reflectedPowerAdaptor_BindingChanged;
                    m_reflectedPowerAdaptor.DataChanged += m_reflectedPowerAdaptor_DataChanged;
                    m_reflectedPowerAdaptor.ConnectionStateChanged += m_reflectedPowerAdaptor_ConnectionStateChanged;
                }

                ResolveAdaptor();
                InvalidateEx();
            }
        }

        #endregion

        /// <summary>
        ///     Creates a new VSWR meter.
        /// </summary>
        public VswrMeter()
        {
            ResetPowerUnits();
        }

        protected override void ResolveAdaptor()
        {
            base.ResolveAdaptor();

            if (m_reflectedPowerAdaptor != null && !IsInitializing)
            {
                // Both adaptors are resolved against this control; neither is resolved during
                // initialization.
                m_reflectedPowerAdaptor.Resolve(this);
            }
        }

        /// <summary>
        ///     Does nothing; automatic properties are not applied to this meter.
        /// </summary>
        /// <param name="b">Ignored.</param>
        protected override void SetAutomaticProperties(bool b)
        {
        }

        /// <summary>
        /// Recomputes the value from both channels. Both must be set and connected, otherwise the
        /// value is 0.
        /// </summary>
        protected void SetVswrValue()
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Adaptor events can arrive off the UI thread; the work is re-queued there.
                BeginInvoke(new MethodInvoker(SetVswrValue));
            }
            else if (IsHandleCreated && FindForm() != null && FindForm().IsHandleCreated)
            {
                if (ChannelAdaptor != null && ReflectedPowerAdaptor != null && ChannelAdaptor.IsConnected &&
                    ReflectedPowerAdaptor.IsConnected)
                {
                    // Both readings share PowerUnits and are converted to watts before the ratio
                    // is taken.
                    var Pi = PowerConversion.ToWatts(ChannelAdaptor.Value, PowerUnits);
                    var Pr = PowerConversion.ToWatts(ReflectedPowerAdaptor.Value, PowerUnits);
                    Value = (float)PowerConversion.GetVswr(Pr, Pi);
                }
                else
                {
                    Value = 0;
                }
            }
            else
            {
                // Without a created handle the field is set directly, skipping the property
                // setter.
                if (ChannelAdaptor != null && ReflectedPowerAdaptor != null && ChannelAdaptor.IsConnected &&
                    ReflectedPowerAdaptor.IsConnected)
                {
                    var Pi = PowerConversion.ToWatts(ChannelAdaptor.Value, PowerUnits);
                    var Pr = PowerConversion.ToWatts(ReflectedPowerAdaptor.Value, PowerUnits);
                    m_value = (float)PowerConversion.GetVswr(Pr, Pi);
                }
                else
                {
                    m_value = 0;
                }
            }
        }

        private void m_reflectedPowerAdaptor_DataChanged(object sender, EventArgs e)
        {
            SetVswrValue();
        }

        private void m_reflectedPowerAdaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            SetVswrValue();
            OnConnectionStateChanged();
        }

        private void m_reflectedPowerAdaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        /// <summary>
        /// Forward-power data also goes through SetVswrValue, so the raw forward reading is never
        /// shown.
        /// </summary>
        protected override void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            SetVswrValue();
        }
    }
}
