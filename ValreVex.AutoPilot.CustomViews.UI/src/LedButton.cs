using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.CustomViews;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Holds the parameters necessary to create an LedButton.
    /// </summary>
    public class LedButtonData : CommandButtonData
    {
        /// <summary>
        /// Value = On status flag.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Color representing On status.
        /// </summary>
        public Color OnColor { get; set; }

        /// <summary>
        /// Color representing Off status.
        /// </summary>
        public Color OffColor { get; set; }

        /// <summary>
        /// Off color automatically gets set to dim shade of On color.
        /// </summary>
        public bool AutoOffColor { get; set; }

        /// <summary>
        /// Position of LED relative to caption.
        /// </summary>
        public RelativePosition LedPosition { get; set; }

        /// <summary>
        /// Size, in pixels, of LED extent perpendicular to the ButtonPosition.
        /// </summary>
        public int LedSize { get; set; }

        /// <summary>
        /// Pixel margin between LED and caption.
        /// </summary>
        public int LedMargin { get; set; }

        /// <summary>
        /// 3D edge style of LED.
        /// </summary>
        public CVBorderStyle LedBorder { get; set; }

        /// <summary>
        /// If you need to bind this button to a status.
        /// </summary>
        public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
    }

    /// <summary>
    /// Command Button with an LED above, below, or to the right.
    /// </summary>
    /// <remarks> Unlike the other "Button with LED" classes, this one can be easily configured for relative position and
    /// margin.  This is just an example implementation of a button with a merged LED.  If you need a turbo version, 
    /// I suggest you start here.
    /// </remarks>
    [HidePropertyAttribute("Image")]
    [HidePropertyAttribute("ImageAlign")]
    [HidePropertyAttribute("IsLedMuted")]
    [HidePropertyAttribute("IsLedConnected")]
    [HidePropertyAttribute("FlatStyle")]
    [System.Drawing.ToolboxBitmap(typeof(LedButton), "ToolboxIcons.LedButton.ico")]
    [ToolboxName("LED Button")]
    public class LedButton : CommandButton, ISupportsStatusChannelAdaptor
    {
        #region FlatStyle
        /// <summary>Computes the default value for the <see cref="FlatStyle"/> property.</summary>
        /// <returns>The default value for the <see cref="FlatStyle"/> property.</returns>
        public override FlatStyle GetDefaultFlatStyle()
        {
            // Standard flat style keeps the hosted button's own painting, and the LED and caption
            // are drawn over it.
            return FlatStyle.Standard;
        }
        #endregion

        #region DefaultSize
        /// <summary>
        /// Specifies the default size of the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(72, 32); }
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
            get { return m_value; }
            set
            {
                m_value = value;
                InvalidateEx();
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
            return false;
        }
        #endregion


        #region Caption

        private string m_caption;

        /// <summary>
        /// The text shown as the button's caption.
        /// </summary>
        public override string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                InvalidateEx();
            }
        }
        #endregion

        #region CaptionAlign
        ContentAlignment m_captionAlign;

        /// <summary>
        /// Alignment of the caption.
        /// </summary>
        public override ContentAlignment CaptionAlign
        {
            get { return m_captionAlign; }
            set
            {
                m_captionAlign = value;
                InvalidateEx();
            }
        }
        #endregion

        #region CaptionFont
        private Font m_captionFont;
        /// <summary>
        /// Font of the caption.
        /// </summary>
        public override Font CaptionFont
        {
            get { return GetScaledFont(m_captionFont); }
            set
            {
                m_captionFont = SetScaledFont(value);

                InvalidateEx();
            }
        }
        #endregion

        #region OnColor
        Color m_onColor;

        /// <summary>
        /// Color of the LED when the condition is on.
        /// </summary>
        [Category("LED")]
        [Description("The color of the LED when the value is True (On).  This is read-only if the Automatically Set " +
            "Related Properties is true.")]
        [DisplayName("On Color")]
        [ReadOnly(false)]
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
                // Same rule as in LedBase: with AutoOffColor on, the off colour is always a third
                // of OnColor.
                if (AutoOffColor)
                    return LedBase.DimColor(OnColor);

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
            return ((!AutoOffColor) && (OffColor != GetDefaultOffColor()));
        }

        #endregion

        #region AutoOffColor
        bool m_autoOffColor;

        /// <summary>
        /// Does the <see cref="OffColor"/> automatically track the <see cref="OnColor"/> property.
        /// </summary>
        [Category("LED")]
        [Description("Automatically sets the off color to a dim shade of the on color.")]
        [DisplayName("Auto Off Color")]
        public virtual bool AutoOffColor
        {
            get { return m_autoOffColor; }
            set 
            {
                m_autoOffColor = value;
                if (value)
                    m_offColor = LedBase.DimColor(OnColor);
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

        #region LedPosition

        private RelativePosition m_ledPosition;

        /// <summary>
        /// Where to show the LED relative to the button.
        /// </summary>
        [Category("LED")]
        [Description("The position of the LED relative to the caption.")]
        [DisplayName("LED Position")]
        public virtual RelativePosition LedPosition
        {
            get { return m_ledPosition; }
            set
            {
                m_ledPosition = value;
                InvalidateEx();
            }
        }

        /// <summary>Computes the default value for the <see cref="LedPosition"/> property.</summary>
        /// <returns>The default value for the <see cref="LedPosition"/> property.</returns>
        public virtual RelativePosition GetDefaultLedPosition()
        {
            return RelativePosition.Below;
        }

        /// <summary>Resets the <see cref="LedPosition"/> property to its default value.</summary>
        public virtual void ResetLedPosition()
        {
            LedPosition = GetDefaultLedPosition();
        }

        /// <summary>Determines whether the <see cref="LedPosition"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="LedPosition"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeLedPosition()
        {
            return !(LedPosition == GetDefaultLedPosition());
        }
        #endregion

        #region LedSize

        private int m_ledSize;

        /// <summary>
        /// The (horizontal) LED Diameter 
        /// </summary>
        [Category("LED")]
        [Description("The size of the LED in pixels.")]
        [DisplayName("LED Size")]
        public virtual int LedSize
        {
            get { return GetScaledValue(m_ledSize); }
            set
            {
                // The setter stores the unscaled equivalent, so reading it back returns the scaled
                // value that was set.
                m_ledSize = SetScaledValue(value);
                InvalidateEx();
            }
        }

        /// <summary>Computes the default value for the <see cref="LedSize"/> property.</summary>
        /// <returns>The default value for the <see cref="LedSize"/> property.</returns>
        public virtual int GetDefaultLedSize()
        {
            return 8;
        }

        /// <summary>Resets the <see cref="LedSize"/> property to its default value.</summary>
        public virtual void ResetLedSize()
        {
            LedSize = GetDefaultLedSize();
        }

        /// <summary>Determines whether the <see cref="LedSize"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="LedSize"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeLedSize()
        {
            return !(LedSize == GetDefaultLedSize());
        }
        #endregion

        #region LedMargin

        private int m_ledMargin;

        /// <summary>
        /// Margin to add between the Caption and the LED
        /// </summary>
        [Category("LED")]
        [Description("The number of pixels between the caption and the LED.")]
        [DisplayName("LED Margin")]
        public virtual int LedMargin
        {
            get { return GetScaledValue(m_ledMargin); }
            set
            {
                m_ledMargin = SetScaledValue(value);
                InvalidateEx();
            }
        }

        /// <summary>Computes the default value for the <see cref="LedMargin"/> property.</summary>
        /// <returns>The default value for the <see cref="LedMargin"/> property.</returns>
        public virtual int GetDefaultLedMargin()
        {
            return 4;
        }

        /// <summary>Resets the <see cref="LedMargin"/> property to its default value.</summary>
        public virtual void ResetLedMarin()
        {
            LedMargin = GetDefaultLedMargin();
        }

        /// <summary>Determines whether the <see cref="LedMargin"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="LedMargin"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeLedMargin()
        {
            return !(LedMargin == GetDefaultLedMargin());
        }
        #endregion
 
        #region LedBorder

        private CVBorderStyle m_ledBorder;

        /// <summary>
        /// Border for the LED
        /// </summary>
        [Category("LED")]
        [Description("The type of border drawn around the LED.")]
        [DisplayName("LED Border")]
        public virtual CVBorderStyle LedBorder
        {
            get { return m_ledBorder; }
            set
            {
                m_ledBorder = value;
                InvalidateEx();
            }
        }

        /// <summary>Computes the default value for the <see cref="LedBorder"/> property.</summary>
        /// <returns>The default value for the <see cref="LedBorder"/> property.</returns>
        public virtual CVBorderStyle GetDefaultLedBorder()
        {
            return CVBorderStyle.Fixed3D;
        }

        /// <summary>Resets the <see cref="LedBorder"/> property to its default value.</summary>
        public virtual void ResetLedBorder()
        {
            LedBorder = GetDefaultLedBorder();
        }

        /// <summary>Determines whether the <see cref="LedBorder"/> property should be persisted.</summary>
        /// <returns>true if the <see cref="LedBorder"/> property should be persisted; otherwise, false.</returns>
        public virtual bool ShouldSerializeLedBorder()
        {
            return !(LedBorder == GetDefaultLedBorder());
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
                // The button counts as connected only when the command side also allows the
                // command; the LED's own state is in IsLedConnected.
                return base.IsConnected && CommandAdaptor != null && CommandAdaptor.CommandAllowed;
            }
        }

        /// <summary>
        /// Provides the connected condition of the LED portion of this control.
        /// </summary>
        public bool IsLedConnected
        {
            get
            {
                return ((m_adaptor != null) &&
                        (m_adaptor.IsConnected));
            }
        }
        #endregion

        #region IsMuted

        /// <summary>
        /// Provides the muted condition of the LED portion of this control.
        /// </summary>
        public bool IsLedMuted
        {
            get
            {
                return ((m_adaptor != null) &&
                        (m_adaptor.IsMuted));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LedButton()
            : base()
        {
            // As in LedBase, OnColor must be set before AutoOffColor so the dimmed off colour is
            // based on Lime.
            ResetValue();
            ResetOnColor();
            ResetOffColor();

            ResetAutoOffColor();

            ResetLedPosition();
            ResetLedSize();
            ResetLedMarin();
            ResetLedBorder();

            // The LED and caption are drawn in the inner button's Paint event, so they are redrawn
            // whenever that button repaints.
            MyButton.Paint += this.MyButton_Paint;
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
        public new bool AutomaticallySetRelatedProperties
        {
            // The new modifier hides the base property; callers that go through the base type read
            // the base value, not the adaptor flag.
            get { if (m_adaptor != null) return m_adaptor.AutoSetProperties; else return false; }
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
            // Unlike LedBase, nothing is applied automatically while initializing.
            if ((m_adaptor != null) &&
                (!IsInitializing))
            {
                m_adaptor.Resolve(this);

                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);
        }
        #endregion

        #region m_adaptor_DataChanged
        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
                return;

            if (InvokeRequired)
            {
                // Adaptor data events may come from a worker thread, so the handler re-posts
                // itself to the UI thread.
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), new object[] { sender, e });
                return;
            }

            if (!IsHandleCreated || FindForm() == null || !FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                {
                    // Before handles exist, only the field is updated, without a repaint; the next
                    // paint picks the value up.
                    m_value = m_adaptor.Value;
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
            // There is no null check here; this relies on the adaptor being detached before it can
            // raise events.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }
        #endregion

        #endregion

        #region InvalidateEx
        /// <summary>
        /// Provides data Thread-Safe refreshing of the rectangular representation of the client
        /// area, including the additional graphics.
        /// </summary>
        protected override void InvalidateEx()
        {
            if (IsDisposed || Disposing)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(InvalidateEx));
                return;
            }

            // Without window handles, neither BeginInvoke nor a refresh is possible, so the call
            // is dropped.
            if ((!IsHandleCreated) || (FindForm() == null) || (!FindForm().IsHandleCreated))
                return;

            if (MyButton != null)
            {
                if (MyButton.IsDisposed || MyButton.Disposing || !MyButton.IsHandleCreated)
                    return;

                if (MyButton.InvokeRequired)
                {
                    // The outer control and the inner button can belong to different threads; the
                    // call is re-posted through the outer control.
                    BeginInvoke(new MethodInvoker(InvalidateEx));
                    return;
                }

                base.InvalidateEx();

                // Refresh repaints synchronously, which raises MyButton_Paint so the LED is
                // redrawn.
                MyButton.Refresh();
            }
        }

        #endregion
        #region Dispose
        /// <summary>
        /// Disposes of the LED button resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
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
            // The base sets command-related properties first; the LED colours and caption below
            // are applied after it.
            base.SetAutomaticProperties(b);

            if (ChannelAdaptor != null)
            {
                // Set the LED properties.
                SetAutomaticProperty("OnColor", ChannelAdaptor.ColorOn, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffColor", ChannelAdaptor.ColorOff,
                            AutomaticallySetRelatedProperties);
            }
            else
            {
                SetAutomaticProperty("OnColor", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("OffColor", null, AutomaticallySetRelatedProperties);
            }

            // Set the caption text.
            if (CommandAdaptor != null)
            {
                // The caption follows the command-side flag, not the LED adaptor's flag.
                SetAutomaticProperty("Caption", CommandAdaptor.CommandText, 
                                     AutomaticallySetRelatedCommandProperties);
            }
            else
            {
                SetAutomaticProperty("Caption", null, 
                                     AutomaticallySetRelatedCommandProperties);
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// When the host button is painted, we do additional painting to include the LED.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void MyButton_Paint(object sender, PaintEventArgs e)
        {
            // compute the client areas for the Caption and LED.
            Rectangle captionRect = new Rectangle(0, 0, 0, 0);
            Rectangle ledRect = new Rectangle(0, 0, 0, 0);
            // This is the space taken along one axis by the LED plus one margin. With the defaults
            // (size 8, margin 4) it is 12 pixels.
            int offset = LedSize + LedMargin;
            switch (LedPosition)
            {
                case RelativePosition.Above:
                    // For Above, the caption starts 12 pixels down by default and the LED is inset
                    // by the margin on three sides.
                    captionRect = new Rectangle(0, offset,
                                                Width, Height - offset);
                    ledRect = new Rectangle(LedMargin, LedMargin,
                            Width - (LedMargin * 2), LedSize);
                    break;

                case RelativePosition.Below:
                    captionRect = new Rectangle(0, 0, Width, Height - offset);
                    // For Below, the LED top sits at the caption's bottom edge, with no margin
                    // between them. With the default 72x32 size it is 8 pixels tall, from y 20 to
                    // 28.
                    ledRect = new Rectangle(LedMargin, captionRect.Height,
                                            Width - (LedMargin * 2), LedSize);
                    break;

                case RelativePosition.Left:
                    // For Left and Right, LedSize is the LED's width and its height spans the
                    // control minus both margins.
                    captionRect = new Rectangle(offset, 0, Width - offset, Height);
                    ledRect = new Rectangle(LedMargin, LedMargin, LedSize,
                                            Height - (LedMargin * 2));
                    break;

                case RelativePosition.Right:
                    captionRect = new Rectangle(0, 0, Width - offset, Height);
                    ledRect = new Rectangle(captionRect.Width, LedMargin, LedSize,
                                            Height - (LedMargin * 2));
                    break;
            }

            // Retrieve the LED's paint color based on the value.
            Color c = (Value ? OnColor : OffColor);

            // Create a Brush for painting the LED..
            using (SolidBrush b = new SolidBrush(AdjustColor(c, IsLedConnected, IsLedMuted)))
            {
                e.Graphics.FillRectangle(b, ledRect);
            }

            // Draw the LED's border (if any).
            DrawBorder(LedBorder, ledRect, e.Graphics);

            // Draw the caption.
            DrawCaption(e, captionRect);
        }

        /// <summary>
        /// Draws the caption; it is drawn etched when the control is not connected at run time.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="caption"></param>
        protected virtual void DrawCaption(PaintEventArgs e, Rectangle caption)
        {
            // In design mode the caption is always drawn normally, so the layout is visible
            // without a live connection.
            if (DesignMode || IsConnected)  // Design mode or connected
                CustomViewComponentBase.DrawAlignedString(e.Graphics, Caption, CaptionFont, ForeColor, caption, 0, CaptionAlign);
            else  // Not connected in run mode
                CustomViewComponentBase.DrawAlignedEtchedString(e.Graphics, Caption, CaptionFont, caption, 0, CaptionAlign);
        }
        #endregion
    }
}
