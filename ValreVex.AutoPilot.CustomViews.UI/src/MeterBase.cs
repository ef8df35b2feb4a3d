/*
 * Serves as the abstract base for meter controls: it holds the displayed value, decimal places,
 * four limit thresholds and five band colors, each backed by a field whose setter stores the value
 * and calls Invalidate, with GetDefault, Reset and ShouldSerialize methods that the designer uses
 * to reset and persist them. Data arrives through an optional MeterChannelAdaptor: assigning
 * ChannelAdaptor moves four event subscriptions to it, then ResolveAdaptor resolves it against
 * this control and pushes the adaptor's limits, colors and decimal places to SetAutomaticProperty.
 * Adaptor events that touch Value are marshalled onto the UI thread with BeginInvoke, and
 * connection and mute state are read from the adaptor.
 */
using System;
using ValreVex.AutoPilot.CustomViews;
using System.ComponentModel;
using System.Drawing;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Contains common parameters and bindings for meter controls.
    /// </summary>
    [CategorizedToolboxItem("Meters")]
    public abstract class MeterBase
        : CustomViewComponentBase, ISupportsMeterChannelAdaptor
    {
        /// <summary>
        /// Backing field for Value. It is protected because the data-changed handler writes it
        /// directly, without Invalidate, when the control is not yet on a form with a created
        /// handle.
        /// </summary>
        protected float m_value;

        #region Constructor

        protected MeterBase()
        {
            // Each Reset call goes through its property setter, so each one invokes Invalidate
            // during construction. Because these methods are virtual, overrides in derived classes
            // run before the derived constructor body, so they must not depend on fields the
            // derived constructor sets. With the defaults the limits come out ascending: 20, 40,
            // 60, 80.
            ResetValue();
            ResetDecimalPlaces();
            ResetSecondLowerLimit();
            ResetFirstLowerLimit();
            ResetFirstUpperLimit();
            ResetSecondUpperLimit();
            ResetSecondLowerLimitColor();
            ResetFirstLowerLimitColor();
            ResetFirstUpperLimitColor();
            ResetSecondUpperLimitColor();
            ResetNormalColor();
        }

        #endregion

        #region Value

        /// <summary>
        /// Gets or sets the value of the meter to be rendered.
        /// </summary>
        [Category("Meter")]
        [Description("Current value displayed by the control.")]
        public virtual float Value
        {
            get { return m_value; }
            set
            {
                // No range check: any float, including one outside every limit or NaN, is stored
                // as is before Invalidate requests a repaint.
                m_value = value;
                Invalidate();
            }
        }

        public virtual float GetDefaultValue()
        {
            return 0.0f;
        }

        public virtual void ResetValue()
        {
            Value = GetDefaultValue();
        }

        public virtual bool ShouldSerializeValue()
        {
            // Always false, so the designer never writes Value into generated code; the running
            // value comes from the adaptor or from code, and ResetValue still restores 0.
            return false;
        }

        #endregion

        #region DecimalPlaces

        int m_decimalPlaces;
        /// <summary>
        /// Gets or sets the number of decimal places by which to display the value.
        /// </summary>
        /// <value></value>
        [Category("Meter")]
        [Description("Number of decimal places displayed.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Decimal Places")]
        [ReadOnly(false)]
        public virtual int DecimalPlaces
        {
            get { return m_decimalPlaces; }
            set
            {
                // Not range-checked; a negative count is stored as given.
                m_decimalPlaces = value;
                Invalidate();
            }
        }

        public virtual int GetDefaultDecimalPlaces()
        {
            return 1;
        }

        public virtual void ResetDecimalPlaces()
        {
            DecimalPlaces = GetDefaultDecimalPlaces();
        }

        public virtual bool ShouldSerializeDecimalPlaces()
        {
            // Persisted only when it differs from the default of 1: a value of 2 is written, 1 is
            // not.
            return DecimalPlaces != GetDefaultDecimalPlaces();
        }

        #endregion

        #region Limits

        #region Lower limits

        #region SecondLowerLimit

        /// <summary>
        /// No ordering rule is kept among the four limit fields: nothing here stops
        /// SecondLowerLimit being set above FirstLowerLimit or above the upper limits. Only the
        /// defaults 20, 40, 60, 80 follow the order second lower, first lower, first upper, second
        /// upper.
        /// </summary>
        float m_secondLowerLimit;

        /// <summary>
        /// Gets or sets the second lower limit.  Below this value, the meter portion is highlighted.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The second (critical) lower limit value.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Second Lower Limit")]
        [ReadOnly(false)]
        public virtual float SecondLowerLimit
        {
            get { return m_secondLowerLimit; }
            set
            {
                m_secondLowerLimit = value;
                Invalidate();
            }
        }

        public virtual float GetDefaultSecondLowerLimit()
        {
            return 20.0f;
        }

        public virtual void ResetSecondLowerLimit()
        {
            SecondLowerLimit = GetDefaultSecondLowerLimit();
        }

        public virtual bool ShouldSerializeSecondLowerLimit()
        {
            // Exact float comparison: a limit set back to exactly 20 is not persisted, while 20.5
            // is.
            return SecondLowerLimit != GetDefaultSecondLowerLimit();
        }

        #endregion

        #region FirstLowerLimit

        float m_firstLowerLimit;
        /// <summary>
        /// Gets or sets the first lower limit.  Between this and the second lower limit, the meter
        /// portion is highlighted and a cautionary condition is presented to the user.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The first (warning) lower limit value.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("First Lower Limit")]
        [ReadOnly(false)]
        public virtual float FirstLowerLimit
        {
            get { return m_firstLowerLimit; }
            set
            {
                m_firstLowerLimit = value;
                Invalidate();
            }
        }

        public virtual float GetDefaultFirstLowerLimit()
        {
            return 40.0f;
        }

        public virtual void ResetFirstLowerLimit()
        {
            FirstLowerLimit = GetDefaultFirstLowerLimit();
        }

        public virtual bool ShouldSerializeFirstLowerLimit()
        {
            return FirstLowerLimit != GetDefaultFirstLowerLimit();
        }

        #endregion

        #endregion

        #region Upper limits

        #region FirstUpperLimit

        float m_firstUpperLimit;

        /// <summary>
        /// Gets or sets the first upper limit.  Above this value but below the second upper limit,
        /// the meter portion is highlighted and a cautionary condition is presented to the user.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The first (warning) upper limit value.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("First Upper Limit")]
        [ReadOnly(false)]
        public virtual float FirstUpperLimit
        {
            get { return m_firstUpperLimit; }
            set
            {
                m_firstUpperLimit = value;
                Invalidate();
            }
        }

        public virtual float GetDefaultFirstUpperLimit()
        {
            return 60.0f;
        }

        public virtual void ResetFirstUpperLimit()
        {
            FirstUpperLimit = GetDefaultFirstUpperLimit();
        }

        public virtual bool ShouldSerializeFirstUpperLimit()
        {
            return FirstUpperLimit != GetDefaultFirstUpperLimit();
        }

        #endregion

        #region SecondUpperLimit

        float m_secondUpperLimit;
        /// <summary>
        /// Gets or sets the second upper limit.  Above this value, the meter portion is
        /// highlighed and a critical condition is presented to the user.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The second (critical) upper limit value.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Second Upper Limit")]
        [ReadOnly(false)]
        public virtual float SecondUpperLimit
        {
            get { return m_secondUpperLimit; }
            set
            {
                m_secondUpperLimit = value;
                Invalidate();
            }
        }

        public virtual float GetDefaultSecondUpperLimit()
        {
            return 80.0f;
        }

        public virtual void ResetSecondUpperLimit()
        {
            SecondUpperLimit = GetDefaultSecondUpperLimit();
        }

        public virtual bool ShouldSerializeSecondUpperLimit()
        {
            return SecondUpperLimit != GetDefaultSecondUpperLimit();
        }

        #endregion

        #endregion

        #region Colors

        #region SecondLowerLimitColor

        /// <summary>
        /// Colors follow the same store-and-invalidate pattern as the limits;
        /// SetAutomaticProperties fills this one from the adaptor's ColorLow2.
        /// </summary>
        Color m_secondLowerLimitColor;

        /// <summary>
        /// Gets or sets the second lower limit color.  This color will be used to highlight
        /// limit warning states.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The color used to represent the second lower limit.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Second Lower Limit Color")]
        [ReadOnly(false)]
        public virtual Color SecondLowerLimitColor
        {
            get { return m_secondLowerLimitColor; }
            set
            {
                m_secondLowerLimitColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultSecondLowerLimitColor()
        {
            return Color.Yellow;
        }

        public virtual void ResetSecondLowerLimitColor()
        {
            SecondLowerLimitColor = GetDefaultSecondLowerLimitColor();
        }

        public virtual bool ShouldSerializeSecondLowerLimitColor()
        {
            // Color equality compares the name and known-color state as well as the ARGB value, so
            // a color built with Color.FromArgb(255, 255, 255, 0) differs from Color.Yellow and is
            // persisted even though its channels match.
            return SecondLowerLimitColor != GetDefaultSecondLowerLimitColor();
        }

        #endregion

        #region FirstLowerLimitColor

        Color m_firstLowerLimitColor;

        /// <summary>
        /// Gets or sets the first lower limit color.  This color will be used to highlight
        /// limit warning states.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The color used to represent the first lower limit.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("First Lower Limit Color")]
        [ReadOnly(false)]
        public virtual Color FirstLowerLimitColor
        {
            get { return m_firstLowerLimitColor; }
            set
            {
                m_firstLowerLimitColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultFirstLowerLimitColor()
        {
            // Gray is also the default for FirstUpperLimitColor and NormalColor, so with defaults
            // only the two second-limit colors differ from NormalColor.
            return Color.Gray;
        }

        public virtual void ResetFirstLowerLimitColor()
        {
            FirstLowerLimitColor = GetDefaultFirstLowerLimitColor();
        }

        public virtual bool ShouldSerializeFirstLowerLimitColor()
        {
            return FirstLowerLimitColor != GetDefaultFirstLowerLimitColor();
        }

        #endregion

        #region FirstUpperLimitColor

        Color m_firstUpperLimitColor;

        /// <summary>
        /// Gets or sets the first upper limit color.  This color will be used to highlight
        /// limit warning states.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The color used to represent the first upper limit.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("First Upper Limit Color")]
        [ReadOnly(false)]
        public virtual Color FirstUpperLimitColor
        {
            get { return m_firstUpperLimitColor; }
            set
            {
                m_firstUpperLimitColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultFirstUpperLimitColor()
        {
            return Color.Gray;
        }

        public virtual void ResetFirstUpperLimitColor()
        {
            FirstUpperLimitColor = GetDefaultFirstUpperLimitColor();
        }

        public virtual bool ShouldSerializeFirstUpperLimitColor()
        {
            return FirstUpperLimitColor != GetDefaultFirstUpperLimitColor();
        }

        #endregion

        #region SecondUpperLimitColor

        Color m_secondUpperLimitColor;

        /// <summary>
        /// Gets or sets the second upper limit color.  This color will be used to highlight
        /// limit warning states.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The color used to represent the second upper limit.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Second Upper Limit Color")]
        [ReadOnly(false)]
        public virtual Color SecondUpperLimitColor
        {
            get { return m_secondUpperLimitColor; }
            set
            {
                m_secondUpperLimitColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultSecondUpperLimitColor()
        {
            return Color.Red;
        }

        public virtual void ResetSecondUpperLimitColor()
        {
            SecondUpperLimitColor = GetDefaultSecondUpperLimitColor();
        }

        public virtual bool ShouldSerializeSecondUpperLimitColor()
        {
            return SecondUpperLimitColor != GetDefaultSecondUpperLimitColor();
        }

        #endregion

        #region NormalColor

        Color m_normalColor;

        /// <summary>
        /// Gets or sets the normal color.  This color is used when the meter is within normal limits,
        /// and the limits are not to be highlighted.
        /// </summary>
        /// <value></value>
        [Category("Limits")]
        [Description("The color used to represent a normal value (not exceeding a limit).  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Normal Color")]
        [ReadOnly(false)]
        public virtual Color NormalColor
        {
            get { return m_normalColor; }
            set
            {
                m_normalColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultNormalColor()
        {
            return Color.Gray;
        }

        public virtual void ResetNormalColor()
        {
            NormalColor = GetDefaultNormalColor();
        }

        public virtual bool ShouldSerializeNormalColor()
        {
            return NormalColor != GetDefaultNormalColor();
        }

        #endregion

        #endregion

        #endregion

        public override bool IsConnected
        {
            // False when no adaptor is assigned; otherwise defers to the adaptor's own state.
            // IsMuted below follows the same rule.
            get { return ChannelAdaptor != null && ChannelAdaptor.IsConnected; }
        }

        public override bool IsMuted
        {
            get { return ChannelAdaptor != null && ChannelAdaptor.IsMuted; }
        }

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first; the control then disposes the adaptor it holds, so an
            // adaptor shared with another control would be disposed for that control too.
            base.Dispose(disposing);
            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                // Clearing through the property instead of the field runs the setter, which
                // unhooks the four event handlers and calls ResolveAdaptor and InvalidateEx with
                // no adaptor.
                ChannelAdaptor = null;
            }
        }

        #region Automatic properties

        /// <summary>
        /// Pushes each related property's value to SetAutomaticProperty by its name string, so
        /// renaming one of these properties requires changing the matching string. The bool
        /// argument is not read; every call passes AutomaticallySetRelatedProperties, which is the
        /// adaptor's AutoSetProperties flag.
        /// </summary>
        protected override void SetAutomaticProperties(bool b)
        {
            if (ChannelAdaptor != null)
            {
                // Adaptor members map in order: Value2L and Value1L to the second and first lower
                // limits, Value1U and Value2U to the first and second upper limits, and ColorLow2,
                // ColorLow1, ColorNormal, ColorHigh1, ColorHigh2 to the matching colors.
                SetAutomaticProperty("DecimalPlaces", ChannelAdaptor.DecimalPlaces, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondLowerLimit", ChannelAdaptor.Value2L, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstLowerLimit", ChannelAdaptor.Value1L, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstUpperLimit", ChannelAdaptor.Value1U, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondUpperLimit", ChannelAdaptor.Value2U, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondLowerLimitColor", ChannelAdaptor.ColorLow2, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstLowerLimitColor", ChannelAdaptor.ColorLow1, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("NormalColor", ChannelAdaptor.ColorNormal, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstUpperLimitColor", ChannelAdaptor.ColorHigh1, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondUpperLimitColor", ChannelAdaptor.ColorHigh2, AutomaticallySetRelatedProperties);
            }
            else
            {
                // With no adaptor every property gets null, and the flag passed is false because
                // AutomaticallySetRelatedProperties returns false whenever the adaptor is null.
                SetAutomaticProperty("DecimalPlaces", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondLowerLimit", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstLowerLimit", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstUpperLimit", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondUpperLimit", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondLowerLimitColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstLowerLimitColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("NormalColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("FirstUpperLimitColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("SecondUpperLimitColor", null, AutomaticallySetRelatedProperties);
            }
        }

        #endregion

        #region ISupportsMeterChannelAdaptor Members

        private MeterChannelAdaptor m_adaptor;

        /// <summary>
        /// Replacing an adaptor detaches the four handlers from the old one before the swap, so its
        /// events stop reaching this control. Assigning the same instance again removes and re-adds
        /// each handler, leaving one subscription per event. Resolve and repaint follow every
        /// assignment, including null.
        /// </summary>
        [Category("Meter")]
        [DefaultValue(null)]
        [Description("Assigns a specific meter to this control.")]
        [DisplayName("Channel Adaptor")]
        public virtual MeterChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }
                m_adaptor = value;
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }
                ResolveAdaptor();
                InvalidateEx();
            }
        }

        [Category("Meter")]
        [DefaultValue(false)]
        [Description("Set to true to automatically assign parameters from the channel adaptor to the related properties.")]
        [DisplayName("Automatically Set Related Properties")]
        public bool AutomaticallySetRelatedProperties
        {
            // The flag is stored on the adaptor, not the control: with no adaptor the getter
            // returns false and the setter discards the value, so it only takes effect once
            // ChannelAdaptor is assigned.
            get { return m_adaptor != null && m_adaptor.AutoSetProperties; }
            set
            {
                if (m_adaptor != null)
                {
                    // Resolving again after the change makes SetAutomaticProperties apply or
                    // release the adaptor's values at once.
                    m_adaptor.AutoSetProperties = value;
                    ResolveAdaptor();
                    InvalidateEx();
                }
            }
        }


        protected override void OnEndInit()
        {
            // Calls the base first, then resolves the adaptor that ResolveAdaptor skipped while
            // initialization was in progress.
            base.OnEndInit();
            ResolveAdaptor();
        }

        /// <summary>
        /// Resolves only once an adaptor is attached and initialization has finished; while the
        /// designer is still loading, OnEndInit calls it again afterwards. Resolve must come before
        /// SetAutomaticProperties so the values copied below come from the resolved channel.
        /// Without an adaptor the automatic properties are released.
        /// </summary>
        protected virtual void ResolveAdaptor()
        {
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
                // The adaptor's AutoSetProperties is passed here, but SetAutomaticProperties reads
                // the flag from AutomaticallySetRelatedProperties, which returns the same value.
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);
        }

        /// <summary>
        /// Protected virtual so derived meters can override how new data is applied. The dispose
        /// check runs both before and after marshalling, since a call queued with BeginInvoke may
        /// execute after the control has started disposing.
        /// </summary>
        protected virtual void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
                return;

            if (InvokeRequired)
            {
                // BeginInvoke queues the same handler on the UI thread and returns at once, so the
                // adaptor's thread does not wait for the repaint.
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }

            // Don't invalidate if this isn't running.
            if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                    m_value = m_adaptor.Value;
                return;
            }
            // The adaptor is checked again because it may have been cleared between queueing and
            // running on the UI thread.
            if (m_adaptor != null)
                Value = m_adaptor.Value;
        }

        void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
                return;

            if (InvokeRequired)
            {
                // Marshalled the same way as DataChanged, so Value is only set on the UI thread.
                BeginInvoke(new EventHandler(m_adaptor_ConnectionStateChanged), sender, e);
                return;
            }

            // Reset main value to 0, so it goes at pegged out once the
            // EP is no longer communicating.
            if (m_adaptor != null && !m_adaptor.IsConnected)
                Value = 0.0f;

            // Raised on every connection change, connected or not, after any reset of Value.
            OnConnectionStateChanged();
        }

        void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            // Unlike the data and connection handlers there is no InvokeRequired check here, so
            // ResolveAdaptor runs on whichever thread raises BindingChanged.
            ResolveAdaptor();
        }

        void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            // Reapplies the adaptor's limits, colors and decimal places without resolving the
            // binding again.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }

        #endregion
    }
}
