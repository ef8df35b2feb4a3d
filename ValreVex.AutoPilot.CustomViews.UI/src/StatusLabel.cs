/*
 * Shows a two-state status as a label, switching the caption, back colour and fore colour between
 * an On set and an Off set according to Value. Value comes from a StatusChannelAdaptor:
 * DataChanged events copy the adaptor's Value in on the control's thread, and the Value setter
 * then routes through SetValueProperties. With no adaptor, or while the adaptor reports no
 * connection, IsConnected is false and SetValueProperties replaces the caption with NoData on a
 * grey background. Each On or Off setter stores its value and applies it at once only when Value
 * already selects that state. Adaptor resolution and automatic caption assignment wait until
 * initialization has ended.
 */
using System.Drawing;
using System.ComponentModel;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(StatusLabel), "ToolboxIcons.StatusLabel.ico")]
    [ToolboxName("Status Label")]
    [CategorizedToolboxItem("Status")]
    [HideProperty("Caption")]
    [HideProperty("ForeColor")]
    [HideProperty("BackColor")]
    public class StatusLabel : Label, ISupportsStatusChannelAdaptor
    {
        /// <summary>
        /// Stored On/Off appearance. SetValueProperties copies one set into Caption, BackColor and
        /// ForeColor.
        /// </summary>
        private string m_onCaption;
        private string m_offCaption;
        private Color m_onBackColor;
        private Color m_offBackColor;
        private Color m_onForeColor;
        private Color m_offForeColor;
        /// <summary>
        /// Backing field for Value. The DataChanged handler also writes it directly when no handle
        /// exists.
        /// </summary>
        private bool m_value;
        private StatusChannelAdaptor m_adaptor;

        #region Property Value Defaults/Resets
        public override string GetDefaultCaption()
        {
            // With the default Value of false, this returns the default Off caption, "Off".
            return GetDefaultValue() ? GetDefaultOnCaption() : GetDefaultOffCaption();
        }

        /// <summary>
        /// Gets or sets the caption to be used when the status is On.
        /// </summary>
        /// <value>The On status caption.</value>
        [Category("Appearance"), Description("The caption used when the value is True (On).  This is read-only if the Automatically Set Related Properties is true."), DisplayName("On Caption"), ReadOnly(false)]
        public virtual string OnCaption
        {
            get
            {
                return m_onCaption;
            }
            set
            {
                // The new caption is shown at once only when Value is true; otherwise it is stored
                // until Value turns true.
                m_onCaption = value;
                if (Value)
                    Caption = value;
            }
        }

        public virtual string GetDefaultOnCaption()
        {
            return "On";
        }

        public virtual void ResetOnCaption()
        {
            OnCaption = GetDefaultOnCaption();
        }

        public virtual bool ShouldSerializeOnCaption()
        {
            // Uses a plain string comparison, so a null caption counts as different from "On" and
            // is serialized.
            return OnCaption != GetDefaultOnCaption();
        }

        /// <summary>
        /// Gets or sets the caption to be used when the status is Off.
        /// </summary>
        /// <value>The Off status caption.</value>
        [Category("Appearance"), Description("The caption used when the value is False (Off).  This is read-only if the Automatically Set Related Properties is true."), DisplayName("Off Caption"), ReadOnly(false)]
        public virtual string OffCaption
        {
            get
            {
                return m_offCaption;
            }
            set
            {
                m_offCaption = value;
                if (!Value)
                    Caption = value;
            }
        }

        public virtual string GetDefaultOffCaption()
        {
            return "Off";
        }

        public virtual void ResetOffCaption()
        {
            OffCaption = GetDefaultOffCaption();
        }

        public virtual bool ShouldSerializeOffCaption()
        {
            return OffCaption != GetDefaultOffCaption();
        }

        /// <summary>
        /// Gets or sets the background color to be used when the status is On.
        /// </summary>
        /// <value>The On background color.</value>
        [Category("Appearance"), Description("The background color used when the value is True (On)."), DisplayName("On Background Color")]
        public virtual Color OnBackColor
        {
            get
            {
                return m_onBackColor;
            }
            set
            {
                m_onBackColor = value;
                // Applied to BackColor only while Value is true, in the same way OnCaption updates
                // Caption.
                if (Value)
                    BackColor = value;
            }
        }
        public virtual Color GetDefaultOnBackColor()
        {
            return SystemColors.Control;
        }

        public virtual void ResetOnBackColor()
        {
            OnBackColor = GetDefaultOnBackColor();
        }

        public virtual bool ShouldSerializeOnBackColor()
        {
            return !OnBackColor.Equals(GetDefaultOnBackColor());
        }

        /// <summary>
        /// Gets or sets the background color to be used when the status is Off.
        /// </summary>
        /// <value>The Off background color.</value>
        [Category("Appearance"), Description("The background color used when the value is False (Off)."), DisplayName("Off Background Color")]
        public virtual Color OffBackColor
        {
            get
            {
                return m_offBackColor;
            }
            set
            {
                m_offBackColor = value;
                // Applied to BackColor only while Value is false.
                if (!Value)
                    BackColor = value;
            }
        }
        public virtual Color GetDefaultOffBackColor()
        {
            return SystemColors.Control;
        }

        public virtual void ResetOffBackColor()
        {
            OffBackColor = GetDefaultOffBackColor();
        }

        public virtual bool ShouldSerializeOffBackColor()
        {
            return !OffBackColor.Equals(GetDefaultOffBackColor());
        }

        /// <summary>
        /// Gets or sets the fore color to be used when the status is On.
        /// </summary>
        /// <value>The On fore color.</value>
        [Category("Appearance"), Description("The color used for the caption when the value is True (On)."), DisplayName("On Foreground Color")]
        public virtual Color OnForeColor
        {
            get
            {
                return m_onForeColor;
            }
            set
            {
                m_onForeColor = value;
                // SetValueProperties does not override fore colours when disconnected, so this
                // colour also shows while NoData is displayed.
                if (Value)
                    ForeColor = value;
            }
        }

        public virtual Color GetDefaultOnForeColor()
        {
            return SystemColors.WindowText;
        }

        public virtual void ResetOnForeColor()
        {
            OnForeColor = GetDefaultOnForeColor();
        }

        public virtual bool ShouldSerializeOnForeColor()
        {
            return !OnForeColor.Equals(GetDefaultOnForeColor());
        }

        /// <summary>
        /// Gets or sets the fore color to be used when the status is Off.
        /// </summary>
        /// <value>The Off fore color.</value>
        [Category("Appearance"), Description("The color used for the caption when the value is False (Off)."), DisplayName("Off Foreground Color")]
        public virtual Color OffForeColor
        {
            get
            {
                return m_offForeColor;
            }
            set
            {
                m_offForeColor = value;
                if (!Value)
                    ForeColor = value;
            }
        }

        public virtual Color GetDefaultOffForeColor()
        {
            return SystemColors.WindowText;
        }

        public virtual void ResetOffForeColor()
        {
            OffForeColor = GetDefaultOffForeColor();
        }

        public virtual bool ShouldSerializeOffForeColor()
        {
            return !OffForeColor.Equals(GetDefaultOffForeColor());
        }

        /// <summary>
        /// Gets or sets the value.  The default is false.
        /// </summary>
        /// <value>The value.</value>
        [Category("Status"), Description("The current value of the status condition to which this control is attached.")]
        public virtual bool Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // Every assignment, even of an unchanged value, reapplies the full On or Off set
                // and then repaints.
                SetValueProperties();
                InvalidateEx();
            }
        }

        public virtual bool GetDefaultValue()
        {
            return false;
        }

        public virtual void ResetValue()
        {
            Value = GetDefaultValue();
        }

        public virtual bool ShouldSerializeValue()
        {
            // Value is never written by the designer serializer. It starts from ResetValue in the
            // constructor and afterwards comes from the adaptor's DataChanged events.
            return false;
        }
        #endregion

        public override bool IsConnected
        {
            get
            {
                // With no adaptor the label counts as disconnected, so SetValueProperties shows
                // NoData in grey.
                if (this.ChannelAdaptor != null)
                    return this.ChannelAdaptor.IsConnected;
                else
                    return false;
            }
        }

        public override bool IsMuted
        {
            get
            {
                // Likewise reports not muted when no adaptor is assigned.
                if (this.ChannelAdaptor != null)
                    return this.ChannelAdaptor.IsMuted;
                else
                    return false;
            }
        }

        public StatusLabel()
        {
            // The six On/Off properties are reset before Value. While m_value is still false, the
            // Off setters push "Off" and the Off colours into Caption, BackColor and ForeColor,
            // and ResetValue then runs SetValueProperties over the complete set.
            ResetOnCaption();
            ResetOffCaption();
            ResetOnBackColor();
            ResetOffBackColor();
            ResetOnForeColor();
            ResetOffForeColor();
            // With no adaptor yet, this leaves the control showing NoData on a grey back colour.
            ResetValue();
        }

        /// <summary>
        /// Sets the control's fore/back color and caption based on the current value.
        /// </summary>
        private void SetValueProperties()
        {
            // Caption, BackColor and ForeColor are first taken from the set that Value selects,
            // before the connection check.
            if (Value)
            {
                BackColor = OnBackColor;
                ForeColor = OnForeColor;
                Caption = OnCaption;
            }
            else
            {
                BackColor = OffBackColor;
                ForeColor = OffForeColor;
                Caption = OffCaption;
            }
            // The disconnected state overrides only the caption and back colour; ForeColor keeps
            // the On or Off fore colour just assigned. For example, with Value true and no
            // adaptor, ForeColor is OnForeColor while the text reads NoData on grey.
            if (!IsConnected)
            {
                Caption = NoData;
                BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first. The adaptor is then disposed and cleared through the
            // setter, which detaches this control's handlers.
            base.Dispose(disposing);

            if (this.ChannelAdaptor != null)
            {
                this.ChannelAdaptor.Dispose();
                this.ChannelAdaptor = null;
            }
        }

        /// <summary>
        /// Automatically sets this control's labels based on values defined in a channel adaptor.  This can happen when the adaptor is initialized, or when the Auto Set property is changed.
        /// </summary>
        /// <param name="b"></param>
        protected override void SetAutomaticProperties(bool b)
        {
            // The flag passed on is AutomaticallySetRelatedProperties rather than b, and it is
            // false whenever no adaptor is assigned.
            if (this.ChannelAdaptor != null)
            {
                // The adaptor's LabelOn and LabelOff supply the values for OnCaption and
                // OffCaption.
                SetAutomaticProperty("OnCaption", this.ChannelAdaptor.LabelOn, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffCaption", this.ChannelAdaptor.LabelOff, AutomaticallySetRelatedProperties);
            }
            else
            {
                // With no adaptor, null is passed for both captions.
                SetAutomaticProperty("OnCaption", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffCaption", null, AutomaticallySetRelatedProperties);
                
            }
        }
        #region Channel Adaptor
        /// <summary>
        /// Gets or sets the channel adaptor used bind the control's data source.
        /// </summary>
        /// <value>The current channel adaptor.</value>
        [Category("Status"), Description("Assigns a specific status condition to this control."), DisplayName("Channel Adaptor"), DefaultValue(null)]
        public virtual StatusChannelAdaptor ChannelAdaptor
        {
            get
            {
                return m_adaptor;
            }

            set
            {
                // Handlers leave the old adaptor before the field changes, so events from a
                // replaced adaptor no longer reach this control. Assigning the same adaptor again
                // removes and re-adds each handler, leaving a single subscription.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= new System.EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged -= new System.EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged -= new System.EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged -= new System.EventHandler(m_adaptor_SourceAppearanceChanged);
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += new System.EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged += new System.EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged += new System.EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged += new System.EventHandler(m_adaptor_SourceAppearanceChanged);
                }

                // Resolving also reapplies the automatic captions, or calls
                // SetAutomaticProperties(false) when the new value is null.
                ResolveAdaptor();
                InvalidateEx();
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to automatically set related properties from the channel adaptor.
        /// </summary>
        /// <value>True to automatically set related properties, false to allow them to be set manually.</value>
        [Category("Adaptor"), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."), DisplayName("Automatically Set Related Properties"), DefaultValue(false)]
        public bool AutomaticallySetRelatedProperties
        {
            get
            {
                // Derived from the adaptor rather than stored here, so it reads false with no
                // adaptor, which matches DefaultValue(false).
                return m_adaptor != null && m_adaptor.AutoSetProperties;
            }
            set
            {
                // With no adaptor there is nothing to hold the value, so the assignment is
                // dropped.
                if (m_adaptor != null)
                {
                    m_adaptor.AutoSetProperties = value;
                    // ResolveAdaptor passes the updated AutoSetProperties on to
                    // SetAutomaticProperties, so the captions are reassigned at once.
                    ResolveAdaptor();
                    InvalidateEx();
                }
            }
        }

        protected override void OnEndInit()
        {
            base.OnEndInit();
            // ResolveAdaptor does nothing while IsInitializing is true, so an adaptor assigned
            // during initialization is resolved here, provided IsInitializing has been cleared by
            // then.
            ResolveAdaptor();
        }

        protected override void DrawCaption(System.Drawing.Graphics graphics)
        {
            // Draws Caption while disconnected; otherwise OnCaption or OffCaption as chosen by
            // Value, across the full control size.
            Size s = this.Size;
            Rectangle region = new Rectangle(new Point(0, 0), s);
            // ForeColor is used in all three cases and holds whatever SetValueProperties or the
            // fore colour setters last assigned.
            if (!IsConnected)
                CustomViewComponentBase.DrawAlignedString(graphics, this.Caption, Font, ForeColor, region, 0, CaptionAlignment);
            else if (Value)
                CustomViewComponentBase.DrawAlignedString(graphics, this.OnCaption, Font, ForeColor, region, 0, CaptionAlignment);
            else
                CustomViewComponentBase.DrawAlignedString(graphics, this.OffCaption, Font, ForeColor, region, 0, CaptionAlignment);
        }

        private void ResolveAdaptor()
        {
            // Both branches are skipped during initialization. Outside it, a missing adaptor still
            // leads to SetAutomaticProperties(false).
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);
        }

        private void m_adaptor_DataChanged(object sender, System.EventArgs e)
        {
            // Events that arrive after disposal has begun are dropped before any property is
            // touched.
            if (this.IsDisposed || this.Disposing) return;
            // BeginInvoke queues this same handler onto the control's thread and returns. When a
            // handle exists, the rest of the method therefore runs only on that thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }
            // InvokeRequired is false while no window handle exists, so this may run on the thread
            // that raised the event. The field is stored and SetValueProperties reapplies BackColor,
            // ForeColor and Caption then, but InvalidateEx doesn't run.
            if (!this.IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                {
                    m_value = m_adaptor.Value;
                    SetValueProperties();
                }
                return;
            }
            // The normal path: the Value setter reapplies the On or Off set and repaints.
            if (m_adaptor != null)
                this.Value = m_adaptor.Value;
        }

        private void m_adaptor_ConnectionStateChanged(object sender, System.EventArgs e)
        {
            // Passed to OnConnectionStateChanged without touching Value or the On/Off appearance
            // here.
            OnConnectionStateChanged();
        }

        private void m_adaptor_BindingChanged(object sender, System.EventArgs e)
        {
            // A binding change re-resolves the adaptor, which also reapplies the automatic
            // captions.
            ResolveAdaptor();
        }

        private void m_adaptor_SourceAppearanceChanged(object sender, System.EventArgs e)
        {
            // Passes on the adaptor's AutoSetProperties. This handler is attached only while
            // m_adaptor is the adaptor raising it.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }
     }
}
