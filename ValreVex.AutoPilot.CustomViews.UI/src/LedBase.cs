using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using ValreVex.AutoPilot.CustomViews;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides the basic functionality of an LED status display.
    /// </summary>
    [ValreVex.Core.UI.Design.CategorizedToolboxItem("Status")]
    [HidePropertyAttribute("Font")]
    [HidePropertyAttribute("ForeColor")]
    public abstract class LedBase : TransparentControlBase, ISupportsStatusChannelAdaptor
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        protected LedBase()
        {
            // Reset order matters: OnColor is set before AutoOffColor so that turning AutoOffColor
            // on dims the real on colour rather than a default Color.Empty.
            ResetOnColor();
            ResetOffColor();

            // With the default AutoOffColor of true, the DarkGreen set just above is overwritten
            // by the dimmed Lime, so OffColor starts as a third of Lime, not DarkGreen.
            ResetAutoOffColor();

            // Value goes through its setter, so HandleVisibility runs once during construction as
            // well.
            ResetValue();
        }
        #endregion

        #region Properties

        #region OnColor
        Color m_onColor;

        /// <summary>
        /// Color of the LED when the condition is on.
        /// </summary>
        [Category("LED")]
        [Description("The color of the LED when the value is True (On).")]
        [DisplayName("On Color")]
        [ReadOnly(true)]
        public virtual Color OnColor
        {
            get { return m_onColor; }
            set 
            {
                m_onColor = value;
                Invalidate();
            }
        }

        /// <summary>Computes the default value for the <see cref="OnColor"/> property.</summary>
        /// <returns>The default value for the <see cref="OnColor"/> property.</returns>
        public virtual Color GetDefaultOnColor()
        {
            return Color.Lime;
        }

        /// <summary>Resets the <see cref="OnColor"/> property to its default value.</summary>
        public virtual void ResetOnColor()
        {
            OnColor = GetDefaultOnColor();
        }

        /// <summary>Determines whether the <see cref="OnColor"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="OnColor"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeOnColor()
        {
            return (OnColor != GetDefaultOnColor());
        }
        #endregion

        #region OffColor
        Color m_offColor;

        /// <summary>
        /// Color of the LED when the condition is off.
        /// </summary>
        [Category("LED")]
        [Description("The color of the LED when the value is False (Off).  This is read-only if the Automatically Set " +
            "Related Properties is true.")]
        [DisplayName("Off Color")]
        [ReadOnly(false)]
        public virtual Color OffColor
        {
            get 
            {
                // While AutoOffColor is on, the stored m_offColor is ignored and the colour is
                // derived fresh, so later changes to OnColor show up without touching OffColor.
                if (AutoOffColor)
                    return DimColor(OnColor);

                return m_offColor; 
            }
            set 
            {
                m_offColor = value;
                Invalidate();
            }
        }

        /// <summary>Computes the default value for the <see cref="OffColor"/> property.</summary>
        /// <returns>The default value for the <see cref="OffColor"/> property.</returns>
        public virtual Color GetDefaultOffColor()
        {
            return Color.DarkGreen;
        }

        /// <summary>Resets the <see cref="OffColor"/> property to its default value.</summary>
        public virtual void ResetOffColor()
        {
            OffColor = GetDefaultOffColor();
        }

        /// <summary>Determines whether the <see cref="OffColor"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="OffColor"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeOffColor()
        {
            // A derived off colour is never persisted, because it is rebuilt from OnColor on load.
            return ((!AutoOffColor) && (OffColor != GetDefaultOffColor()));
        }

        #endregion

        #region AutoOffColor
        bool m_autoOffColor;

        /// <summary>
        /// Does the <see cref="OffColor"/> automatically track the <see cref="OnColor"/> property.
        /// </summary>
        [Category("LED")]
        [Description("Automatically sets the off color to a dim shade of the on color.  This is read-only if the Automatically Set " +
            "Related Properties is true.")]
        [DisplayName("Auto Off Color")]
        [ReadOnly(false)]
        public virtual bool AutoOffColor
        {
            get { return m_autoOffColor; }
            set 
            {
                m_autoOffColor = value;
                // The stored field is also refreshed, so turning AutoOffColor off later keeps the
                // last dimmed shade instead of an older manual colour.
                if (value)
                    m_offColor = DimColor(OnColor);
                Invalidate();
            }
        }

        /// <summary>Computes the default value for the <see cref="AutoOffColor"/> property.</summary>
        /// <returns>The default value for the <see cref="AutoOffColor"/> property.</returns>
        public virtual bool GetDefaultAutoOffColor()
        {
            return true;
        }

        /// <summary>Resets the <see cref="AutoOffColor"/> property to its default value.</summary>
        public virtual void ResetAutoOffColor()
        {
            AutoOffColor = GetDefaultAutoOffColor();
        }

        /// <summary>Determines whether the <see cref="AutoOffColor"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="AutoOffColor"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeAutoOffColor()
        {
            return !(AutoOffColor == GetDefaultAutoOffColor());
        }
        #endregion

        #region Value
        bool m_value;

        /// <summary>
        /// The value checked to display the condition.  True = On.
        /// </summary>
        [Category("LED")]
        [Description("The current value of the status condition to which this control is attached.")]
        public virtual bool Value
        {
            get { return m_value;}
            set 
            {
                m_value = value;
                // Visibility is recomputed on every Value change, because it may depend on the
                // on/off state.
                HandleVisibility();
                Invalidate();
            }
        }

        /// <summary>Computes the default value for the <see cref="Value"/> property.</summary>
        /// <returns>The default value for the <see cref="Value"/> property.</returns>
        public virtual bool GetDefaultValue()
        {
            return false;
        }

        /// <summary>Resets the <see cref="Value"/> property to its default value.</summary>
        public virtual void ResetValue()
        {
            Value = GetDefaultValue();
        }

        /// <summary>Determines whether the <see cref="Value"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="Value"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeValue()
        {
            // Value is live data from the adaptor and is never written to the designer file.
            return false;
        }
        #endregion

        #region IsConnected

        /// <summary>
        /// Provides the connected condition of this control.
        /// </summary>
        public override bool IsConnected
        {
            get 
            {
                // Without an adaptor the LED always reports disconnected.
                return ((ChannelAdaptor != null) &&
                        (ChannelAdaptor.IsConnected));
               }
        }
        #endregion

        #region IsMuted

        /// <summary>
        /// Provides the muted condition of this control.
        /// </summary>
        public override bool IsMuted
        {
            get
            {
                // Without an adaptor the LED never reports muted.
                return ((ChannelAdaptor != null) &&
                        (ChannelAdaptor.IsMuted));
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Computes an "Off" color based on the base color parameter.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color DimColor(Color color)
        {
            // Integer division by 3 leaves each channel at about a third of its brightness. For
            // example, Lime (0,255,0) becomes (0,85,0).
            int r = color.R / 3;
            int g = color.G / 3;
            int b = color.B / 3;

            // The three-argument FromArgb yields a fully opaque colour, so any alpha in the on
            // colour is dropped.
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Dims the specified color by the multiplier.  The multiplier should be a positive number less than 1.0.
        /// </summary>
        /// <param name="color">The color to dim.</param>
        /// <param name="multiplier">The multiplier by which the brightness is reduced.</param>
        /// <returns>The reduced brightness color.</returns>
        protected static Color DimColor(Color color, double multiplier)
        {
            // The product is truncated toward zero. A multiplier above 1 can push a channel past
            // 255, and a negative one pushes it below 0; FromArgb rejects both.
            int r = (int)(color.R * multiplier);
            int g = (int)(color.G * multiplier);
            int b = (int)(color.B * multiplier);

            return Color.FromArgb(r, g, b);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes of the LED resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The adaptor is released after the base disposal. Setting ChannelAdaptor to null also
            // unhooks its events.
            base.Dispose(disposing);

            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }
        }
        #endregion

        #region SetAutomaticProperties
        protected override void SetAutomaticProperties(bool b)
        {
            if (ChannelAdaptor != null)
            {
                // Set the LED properties.
                SetAutomaticProperty("AutoOffColor", false, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OnColor", ChannelAdaptor.ColorOn, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffColor", ChannelAdaptor.ColorOff,
                            AutomaticallySetRelatedProperties);
            }
            else
            {
                SetAutomaticProperty("AutoOffColor", false, AutomaticallySetRelatedProperties);
                // With no adaptor, null is passed as the value for these properties.
                SetAutomaticProperty("OnColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffColor", null, AutomaticallySetRelatedProperties);
            }
        }

        #endregion

        #region ISupportsChannelAdaptor

        #region ChannelAdaptor

        private StatusChannelAdaptor m_adaptor;

        /// <summary>
        /// An object from which this control may acquire data and to which it may provide commands.
        /// </summary>
        [Category("LED")]
        [DefaultValue(null)]
        [Description("Assigns a specific status condition to this control.")]
        [DisplayName("Channel Adaptor")]
        public virtual StatusChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                // Handlers are removed from the previous adaptor first, so a replaced adaptor no
                // longer drives this control and does not keep it reachable.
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

                // Resolve is skipped while initializing; OnEndInit runs it again once loading
                // completes.
                ResolveAdaptor();

                InvalidateEx();
            }
        }
        #endregion

        #region AutomaticallySetRelatedProperties
        /// <summary>
        /// Indicates whether properties related to locations and designations should be automatically
        /// set when the adaptors are assigned this control.
        /// </summary>
        [Category("LED")]
        [DefaultValue(false)]
        [Description("Set to true to automatically assign parameters from the channel adaptor to the" +
            " related properties.")]
        [DisplayName("Automatically Set Related Properties")]
        public virtual bool AutomaticallySetRelatedProperties
        {
            get
            {
                if (m_adaptor != null)
                {
                    // This flag is stored on the adaptor, not the control, so it reads false and
                    // ignores writes until an adaptor is assigned.
                    return m_adaptor.AutoSetProperties;
                }

                return false;
            }
            set
            {
                if (m_adaptor != null)
                {
                    m_adaptor.AutoSetProperties = value;
                    ResolveAdaptor();
                    InvalidateEx();
                }
            }
        }
        #endregion
        #region OnEndInit
        /// <summary>
        /// Perform any additional initialization.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();

            // Finishes a resolution that was deferred because the adaptor was assigned during
            // initialization.
            ResolveAdaptor();
        }
        #endregion

        #region ResolveAdaptor
        /// <summary>
        /// When the adaptor is assigned to this control, it may need to "Resolve" itself.
        /// </summary>
        /// <remarks>  If the control is initializing, then there may be some circumstances where
        /// resolution cannot be completed.  In these cases, the ResolveAdaptor method will be called 
        /// again when the control is finished initializing.</remarks>
        private void ResolveAdaptor()
        {
            if ((m_adaptor != null) &&
                (!IsInitializing))
            {
                m_adaptor.Resolve(this);
            }

            // Automatic properties are applied even when there is no adaptor or resolution was
            // deferred.
            SetAutomaticProperties(AutomaticallySetRelatedProperties);
        }
        #endregion

        #region m_adaptor_DataChanged
        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            // Data events can arrive after disposal; touching the control then would throw.
            if (IsDisposed || Disposing)
                return;

            if (InvokeRequired)
            {
                // Adaptor events may be raised off the UI thread, so the handler re-posts itself
                // to the control's thread.
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), new object[] { sender, e });
                return;
            }

            // Before the control and its form have handles, the value is stored without
            // invalidating, but visibility is still updated.
            if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                {
                    m_value = m_adaptor.Value;
                    HandleVisibility();
                }
               
                return;
            }
            if (m_adaptor != null)
            {
                Value = m_adaptor.Value;
            }
        }
        #endregion

        #region m_adaptor_ConnectionStateChanged
        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }
        #endregion

        #region m_adaptor_BindingChanged
        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }
        #endregion

        #region m_adaptor_SourceAppearanceChanged
        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            if (m_adaptor != null)
            {
                // The null check guards against an event that arrives after the adaptor has been
                // detached.
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
        }
        #endregion

        #endregion
    }
}
