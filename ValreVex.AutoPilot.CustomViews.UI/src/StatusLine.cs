using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using ValreVex.Core.UI.Design;
using System.Timers;
using ValreVex.AutoPilot.Charts;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides a way to display a status condition as a line.
    /// </summary>
    [CategorizedToolboxItem("Status"), HideProperty(nameof(Color))]
    [ToolboxBitmap(typeof(StatusLine),"ToolboxIcons.StatusLine.ico"), ToolboxName("Status Line")]
    public class StatusLine : Line, ISupportsStatusChannelAdaptor
    {
        #region - Private fields

        /// <summary>
        /// Backing field for Value; the data handler writes it directly before a handle exists,
        /// bypassing the setter.
        /// </summary>
        private bool m_value;
        /// <summary>
        /// Raw colours; the getters pass them through AdjustColor, so reads may differ from what
        /// was assigned.
        /// </summary>
        private Color m_onColor;
        private Color m_offColor;
        private StatusVisibility m_visibility;
        private StatusChannelAdaptor m_adaptor;

        #endregion

        #region - Public Properties

        /// <summary>
        /// Gets the current color used to render the value.
        /// </summary>
        public override Color Color => AdjustColor(m_color);

        /// <summary>
        /// Gets or sets the visibility of the control.
        /// </summary>
        [Category("Appearance"), Description("Determines when the control will be visible")]
        public StatusVisibility Visibility
        {
            get => m_visibility;
            set
            {
                m_visibility = value;
                // Visibility is applied at once, not on the next value change.
                HandleVisibility();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value of the Visibility property.
        /// </summary>
        /// <returns></returns>
        public virtual StatusVisibility GetDefaultVisibility()
        {
            return StatusVisibility.Always;
        }

        /// <summary>
        /// Resets the Visibility property to its default value.
        /// </summary>
        public virtual void ResetVisibility()
        {
            Visibility = GetDefaultVisibility();
        }

        /// <summary>
        /// Ensures that the visibility is not serialized when it is default.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeVisibility()
        {
            // Compared through GetDefaultVisibility, so a subclass that overrides the default
            // keeps serialization consistent.
            return Visibility != GetDefaultVisibility();
        }


        /// <summary>
        /// Gets the color used when the line is in its default value.
        /// </summary>
        /// <returns></returns>
        public override Color GetDefaultColor()
        {
            // The default colour follows the default value, so with the base defaults (false) it
            // is the adjusted off colour.
            if (GetDefaultValue())
                return AdjustColor(GetDefaultOnColor());
            return AdjustColor(GetDefaultOffColor());
        }
        

        /// <summary>
        /// Gets the current Status Value
        /// </summary>
        [Category("Status"), Description("The current value of the status condition to which this control is attached.")]
        public virtual bool Value
        {
            get => m_value;
            set
            {
                // The field is stored before Color changes so that HandleVisibility reads the new
                // state.
                m_value = value;
                if (value)
                    Color = OnColor;
                else
                    Color = OffColor;

                HandleVisibility();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default value for the Value property.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultValue()
        {
            return false;
        }

        /// <summary>
        /// Resets the value of the Value property to its default value.
        /// </summary>
        public virtual void ResetValue()
        {
            Value = GetDefaultValue();
        }

        /// <summary>
        /// Ensures that the value is never serialized.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeValue()
        {
            // Value comes from the live channel, so it is never written into the designer file or
            // saved settings.
            return false;
        }


        /// <summary>
        /// Gets or sets the color used when the line is drawn in the On state.
        /// </summary>
        [Category("Line"), Description("The color used to draw the line when the value is True (On).  This is read-only if the Automatically Set Related Properties is true."),
         DisplayName("On Color"), ReadOnly(false)]
        public virtual Color OnColor
        {
            // Returns the adjusted colour, not the stored one, so comparing it with the raw
            // default depends on AdjustColor.
            get { return AdjustColor(m_onColor); }
            set
            {
                m_onColor = value;
                // Only the colour for the current state repaints the line; changing the other one
                // just stores it.
                if (Value == true)
                    Color = value;
            }
        }

        /// <summary>
        /// Gets the default value for the OnColor property.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultOnColor()
        {
            return Color.Lime;
        }

        /// <summary>
        /// Resets the value of the OnColor property to its default value.
        /// </summary>
        public virtual void ResetOnColor()
        {
            OnColor = GetDefaultOnColor();
        }

        /// <summary>
        /// Ensures that the color is not serialized when the current color is default.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeOnColor()
        {
            return OnColor != GetDefaultOnColor();
        }

        /// <summary>
        /// Gets or sets the color used when the line is drawn in the Off state.
        /// </summary>
        [Category("Line"), Description("The color used to draw the line when the value is False (Off).  This is read-only if the Automatically Set Related Properties is true."),
         DisplayName("Off Color"), ReadOnly(false)]
        public virtual Color OffColor
        {
            get { return AdjustColor(m_offColor); }
            set
            {
                m_offColor = value;
                // Mirrors OnColor: only applied to Color while the value is false.
                if (Value == false)
                    Color = value;
            }
        }

        /// <summary>
        /// Gets the default value for the OffColor property.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultOffColor()
        {
            return Color.Red;
        }

        /// <summary>
        /// Resets the value of the OffColor property to its default value.
        /// </summary>
        public virtual void ResetOffColor()
        {
            OffColor = GetDefaultOffColor();
        }

        /// <summary>
        /// Ensures that the color is not serialized when the current color is default.
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldSerializeOffColor()
        {
            return OffColor != GetDefaultOffColor();
        }

        #endregion

        #region - IConnectableControl implementation
        /// <summary>
        /// Gets whether the status control is connected.
        /// </summary>
        public override bool IsConnected => ChannelAdaptor != null && ChannelAdaptor.IsConnected;

        /// <summary>
        /// Gets whether the status control is muted.
        /// </summary>
        public override bool IsMuted => ChannelAdaptor != null && ChannelAdaptor.IsMuted;

        #endregion

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public StatusLine()
        {
            // Value is reset before the colours; when the colours are then reset, OffColor is the
            // one that sets Color.
            ResetValue();
            ResetOffColor();
            ResetOnColor();
        }

        /// <summary>
        /// Handles the visibility of the control based on the configuration.
        /// </summary>
        protected void HandleVisibility()
        {
            //Hide the control depending on the configured visibility and the current value
            if (!DesignMode)
                Visible = (((Visibility == StatusVisibility.WhenOff) && (!Value)) || ((Visibility == StatusVisibility.WhenOn) && (Value)) || (Visibility == StatusVisibility.Always));
            else
                Visible = true;
        }

        /// <summary>
        /// Cleans up any resources being used by the control and/or StatusChannelAdaptor.
        /// </summary>
        /// <param name="disposing">Whether we are disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first; the adaptor is disposed after, and setting it to null
            // unhooks its events.
            base.Dispose(disposing);

            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }

        }

        /// <summary>
        /// Set's the automatic properties.
        /// </summary>
        /// <param name="b">Setter for automatic properties.</param>
        protected override void SetAutomaticProperties(bool b)
        {
            if (ChannelAdaptor != null)
            {
                // The channel's on and off colours replace the local ones only when
                // AutomaticallySetRelatedProperties is true.
                SetAutomaticProperty(nameof(OnColor), ChannelAdaptor.ColorOn, AutomaticallySetRelatedProperties);
                SetAutomaticProperty(nameof(OffColor), ChannelAdaptor.ColorOff, AutomaticallySetRelatedProperties);
                return;
            }

            // With no adaptor the properties are released by passing null.
            SetAutomaticProperty(nameof(OnColor), null, AutomaticallySetRelatedProperties);
            SetAutomaticProperty(nameof(OffColor), null, AutomaticallySetRelatedProperties);
        }

        #region - Channel Binding

        /// <summary>
        /// Gets or sets the channel and adaptor to use to communicate to the ChartManager.
        /// If this is omitted, the control will not do anything.
        /// </summary>
        [Category("Status"), Description("Assigns a specific status condition to this control."), DisplayName("Channel Adaptor"),
         DefaultValue(null)]
        public virtual StatusChannelAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                //Remove the current binding request.
                if (m_adaptor != null)
                {
                    // Handlers are detached from the old adaptor so that a replaced adaptor no
                    // longer drives this control.
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }

                //Setup the new channel adaptor
                m_adaptor = value;

                //If this is a valid adaptor, assign it
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }

                // Resolve runs after the events are hooked, so a change raised during resolution
                // is not missed.
                ResolveAdaptor();
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets whether the control should rely on the channel adaptor for certain properties.
        /// </summary>
        [Category("Status"), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."),
         DisplayName("Automatically Set Related Properties"), DefaultValue(false)]
        public bool AutomaticallySetRelatedProperties { get {  return m_adaptor != null && m_adaptor.AutoSetProperties; } set {  if (m_adaptor != null) { m_adaptor.AutoSetProperties = value; ResolveAdaptor(); InvalidateEx(); } } }
        
        #endregion

        #region - Event Handling

        /// <summary>
        /// Invoked when the control is initialized
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        /// <summary>
        /// Ensures that any changes to the related channel adaptor are propagated to the control binding.
        /// </summary>
        private void ResolveAdaptor()
        {
            // Resolution waits until initialization ends; OnEndInit calls it again once the
            // properties are all set.
            if ((m_adaptor != null) && (!IsInitializing))
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);
        }

        void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            //If the control is or about to be disposed, don't update.
            if (IsDisposed || Disposing) return;
            //Defer the editing of the control to the appropriate thread
            if (InvokeRequired)
            {
                // Asynchronous so that the data source thread never blocks on the UI thread.
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }

            //If the handler is not created, just update the value directly.
            if ((!IsHandleCreated) || (FindForm() == null) || (!FindForm().IsHandleCreated))
            {
                if (m_adaptor != null)
                {
                    // Without a window handle the fields are set directly, skipping the Value
                    // setter and its invalidation.
                    m_value = m_adaptor.Value;
                    m_color = (m_value) ? OnColor : OffColor;
                    HandleVisibility();
                }
                return;
            }

            //Update the real property
            if (m_adaptor != null) Value = m_adaptor.Value;
        }

        void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            // Assumes the adaptor is still attached, since this handler is detached whenever the
            // adaptor is cleared.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }


        #endregion
    }
}
