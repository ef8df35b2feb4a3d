/*
 * A Windows Forms base control that custom view components derive from, handling double-buffered
 * user painting, designer-visible appearance and click-action properties, scaling, channel binding
 * and drawing helpers. Each property follows the GetDefault/Reset/ShouldSerialize pattern so the
 * designer can restore defaults and write only changed values. Sizes and fonts are scaled by the
 * control's own MyScale and, outside design mode, by the scaling factor of the nearest enclosing
 * Viewer. A command adaptor is executed on click, and a status adaptor decides visibility; colors
 * fade to grey when the control is disconnected, muted, disabled or forced to dim. BeginInit sets
 * a flag that defers scaling and command-adaptor resolution until EndInit, and properties set
 * automatically are marked read-only for this instance alone through its own type description
 * provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.Core.UI.Design;
using Infragistics.Win.UltraWinTree;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// The base class for all components.
    /// </summary>
    [HideProperty("AccessibleDescription")]
    [HideProperty("AccessibleName")]
    [HideProperty("AccessibleRole")]
    [HideProperty("Cursor")]
    [HideProperty("RightToLeft")]
    [HideProperty("Text")]
    [HideProperty("AllowDrop")]
    [HideProperty("ContextMenu")]
    [HideProperty("Enabled")]
    [HideProperty("ImeMode")]
    [HideProperty("TabIndex")]
    [HideProperty("TabStop")]
    [HideProperty("DataBindings")]
    [HideProperty("Tag")]
    [HideProperty("CausesValidation")]
    [HideProperty("IndicateState")]
    [HideProperty("BackgroundImage")]
    [HideProperty("BackgroundImageLayout")]
    [HideProperty("Visible")]
    [HideProperty("Anchor")]
    [HideProperty("ContextMenuStrip")]
    [HideProperty("UseWaitCursor")]
    [HideProperty("MaximumSize")]
    [HideProperty("MinimumSize")]
    [HideProperty("Padding")]
    [HideProperty("Margin")]
    [HideProperty("ControlId")]
    [HideProperty("BaseSize")]
    public abstract class CustomViewComponentBase : EditorControl, System.ComponentModel.ISupportInitialize, ISupportsCommandAdaptor
    {
        /// <summary>
        /// Occurs after a property value is set by the component itself.
        /// </summary>
        public event EventHandler<AutomaticPropertySetEventArgs> AutomaticPropertySet;

        /// <summary>
        /// The default "no data" string used to fill the text areas when not connected to a channel.
        /// </summary>
        public const string NoData = "No Data";
        /// <summary>
        /// Arc angles in degrees, measured clockwise from the positive x-axis as Graphics.DrawArc
        /// expects. Starting at 315 (upper right) and sweeping 180 runs through 0 and 90 to 135
        /// (lower left), so the arc covers the lower-right half of the ellipse.
        /// </summary>
        private const float RoundBorderStartAngle = 315;
        private const float RoundBorderRangeDegrees = 180;
        /// <summary>
        /// The reflection arc runs from 210 to 240 degrees, a short stroke on the upper-left of the
        /// ellipse.
        /// </summary>
        private const float ReflectionStartAngle = 210;
        private const float ReflectionRangeDegrees = 30;
        /// <summary>
        /// Fraction of the area's width inset from every side before the reflection arc is drawn; a
        /// 50-pixel-wide area is inset by 10, leaving a 30-pixel arc rectangle.
        /// </summary>
        private const float ReflectionShrinkFactor = .2f;
        /// <summary>
        /// Luma weights used to turn a color into grey; pure red (255,0,0) becomes intensity 76,
        /// because 255 times 0.30 is 76.5, truncated.
        /// </summary>
        private const float RedDim = .30F;
        private const float GreenDim = .59F;
        private const float BlueDim = .11F;

        #region Private fields

        /// <summary>
        /// Scale factor for scaling the control.
        /// </summary>
        private float m_scale = 1.0f;
        /// <summary>
        /// Protected so subclasses can read it directly; writes through BorderStyle also repaint.
        /// </summary>
        protected CVBorderStyle m_borderStyle;
        private bool m_antiAliased;
        private bool m_indicateState;
        /// <summary>
        /// True between BeginInit and EndInit; while set, MyScale does not resize, the scaled-value
        /// and font helpers skip or reverse scaling, and the command adaptor is not resolved.
        /// </summary>
        private bool m_initializing;

        /// <summary>
        /// Subscribed to through the CommandAdaptor setter, which detaches the old instance's
        /// handlers before attaching the new one's.
        /// </summary>
        private CommandChannelAdaptor m_commandAdaptor;
        private bool m_requireCtrlClick;
        private string m_verificationMessage;
        private string m_comment;
        private bool m_isMuted;
        private bool m_forceDim;
        private StatusVisibility m_visibility;
        private StatusChannelAdaptor m_visibilityAdaptor;
        private Font m_font;
        /// <summary>
        /// Created on the first SetReadOnlyProperty call and registered for this instance only;
        /// stays null until then.
        /// </summary>
        private ReadOnlyPropertiesProvider m_readOnlyProvider;

        #endregion

        protected CustomViewComponentBase()
            : base()
        {
            // Reading Handle creates the window handle if there is none yet, so the control has
            // one before styles and properties are applied; BeginInvoke in HandleVisibility needs
            // a handle.
            IntPtr handle = Handle;
            // With UserPaint and AllPaintingInWmPaint, background erasing is skipped and OnPaint
            // draws everything; DoubleBuffer renders off-screen to stop flicker, and ResizeRedraw
            // repaints the whole control on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Each instance gets a fresh identifier at construction.
            ControlId = Guid.NewGuid();

            // Each reset runs the property's setter with its virtual default, which also
            // invalidates; virtual calls here reach subclass overrides before the subclass
            // constructor body has run.
            ResetBackColor();
            ResetForeColor();
            ResetBorderStyle();
            ResetAntiAliased();
            ResetIndicateState();
            ResetRequireCtrlClick();
            ResetVerificationMessage();
            ResetComment();
            // m_initializing is still false here, so the MyScale setter rescales Size by the ratio
            // of old to new scale, which at construction is 1 to 1.
            ResetMyScale();

            // Applied after the scale reset so the default size is not rescaled again.
            Size = DefaultSize;

            TabStop = false;

            // Visibility depends on the parent chain (IsDesignerHosted walks it), so it is
            // rechecked whenever the control is re-parented.
            ParentChanged += CustomViewComponentBase_ParentChanged;
        }

        void CustomViewComponentBase_ParentChanged(object sender, EventArgs e) {
            HandleVisibility();
        }

        /// <summary>
        /// Returns the enclosing Viewer's ScalingFactor, or 1 when the control sits under no
        /// Viewer, so callers can always multiply by it.
        /// </summary>
        protected float GetViewPortScalingFactor()
        {
            Viewer viewer = FindViewer();
            if(viewer == null)
            {
                return 1.0f;
            }
            return viewer.ScalingFactor;
        }

        /// <summary>
        /// Walks up the ancestors starting with this control's parent and returns the nearest one
        /// that is a Viewer; the control itself is never returned, and null means no Viewer was
        /// found.
        /// </summary>
        protected Viewer FindViewer() {
            for(Control testCtl = this; testCtl.Parent != null; testCtl = testCtl.Parent)
            {
                if(testCtl.Parent is Viewer) {
                    return testCtl.Parent as Viewer;
                }
            }
            return null;
        }

        #region Scale and Size

        /// <summary>
        /// The unscaled size: Size divided by MyScale. With Size 150x60 and MyScale 1.5 it reports
        /// 100x40; setting 100.7 wide at scale 1.5 gives 151.05, truncated to 151. The viewport
        /// factor is not involved.
        /// </summary>
        public virtual SizeF BaseSize {
            get {
                SizeF s = new SizeF();
                s.Width = Size.Width / MyScale;
                s.Height = Size.Height / MyScale;
                return s;
            }
            set
            {
                Size s = new Size();
                s.Width = (int) (value.Width * MyScale);
                s.Height = (int) (value.Height * MyScale);
                Size = s;
            }
        }

        /// <summary>
        /// The scale factor for sizing the control.
        /// </summary>
        [Category("Appearance")]
        [Description("Scale the control by an amount.")]
        [DisplayName("Scale")]
        public virtual float MyScale
        {
            get 
            {
                return m_scale;
            }
            set 
            {
                // Zero and negative scales are silently ignored, which keeps the divisions by
                // MyScale in BaseSize and the size math below from dividing by zero.
                if (value <= 0.0f)
                {
                    return;
                }
                // The old scale is kept so the unscaled size can be recovered before applying the
                // new one.
                float oldScale = m_scale;
                m_scale = value;
                // resize the control only if it's not initializing
                if (!IsInitializing) {
                    // Example: Size 100x40 going from scale 1 to 1.5 gives 150x60. Results are
                    // truncated, so repeated changes can lose a pixel. During initialization only
                    // m_scale changes and Size is left as loaded.
                    float width = Size.Width / oldScale;
                    float height = Size.Height / oldScale;
                    Size s = new Size((int)(width * m_scale), (int)(height * m_scale));
                    Size = s;
                    InvalidateEx();
                }
            }
        }

        /// <summary>
        /// The designer finds ResetMyScale and ShouldSerializeMyScale by name: the first restores
        /// this default, the second decides whether the value is written out.
        /// </summary>
        public virtual float GetDefaultMyScale()
        {
            return 1.0f;
        }

        public virtual void ResetMyScale()
        {
            this.MyScale = GetDefaultMyScale();
        }

        public virtual bool ShouldSerializeMyScale()
        {
            return (MyScale != GetDefaultMyScale());
        }

        /// <summary>
        /// Converts an unscaled value to pixels. During initialization it is returned unchanged; in
        /// design mode (or with OverrideDesignMode) only MyScale applies; at runtime the viewer
        /// factor also applies, so 10 at MyScale 1.5 under a viewer factor of 2 becomes 30.
        /// </summary>
        protected int GetScaledValue(int value)
        {
            if (IsInitializing)
            {
                return value;
            }
            if (DesignMode || OverrideDesignMode)
            {
                return (int)(value * this.MyScale);
            }
            else
            {
                return (int)(value * GetViewPortScalingFactor() * this.MyScale);
            }
        }

        /// <summary>
        /// Inverse of GetScaledValue under the same three cases: 30 at MyScale 1.5 with viewer
        /// factor 2 becomes 10. Both directions truncate, so a round trip can come back one lower.
        /// </summary>
        protected int SetScaledValue(int value)
        {
            if (IsInitializing)
            {
                return value;
            }
            if (DesignMode || OverrideDesignMode)
            {
                return (int)(value / this.MyScale);
            }
            else
            {
                return (int)(value / GetViewPortScalingFactor() / this.MyScale);
            }
        }

        #endregion

        #region Font

        /// <summary>
        /// The getter builds a new scaled Font from the stored base font on each call. In design
        /// mode the setter divides by MyScale before storing, so the getter's scaling does not
        /// compound: at MyScale 2, setting 16pt stores 8pt and reading back gives 16pt. At runtime
        /// the font is stored as given and the getter scales it up.
        /// </summary>
        public override Font Font
        {
            get
            {
                return GetScaledFont(base.Font);
            }
            set
            {
                m_font = SetScaledFont(value);
                base.Font = SetScaledFont(value);
            }
        }

        public bool ShouldSerializeControlID() 
        {
            return false;
        }

        #endregion

        #region Custom Properties

        /// <summary>
        /// In the base class IsConnected is always true, so only IsMuted or a disabled control dim
        /// here until a subclass overrides IsConnected.
        /// </summary>
        private bool LocallyDimmed
        {
            get
            {
                return (this.IndicateState && !this.IsConnected) || IsMuted || (this.Enabled == false);
            }
        }

        /// <summary>
        /// Matches the condition AdjustColor(Color) uses, letting callers know in advance whether
        /// colors will be turned grey.
        /// </summary>
        public virtual bool WillAdjustColor
        {
            get
            {
                return !DesignMode && (LocallyDimmed || ForceDim);
            }
        }

        #endregion

        #region Renamed Properties

        /// <summary>
        /// A descriptive comment for this control.
        /// </summary>
        [Category("Appearance")]
        [Description("This field can be used to describe what this item is used for.")]
        public virtual string Comment
        {
            // Plain storage; changing it neither repaints nor affects behaviour in this class.
            get
            {
                return m_comment;
            }
            set
            {
                m_comment = value;
            }
        }

        public virtual string GetDefaultComment()
        {
            return "";
        }

        public virtual void ResetComment()
        {
            this.Comment = GetDefaultComment();
        }

        public virtual bool ShouldSerializeComment()
        {
            return (Comment != GetDefaultComment());
        }

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.BackColor"/>
        /// </summary>
        [DisplayName("Background Color")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Control.DefaultBackColor is the system control color; subclasses can override this to
        /// change what Reset and ShouldSerialize compare against.
        /// </summary>
        public virtual Color GetDefaultBackColor()
        {
            return Control.DefaultBackColor;
        }

        /// <summary>
        /// Overrides Control's reset so the virtual default above is used and the setter repaints.
        /// </summary>
        public override void ResetBackColor()
        {
            this.BackColor = GetDefaultBackColor();
        }

        public virtual bool ShouldSerializeBackColor()
        {
            return (BackColor != GetDefaultBackColor());
        }



        /// <summary>
        /// <see cref="System.Windows.Forms.Control.ForeColor"/>
        /// </summary>
        [DisplayName("Foreground Color")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Repaints through InvalidateEx so subclasses that extend the repaint hook are
                // included.
                base.ForeColor = value;
                InvalidateEx();
            }
        }

        public virtual Color GetDefaultForeColor()
        {
            return Control.DefaultForeColor;
        }

        public override void ResetForeColor()
        {
            this.ForeColor = GetDefaultForeColor();
        }

        public virtual bool ShouldSerializeForeColor()
        {
            return (ForeColor != GetDefaultForeColor());
        }


        #endregion

        #region BorderStyle

        /// <summary>
        /// The style of borders around the control.
        /// </summary>
        [Category("Appearance")]
        [Description("The type of border drawn around the control.")]
        [DisplayName("Border Style")]
        public virtual CVBorderStyle BorderStyle
        {
            get
            {
                return m_borderStyle;
            }
            set
            {
                m_borderStyle = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Sunken is the default, which BorderMargin turns into the standard single border width.
        /// </summary>
        public virtual CVBorderStyle GetDefaultBorderStyle()
        {
            return CVBorderStyle.Sunken;
        }

        public virtual void ResetBorderStyle()
        {
            this.BorderStyle = GetDefaultBorderStyle();
        }

        public virtual bool ShouldSerializeBorderStyle()
        {
            return (this.BorderStyle != GetDefaultBorderStyle());
        }

        #endregion

        #region AntiAliased

        /// <summary>
        /// Blends colors at the pixel level to remove angled edges.
        /// </summary>
        [Category("Appearance")]
        [Description("Blends colors for a smoother appearance.")]
        [DisplayName("Anti Aliased")]
        public virtual bool AntiAliased
        {
            get
            {
                return m_antiAliased;
            }
            set
            {
                m_antiAliased = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// On by default; OnPaint reads it to pick the smoothing mode.
        /// </summary>
        public virtual bool GetDefaultAntiAliased()
        {
            return true;
        }

        public virtual void ResetAntiAliased()
        {
            this.AntiAliased = GetDefaultAntiAliased();
        }

        public virtual bool ShouldSerializeAntiAliased()
        {
            return (AntiAliased != GetDefaultAntiAliased());
        }

        #endregion

        #region IndicateState

        /// <summary>
        /// When the control is not connected to a data source, draw in a 'cancelled' style.
        /// </summary>
        [Category("Appearance")]
        [Description("Shows the control as disabled when not connected to a data source.")]
        [DisplayName("Indicate State")]
        public virtual bool IndicateState
        {
            get
            {
                return m_indicateState;
            }
            set
            {
                m_indicateState = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// On by default, so a subclass that reports IsConnected false is drawn dimmed unless this
        /// is turned off.
        /// </summary>
        public virtual bool GetDefaultIndicateState()
        {
            return true;
        }

        public virtual void ResetIndicateState()
        {
            this.IndicateState = GetDefaultIndicateState();
        }

        public virtual bool ShouldSerializeIndicateState()
        {
            return (this.IndicateState != GetDefaultIndicateState());
        }

        #endregion

        #region Command Adapator

        /// <summary>
        /// issues a command if clicked or Enter is pressed while the control is focused
        /// </summary>
        [Category("Click Action")]
        [DefaultValue(null)]
        [Description("Sets the specific command issued when the control is clicked.")]
        [DisplayName("Command Adaptor")]
        public virtual CommandChannelAdaptor CommandAdaptor
        {
            get
            {
                return m_commandAdaptor;
            }
            // Handlers are detached from the old adaptor before the field changes, so a replaced
            // adaptor no longer reaches this control; reassigning the same instance detaches and
            // re-attaches, never doubling the handlers. Null is accepted and simply leaves nothing
            // subscribed.
            set
            {
                // remove old events
                if (m_commandAdaptor != null)
                {
                    m_commandAdaptor.BindingChanged -= m_commandAdaptor_BindingChanged;
                    m_commandAdaptor.ConnectionStateChanged -= m_commandAdaptor_ConnectionStateChanged;
                    m_commandAdaptor.SourceAppearanceChanged -= m_commandAdaptor_SourceAppearanceChanged;
                    m_commandAdaptor.CommandAllowedChanged -= m_commandAdaptor_CommandAllowedChanged;

                }
                // Set value
                m_commandAdaptor = value;
                // add new events
                if (m_commandAdaptor != null)
                {
                    m_commandAdaptor.BindingChanged += m_commandAdaptor_BindingChanged;
                    m_commandAdaptor.ConnectionStateChanged += m_commandAdaptor_ConnectionStateChanged;
                    m_commandAdaptor.SourceAppearanceChanged += m_commandAdaptor_SourceAppearanceChanged;
                    m_commandAdaptor.CommandAllowedChanged += m_commandAdaptor_CommandAllowedChanged;
                }
                // resolve it
                ResolveCommandAdaptor();
                InvalidateEx();
                
            }
        }

        #endregion

        #region RequireCtrlClick


        /// <summary>
        /// Checked in OnClick, which compares ModifierKeys for exact equality with Control, so
        /// Ctrl+Shift+click is refused as well.
        /// </summary>
        [Category("Click Action")]
        [Description("Requires the Control key to be held in while clicking the control to issue the command.")]
        [DisplayName("Require Ctrl+Click")]
        public virtual bool RequireCtrlClick {
            get 
            {
                return m_requireCtrlClick;
            }
            set
            {
                m_requireCtrlClick = value;
                InvalidateEx();
            }
        }

        public virtual bool GetDefaultRequireCtrlClick()
        {
            return false;
        }

        public virtual void ResetRequireCtrlClick()
        {
            this.RequireCtrlClick = GetDefaultRequireCtrlClick();
        }

        public virtual bool ShouldSerializeRequireCtrlClick() {
            return (this.RequireCtrlClick != GetDefaultRequireCtrlClick());
        }

        #endregion

        #region VerificationMessage

        /// <summary>
        /// OnClick reads its Length, so it is expected to be non-null; the empty default means
        /// clicking issues the command without a confirmation prompt.
        /// </summary>
        [Category("Click Action")]
        [Description("The verification message is shown to the user when the control is clicked to confirm that the command should be issued.")]
        [DisplayName("Verification Message")]
        public virtual string VerificationMessage {
            get
            {
                return m_verificationMessage;
            }
            set 
            {
                m_verificationMessage = value;
                InvalidateEx();
            }
        }

        public virtual string GetDefaultVerificationMessage()
        {
            return "";
        }

        public virtual void ResetVerificationMessage()
        {
            this.VerificationMessage = GetDefaultVerificationMessage();
        }


        public virtual bool ShouldSerializeVerificationMessage() {
            return (this.VerificationMessage != GetDefaultVerificationMessage());
        }

        #endregion

        #region MapToKey
        /// <summary>
        /// Only stored and serialized here; nothing in this class reads it.
        /// </summary>
        [Category("Click Action")]
        [Description("This control may be clicked by pressing the configured key.")]
        [DisplayName("Map to Key")]
        public virtual CVKeyBindings MapToKey {
            get;
            set;
        }

        public virtual CVKeyBindings GetDefaultMapToKey()
        {
            return CVKeyBindings.None;
        }

        public virtual void ResetMapToKey()
        {
            this.MapToKey = GetDefaultMapToKey();
        }

        public virtual bool ShouldSerializeMapToKey()
        {
            return (MapToKey != GetDefaultMapToKey());
        }

        #endregion

        #region IsConnected
        /// <summary>
        /// Indicates whether all of the relevant channel adapters are connected with good data.
        /// With larger controls give feedback to the user as to which data is not currently valid.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsConnected
        {
            // The base control has no channels to check, so it always reports connected;
            // subclasses override it to reflect their adaptors.
            get
            {
                return true;
            }
        }

        #endregion

        #region IsMuted

        [Browsable(false)]
        public virtual bool IsMuted
        {
            // Read-only here; it feeds LocallyDimmed and so the dimming done by AdjustColor.
            get
            {
                return m_isMuted;
            }
        }

        #endregion

        #region ForceDim

        /// <summary>
        /// Force the control to be Dimmed.
        /// </summary>
        [Browsable(false)]
        public bool ForceDim {
            // Dims the control even when it is connected and not muted, except in design mode,
            // where AdjustColor never changes colors.
            get 
            {
                return m_forceDim;
            }
            set 
            {
                m_forceDim = value;
                InvalidateEx();
            }
        }

        #endregion


        /// <summary>
        /// When true, scaling of fonts and values uses the design-mode path (MyScale only, no
        /// viewer factor) even at runtime.
        /// </summary>
        public virtual bool OverrideDesignMode
        {
            get;
            set;
        }

        /// <summary>
        /// Uses the current mode and MyScale; both overloads return null for a null font.
        /// </summary>
        public Font GetScaledFont(Font font)
        {
            return GetScaledFont(DesignMode || OverrideDesignMode, font, MyScale);
        }

        /// <summary>
        /// During initialization the same Font instance is returned unscaled. Otherwise a new Font
        /// is built whose size is truncated to a whole number and never below 1: 10pt at viewer
        /// factor 1.2 and MyScale 1.5 gives 18; 0.5pt gives 0, raised to 1.
        /// </summary>
        public Font GetScaledFont(bool designMode, Font font, float myScale)
        {
            if (font == null)
            {
                return null;
            }
            Font scaledFont = font;
            // If the control is initializing leave the font unscaled so that the control can be scaled
            // once it is initialized.
            if (IsInitializing)
            {
                return scaledFont;
            }
            // If the control is not in design mode scale the font by the viewport and control scales.
            // This is what the font will look like on the controlling viewport screen.
            if (!designMode)
            {
                // Runtime size includes the viewer factor so text matches how the control is
                // scaled on the viewing screen.
                int newSize = (int)(font.Size * GetViewPortScalingFactor() * myScale);
                if (newSize == 0)
                {
                    newSize = 1;
                }
                scaledFont = new Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            }
            else
            {
                int newSize = (int)(font.Size * myScale);
                if (newSize == 0)
                {
                    newSize = 1;
                }
                scaledFont = new Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            }
            return scaledFont;
        }

        public Font SetScaledFont(Font font)
        {
            return SetScaledFont(DesignMode || OverrideDesignMode, font, MyScale);
        }

        /// <summary>
        /// Reverses GetScaledFont so a stored font can be scaled back up without compounding.
        /// During initialization it divides by both the viewer factor and MyScale whatever
        /// designMode says; at runtime the font is returned as given; in design mode only MyScale
        /// is removed, so 15pt at scale 1.5 is stored as 10pt.
        /// </summary>
        public Font SetScaledFont(bool designMode, Font font, float myScale)
        {
            if (font == null)
            {
                return null;
            }
            Font scaledFont = font;
            if (IsInitializing)
            {
                int initSize = (int)(font.Size / GetViewPortScalingFactor() / myScale);
                if (initSize == 0)
                {
                    initSize = 1;
                }
                scaledFont = new Font(font.FontFamily, initSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                return scaledFont;
            }
            if (designMode == false)
            {
                scaledFont = font;
            }
            else
            {
                // Truncation drops fractions: 8.25pt at scale 1 is stored as 8pt.
                int newSize = (int)(font.Size / myScale);
                if (newSize == 0)
                {
                    newSize = 1;
                }
                scaledFont = new Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            }
            return scaledFont;
        }

        #region Border Margin

        /// <summary>
        /// Pixel thickness of the border DrawBorder paints for the current style: the single system
        /// border width for Sunken and Flat, the 3D border width for Raised and XPStyle, and 0 for
        /// None or any other value.
        /// </summary>
        protected int BorderMargin
        {
            get
            {
                switch (BorderStyle)
                {
                    case CVBorderStyle.Sunken:
                    case CVBorderStyle.Flat:
                        return SystemInformation.BorderSize.Width;
                    case CVBorderStyle.Raised:
                    case CVBorderStyle.XPStyle:
                        return SystemInformation.Border3DSize.Width;
                }
                return 0;
            }
        }

        #endregion


        [Category("Visibility")]
        [Description("Determines when the control will be visible")]
        public virtual StatusVisibility Visibility {
            get 
            {
                return m_visibility;
            }
            set 
            {
                m_visibility = value;
                HandleVisibility();
                Invalidate();
            }
        }

        public virtual StatusVisibility GetDefaultVisibility()
        {
            // Always keeps the control visible regardless of any bound status channel.
            return StatusVisibility.Always;
        }

        public virtual void ResetVisibility()
        {
            this.Visibility = GetDefaultVisibility();
        }

        public virtual bool ShouldSerializeVisibility()
        {
            return (this.Visibility != GetDefaultVisibility());
        }

        [Category("Visibility")]
        [DefaultValue(null)]
        [Description("Binds a status channel to determine the visibility.")]
        [DisplayName("Channel Adaptor")]
        public virtual StatusChannelAdaptor VisibilityAdaptor {
            get
            {
                return m_visibilityAdaptor;
            }
            // Same detach-then-attach pattern as CommandAdaptor; DataChanged is also subscribed so
            // visibility follows the channel's value. Unlike the command adaptor, resolution here
            // is not deferred during initialization.
            set 
            {
                // remove old events
                if (m_visibilityAdaptor != null)
                {
                    m_visibilityAdaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_visibilityAdaptor.DataChanged -= m_adaptor_DataChanged;
                    m_visibilityAdaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_visibilityAdaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;

                }
                // Set value
                m_visibilityAdaptor = value;
                // add new events
                if (m_visibilityAdaptor != null)
                {
                    m_visibilityAdaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_visibilityAdaptor.DataChanged += m_adaptor_DataChanged;
                    m_visibilityAdaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_visibilityAdaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }
                // resolve it
                ResolveVisibilityAdaptor();
                InvalidateEx();

            }
        }

        #region Events

        /// <summary>
        /// Once the control is created, the connection-state hook runs so subclasses can bring
        /// their appearance up to date; the base version just repaints.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            OnConnectionStateChanged();
        }

        /// <summary>
        /// Clears to BackColor, draws any background image by its layout, then sets the smoothing
        /// mode; that mode stays on e.Graphics for whatever an override draws after calling this.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (BackgroundImage != null) {
                switch (BackgroundImageLayout)
                {
                    case ImageLayout.Center:
                        {
                            // Centering: a 100-pixel-wide image on a 200-pixel control starts at x
                            // 50; an image larger than the control gets a negative offset and is
                            // cropped evenly on both sides.
                            e.Graphics.DrawImage(BackgroundImage, new Point((Width - BackgroundImage.Width) / 2, (Height - BackgroundImage.Height) / 2));
                        }
                        break;
                    case ImageLayout.None:
                        {
                            e.Graphics.DrawImage(BackgroundImage, new Point(0, 0));
                        }
                        break;
                    case ImageLayout.Stretch:
                        {
                            e.Graphics.DrawImage(BackgroundImage, new Rectangle(0, 0, Width, Height));
                        }
                        break;
                    case ImageLayout.Tile:
                        {
                            TileBackgroundImage(e.Graphics);
                        }
                        break;
                    case ImageLayout.Zoom:
                        {
                            ZoomBackground(e.Graphics);
                        }
                        break;
                }
            }
            if (AntiAliased)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            else
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            }
        }

        /// <summary>
        /// Fills the control column by column: each column draws the image at the top and then down
        /// in steps of the image height, and the next column starts one image width to the right. A
        /// 250-wide control with a 100-wide image gets columns at 0, 100 and 200.
        /// </summary>
        private void TileBackgroundImage(Graphics g) {
            int x = 0;
            int y = 0;

            while (x < Width) {
                y = 0;

                if (x < Width) {
                    g.DrawImage(BackgroundImage, new Point(x, y));
                }
                for (y = BackgroundImage.Height; y < Height; y += BackgroundImage.Height) {
                    g.DrawImage(BackgroundImage, new Point(x, y));
                }
                x += BackgroundImage.Width;
            }
        }

        /// <summary>
        /// Shrinks or stretches the image to fit the control while keeping its aspect ratio,
        /// anchored at the top-left. A 400x100 image on a 200x100 control has factors 2 and 1, so
        /// it is drawn at 200x50; a 100x400 image has 0.5 and 4, so it is drawn at 25x100.
        /// </summary>
        private void ZoomBackground(Graphics g) {
            double wFactor = (double)BackgroundImage.Width / Width;
            double hFactor = (double)BackgroundImage.Height / Height;

            Rectangle RectA;

            if (wFactor < hFactor) {
                RectA = new Rectangle(0, 0, (int)(BackgroundImage.Width / hFactor), Height);
            } else {
                RectA = new Rectangle(0, 0, Width, (int)(BackgroundImage.Height / wFactor));
            }

            g.DrawImage(BackgroundImage, RectA);
        }

        /// <summary>
        /// Empty hook run after the initializing flag is set; subclasses override it.
        /// </summary>
        protected virtual void OnBeginInit()
        {

        }

        /// <summary>
        /// Runs after the flag is cleared, so ResolveCommandAdaptor is no longer blocked by
        /// IsInitializing.
        /// </summary>
        protected virtual void OnEndInit()
        {
            // resolve the Command Adaptor in case it couldn't be resolved earlier when we were initializing
            ResolveCommandAdaptor();
        }

        /// <summary>
        /// Reached from connection-state changes on both adaptors, from command-allowed changes and
        /// from OnCreateControl; the base version only repaints.
        /// </summary>
        protected virtual void OnConnectionStateChanged()
        {
            InvalidateEx();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Clicks do nothing when disabled, in the designer, with no command adaptor, or while
            // that adaptor reports itself disconnected; the Click event itself has already been
            // raised by base.OnClick.
            if (Enabled && !DesignMode 
                && CommandAdaptor != null 
                && CommandAdaptor.IsConnected)
            {
                // Holding Ctrl plus any other modifier also fails this test, and the user is told
                // to hold Ctrl instead of the command running.
                if (RequireCtrlClick && ModifierKeys != Keys.Control)
                {
                    MessageBox.Show("Please hold the Ctrl key to activate this command.", "Ctrl+Click required");
                    
                }
                else
                {
                    // With a non-empty message the user must answer Yes; No returns without
                    // executing.
                    if (VerificationMessage.Length > 0) {
                        if (MessageBox.Show(VerificationMessage, "Command Verification", MessageBoxButtons.YesNo)
                            == DialogResult.No)
                        {
                            return;
                        }
                    }
 
                    CommandAdaptor.Execute();
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        #endregion

        #region ResolveCommandAdaptor

        /// <summary>
        /// Does nothing while initializing or with no adaptor. After resolving against this
        /// control, SetAutomaticProperties runs so properties pushed from the adaptor are
        /// refreshed; it is called from the CommandAdaptor setter, OnEndInit and the adaptor's
        /// BindingChanged.
        /// </summary>
        protected void ResolveCommandAdaptor()
        {
            if (m_commandAdaptor != null && !IsInitializing)
            {
                m_commandAdaptor.Resolve(this);
                SetAutomaticProperties();
            }
        }


        #endregion

        #region InvalidateEx

        /// <summary>
        /// Causes a re-paint of the control.
        /// </summary>
        protected virtual void InvalidateEx()
        {
            Invalidate();
        }

        #endregion

        /// <summary>
        /// After the base disposal, the adaptor is disposed and the property set to null, which
        /// detaches this control's handlers through the setter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (this.CommandAdaptor != null)
            {
                CommandAdaptor.Dispose();
                CommandAdaptor = null;
            }
        }

        protected virtual void SetAutomaticProperties(bool b)
        {
            // This drops the read-only flags this control's SetAutomaticProperty calls set, so
            // anything they locked becomes editable after the command adaptor resolves; every
            // property is back to what its own ReadOnly attribute says.
            if (m_readOnlyProvider != null)
            {
                m_readOnlyProvider.ReadOnly.Clear();
            }
        }

        /// <summary>
        /// Public entry point that runs the overridable version, which subclasses override to push
        /// adaptor-derived values through SetAutomaticProperty.
        /// </summary>
        public void SetAutomaticProperties()
        {
            SetAutomaticProperties(true);
        }

        /// <summary>
        /// Looks the property up by name through TypeDescriptor, so the per-instance provider is
        /// used once it exists. With autoset it reads the old value, unlocks the property, sets the
        /// new value and raises AutomaticPropertySet; the property then ends read-only when autoset
        /// is true and editable when false. For example, ("ForeColor", Color.Red, true) sets red
        /// and locks ForeColor for this control. An unknown name does nothing.
        /// </summary>
        protected void SetAutomaticProperty(string propertyName, object newValue, bool autoset)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[propertyName];
            if (autoset && prop != null)
            {
                object oldValue = prop.GetValue(this);
                SetReadOnlyProperty(propertyName, false);
                prop.SetValue(this, newValue);
                OnAutomaticPropertySet(prop, oldValue, newValue);
            }

            SetReadOnlyProperty(propertyName, autoset);
        }

        /// <summary>
        /// Resolves against this control whenever an adaptor is set, with no initialization check.
        /// </summary>
        private void ResolveVisibilityAdaptor()
        {
            if (m_visibilityAdaptor != null)
            {
                m_visibilityAdaptor.Resolve(this);
            }
        }


        /// <summary>
        /// Returns early once disposal has started, and calls from another thread are re-posted
        /// asynchronously to the UI thread. In a designer the control is always shown. At runtime
        /// with an adaptor, Always shows it, WhenOn shows it only when the value is true, WhenOff
        /// only when false, and any other setting hides it; with no adaptor it is shown.
        /// </summary>
        protected void HandleVisibility() {
            if (IsDisposed || Disposing) {
                return;
            }
            if (InvokeRequired) {
                BeginInvoke(new MethodInvoker(HandleVisibility));
                return;
            }
            if(this.IsDesignerHosted == false) {
                if (m_visibilityAdaptor != null) {
                    Visible = (Visibility == StatusVisibility.WhenOff && m_visibilityAdaptor.Value == false) ||
                                                (Visibility == StatusVisibility.WhenOn && m_visibilityAdaptor.Value == true) ||
                                                Visibility == StatusVisibility.Always;
                }
                else {
                    Visible = true;
                }
            }
            else {
                Visible = true;
            }
        }

        /// <summary>
        /// Control.DesignMode looks only at the control's own site; walking every ancestor also
        /// catches a control nested inside a form or container that is open in a designer.
        /// </summary>
        private bool IsDesignerHosted {
            get {
                for(Control control = this; control != null; control = control.Parent) {
                    if(control.Site != null && control.Site.DesignMode) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Marshals to the UI thread like HandleVisibility, and ignores changes while the control
        /// has neither a handle nor a containing form.
        /// </summary>
        private void m_adaptor_DataChanged(object sender, EventArgs e) {
            if (this.IsDisposed || this.Disposing) {
                return;
            }
            if (this.InvokeRequired) {
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
                return;
            }
            bool handleVisible = (IsHandleCreated || (FindForm() != null));
            if(!handleVisible) {
                return;
            }
            if (m_visibilityAdaptor != null)
            {
                HandleVisibility();
            }
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        /// <summary>
        /// A binding change can point the adaptor at a different source, so it is resolved again.
        /// </summary>
        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveVisibilityAdaptor();
        }

        /// <summary>
        /// Subscribed so the adaptor's event has a handler, but appearance changes need no action
        /// here.
        /// </summary>
        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
        }

        #region Utility

        /// <summary>
        /// Verify that the image isn't going to consume a massive amount of memory.
        /// <exception cref="ArgumentException">Thrown when the image has too many pixels</exception>
        /// </summary>
        protected void CheckImageDimensions(Image value) 
        {
            int? pixCt = value?.Width * value?.Height;
            const int maxPixels = 3000000;
            if (pixCt > maxPixels) {
                throw new ArgumentException("The maximum image dimension is 3 million pixels.");
            }
        }


        #region NETBorders
        /// <summary>
        /// Apply this control's border to its image
        /// </summary>
        protected virtual void DrawBorder(Graphics g) {
            // Uses the full client rectangle; the ControlPaint calls below draw inside that
            // rectangle.
            DrawBorder(BorderStyle, new Rectangle(0, 0, this.Width, this.Height), g);
        }

        protected virtual void DrawBorder(Rectangle border, Graphics g) {
            DrawBorder(BorderStyle, border, g);
        }

        /// <summary>
        /// Each style maps to one ControlPaint call; None and any unlisted value draw nothing.
        /// BorderMargin gives the matching thickness for insetting content.
        /// </summary>
        protected virtual void DrawBorder(CVBorderStyle style, Rectangle border, Graphics g) {

            switch(style)
            {
                case CVBorderStyle.None:
                    break;
                case CVBorderStyle.Sunken:
                    ControlPaint.DrawBorder3D(g, border, Border3DStyle.Sunken);
                    break;
                case CVBorderStyle.Flat:
                    ControlPaint.DrawBorder(g, border, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
                    break;
                case CVBorderStyle.Raised:
                    ControlPaint.DrawBorder3D(g, border, Border3DStyle.Raised);
                    break;
                case CVBorderStyle.XPStyle:
                    ControlPaint.DrawVisualStyleBorder(g, border);
                    break;
            }
        }




        /// <summary>
        /// Draws the control's border in round form
        /// </summary>
        protected static void DrawRoundBorder(Rectangle area, CVBorderStyle style, Graphics g) {
            // The inner ellipse is inset one pixel on each side. For Raised, light full ellipses
            // are drawn first and dark arcs then cover their lower-right half, so light appears to
            // come from the upper left; Sunken swaps the colors. Flat draws one frame ellipse, and
            // None and XPStyle draw nothing. Any exception while drawing is caught and discarded.
            try
            {
                Rectangle innerArea = new Rectangle(area.X + 1, area.Y + 1, area.Width - 2, area.Height - 2);
                switch (style)
                {
                    case CVBorderStyle.None:
                        break;
                    case CVBorderStyle.Raised:
                        g.DrawEllipse(SystemPens.ControlLight, innerArea);
                        g.DrawEllipse(SystemPens.ControlLightLight, area);
                        g.DrawArc(SystemPens.ControlDark, innerArea, RoundBorderStartAngle, RoundBorderRangeDegrees);
                        g.DrawArc(SystemPens.ControlDarkDark, area, RoundBorderStartAngle, RoundBorderRangeDegrees);
                        break;
                    case CVBorderStyle.Sunken:
                        g.DrawEllipse(SystemPens.ControlDark, innerArea);
                        g.DrawEllipse(SystemPens.ControlDarkDark, area);
                        g.DrawArc(SystemPens.ControlLight, innerArea, RoundBorderStartAngle, RoundBorderRangeDegrees);
                        g.DrawArc(SystemPens.ControlLightLight, area, RoundBorderStartAngle, RoundBorderRangeDegrees);
                        break;
                    case CVBorderStyle.Flat:
                        g.DrawEllipse(SystemPens.WindowFrame, area);
                        break;
                    case CVBorderStyle.XPStyle:
                        break;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Draws a gloss style reflection.
        /// </summary>
        protected void DrawReflection(Rectangle area, Graphics g)
        {
            // The inset is based on the width alone and applied on all four sides, so a 50x30 area
            // gives a 30x10 arc rectangle; a negative size throws and is swallowed. The white pen
            // goes through AdjustColor, so a dimmed control gets a grey reflection.
            try
            {
                int reflectionSizeDecrease = (int)(area.Width * ReflectionShrinkFactor);
                Rectangle reflectionArea = new Rectangle(area.X + reflectionSizeDecrease, area.Y + reflectionSizeDecrease,
                                                area.Width - reflectionSizeDecrease * 2, area.Height - reflectionSizeDecrease * 2);
                using (Pen reflectionPen = new Pen(AdjustColor(Color.White), 1))
                {
                    g.DrawArc(reflectionPen, reflectionArea, ReflectionStartAngle, ReflectionRangeDegrees);
                }
            }
            catch
            {
                //Reflection can appear at all sorts of odd sizes during init of controls. Just ignore those failures.
            }
        }

        #endregion NET Borders

        #region AdjustColor


        /// <summary>
        /// If the control is attempting to indicate state, and doesn't have enough data to indicate the
        /// true state, fades the control
        /// </summary>
        protected Color AdjustColor(Color c) 
        {
            // Uses the control's own dimming state (indicate-state with no connection, muted, or
            // disabled).
            return AdjustColor(c, LocallyDimmed);
        }

        /// <summary>
        /// Lets a subclass dim one part by that part's own connection and mute flags; Enabled is
        /// not considered here, but ForceDim and design mode still are.
        /// </summary>
        protected Color AdjustColor(Color c, bool isConnected, bool isMuted) 
        {
            bool dim = (IndicateState && !isConnected) || isMuted;
            return AdjustColor(c, dim);
        }

        protected Color AdjustColor(Color c, bool dim)
        {
            // In design mode colors are never changed; otherwise ForceDim dims even when dim is
            // false.
            if (DesignMode || (!dim && !ForceDim) )
            {
                return c;
            }
            else
            {
                // Weighted grey from the red, green and blue channels; (0,128,255) gives 0 + 75.52
                // + 28.05 = 103.57, truncated to 103. Alpha is dropped and the result is opaque.
                int Intensity = (int)((c.R * RedDim) + (c.G * GreenDim) + (c.B * BlueDim));
                return Color.FromArgb(Intensity, Intensity, Intensity);
            }
        }

        #endregion AdjustColor


        #region Text

        /// <summary>
        /// Calculates the aligned X position
        /// </summary>
        protected static float GetAlignedX(Rectangle rect, SizeF size, int margin, ContentAlignment align) 
        {
            // With rect at X 10 and width 100, text 40 wide and margin 5: centered gives 30 + 10 =
            // 40, left gives 5 + 10 = 15, right gives 100 - 45 + 10 = 65. Centering ignores the
            // margin, and an unlisted alignment returns rect.X.
            float offX = 0.0F;
            switch (align) {
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                case ContentAlignment.BottomCenter:
                    offX = (rect.Width - size.Width) / 2.0F;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    offX = margin;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    offX = rect.Width - (size.Width + margin);
                    break;
            }
            return offX + rect.X;
        }

        /// <summary>
        /// Calculates the aligned Y position
        /// </summary>
        protected static float GetAlignedY(Rectangle rect, SizeF size, int margin, ContentAlignment align) 
        {
            // Same scheme vertically: bottom subtracts the size and margin from the height, middle
            // splits the spare height evenly ignoring the margin, top uses the margin alone.
            float offY = 0.0F;
            switch (align) {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    offY = rect.Height - (size.Height + margin);
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    offY = (rect.Height - size.Height) / 2.0F;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    offY = margin;
                    break;
            }
            return offY + rect.Y;
        }

        /// <summary>
        /// Converts a ContentAlignment value to a StringAlignment value for drawing text.
        /// </summary>
        protected static StringAlignment GetStringAlignmentX(ContentAlignment align) 
        {
            // Unlisted values fall through to Center.
            switch (align) {
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                case ContentAlignment.BottomCenter:
                    return StringAlignment.Center;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    return StringAlignment.Near;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;
            }
            return StringAlignment.Center;
        }
        /// <summary>
        /// Converts a ContentAlignment value to a StringAlignment value for drawing text.
        /// </summary>
        protected static StringAlignment GetStringAlignmentY(ContentAlignment align) 
        {
            switch (align) {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    return StringAlignment.Center;
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    return StringAlignment.Near;
                default:
                    return StringAlignment.Center;
            }
        }

        /// <summary>
        /// Draws a string on the graphics device with an etched look, aligning its position within the rect.
        /// </summary>
        /// <param name="text">The string to draw.</param>
        /// <param name="rect">The rectangle that bounds the index's text.</param>
        /// <param name="margin">The buffer space between the edge of the bounding rect and text.</param>
        /// <param name="align">How to align the text within the bounding rect.</param>
        public static void DrawAlignedEtchedString(Graphics g, string text, Font font, Rectangle rect, int margin, ContentAlignment align) 
        {
            // Rectangle is a struct, so these changes affect only the local copy. The highlight is
            // drawn one pixel down and right first, then the dark text at the original position on
            // top, which gives the etched look; reversing the order would bury the dark text.
            ++rect.X;
            ++rect.Y;
            DrawAlignedString(g, text, font, SystemColors.ControlLightLight, rect, margin, align);
            --rect.X;
            --rect.Y;
            DrawAlignedString(g, text, font, SystemColors.ControlDark, rect, margin, align);
        }

        /// <summary>
        /// Alignment comes from the StringFormat built from the ContentAlignment, and text is laid
        /// out inside rect by Graphics.DrawString.
        /// </summary>
        public static void DrawAlignedString(Graphics g, string text, Font font, Color color, Rectangle rect, int margin, ContentAlignment align) 
        {
            using (SolidBrush b = new SolidBrush(color)) 
            {
                StringFormat sf = new StringFormat();
                sf.LineAlignment = GetStringAlignmentY(align);
                sf.Alignment = GetStringAlignmentX(align);
                g.DrawString(text, font, b, rect, sf);
            }
        }

        /// <summary>
        /// Scales a font-metric value from design units to pixels by the ratio of line spacing to
        /// em height; with an em height of 2048 and a 20-pixel line spacing, 1854 design units give
        /// about 18.1 pixels.
        /// </summary>
        private static float ConvertFromDesignUnitsToPixels(Font font, int DesignUnits) 
        {
            int EmHeight = font.FontFamily.GetEmHeight(font.Style);
            float LineSpacingInPixels = font.GetHeight();
            return (DesignUnits * LineSpacingInPixels) / EmHeight;
        }
        /// <summary>
        /// Converts in two steps through pixels, always using the horizontal DPI. At 96 DPI, 12
        /// points become 12 × 96 / 72 = 16 pixels. Identical units return early, even for units the
        /// switches do not handle; any other unhandled unit, such as World or Display, throws.
        /// </summary>
        private static float ConvertUnits(Graphics gr, float value, GraphicsUnit from_unit, GraphicsUnit to_unit) 
        {
            if (from_unit == to_unit) return value;

            // Convert to pixels from the original units.
            switch (from_unit) 
            {
                case GraphicsUnit.Document:
                    value *= gr.DpiX / 300;
                    break;
                case GraphicsUnit.Pixel:
                    // No conversion.
                    break;
                case GraphicsUnit.Inch:
                    value *= gr.DpiX;
                    break;
                case GraphicsUnit.Millimeter:
                    value *= gr.DpiX / 25.4F;
                    break;
                case GraphicsUnit.Point:
                    value *= gr.DpiX / 72;
                    break;
                default:
                    throw new Exception("Unknown input unit " +
                        from_unit.ToString() + " in FontInfo.ConvertUnits");
            }

            // Convert from pixels into the new units.
            switch (to_unit) 
            {
                case GraphicsUnit.Document:
                    value /= gr.DpiX / 300;
                    break;
                case GraphicsUnit.Pixel:
                    // No conversion.
                    break;
                case GraphicsUnit.Inch:
                    value /= gr.DpiX;
                    break;
                case GraphicsUnit.Millimeter:
                    value /= gr.DpiX / 25.4F;
                    break;
                case GraphicsUnit.Point:
                    value /= gr.DpiX / 72;
                    break;
                default:
                    throw new Exception("Unknown output unit " +
                        to_unit.ToString() + " in FontInfo.ConvertUnits");
            }
            return value;
        }
        #endregion
        
        #region Image

        /// <summary>
        /// Draws an image on the graphics device, aligning its position within the rect.
        /// </summary>
        /// <param name="g">The graphics device to draw the image on.</param>
        /// <param name="image">The image to draw.</param>
        /// <param name="rect">The rectangle that bounds the image.</param>
        /// <param name="margin">The buffer space between the edge of the bounding rect and image.</param>
        /// <param name="align">How to align the image within the bounding rect.</param>
        public static void DrawAlignedImage(Graphics g, Image image, Rectangle rect, int margin, ContentAlignment align) 
        {
            // The image is drawn at its natural pixel size and is not clipped or scaled to rect;
            // only its position comes from the alignment helpers.
            SizeF size = new SizeF(image.Width, image.Height);
            float x = GetAlignedX(rect, size, margin, align);
            float y = GetAlignedY(rect, size, margin, align);
            g.DrawImage(image, x, y, image.Width, image.Height);
        }

        #endregion Image

        #endregion Utility

        #region ISupportInitialize Members

        /// <summary>
        /// Calls are not counted: one EndInit clears the flag even after several BeginInit calls.
        /// </summary>
        public void BeginInit()
        {
            m_initializing = true;
            OnBeginInit();
        }

        /// <summary>
        /// The flag is cleared before OnEndInit so the work it does is no longer treated as
        /// initialization.
        /// </summary>
        public void EndInit()
        {
            m_initializing = false;
            OnEndInit();
        }

        protected bool IsInitializing
        {
            get
            {
                return m_initializing;
            }
        }

        protected void OnAutomaticPropertySet(PropertyDescriptor property, object oldValue, object newValue)
        {
            // Handlers receive the property descriptor with the old and new values, letting a
            // designer or undo system record changes the control made itself.
            if (AutomaticPropertySet != null)
            {
                AutomaticPropertySet(this, new AutomaticPropertySetEventArgs(property, oldValue, newValue));
            }
        }


        #endregion

        void m_commandAdaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        void m_commandAdaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveCommandAdaptor();
        }

        void m_commandAdaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Whether the command is allowed affects appearance, so it takes the same repaint path as
        /// a connection change.
        /// </summary>
        void m_commandAdaptor_CommandAllowedChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        /// <summary>
        /// Runs the full OnClick path, including the Ctrl prompt and verification dialog, and
        /// raises Click.
        /// </summary>
        internal void PerformClick()
        {
            OnClick(new EventArgs());
        }

        protected void SetReadOnlyProperty(string propertyName, bool value) {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[propertyName];
            if (prop != null) {
                // The flag is kept for this control alone: its own type description provider hands
                // the property out with a ReadOnlyAttribute of that value. The attribute objects
                // are shared by every control and type that declares or inherits the property.
                if (m_readOnlyProvider == null) {
                    // Chains to the provider already in effect, so everything it does not change
                    // is described as before; once added, every TypeDescriptor query for this
                    // instance goes through it.
                    m_readOnlyProvider = new ReadOnlyPropertiesProvider(TypeDescriptor.GetProvider(this));
                    TypeDescriptor.AddProvider(m_readOnlyProvider, this);
                }
                // False is stored too, explicitly unlocking the property until
                // SetAutomaticProperties clears the whole map.
                m_readOnlyProvider.ReadOnly[propertyName] = value;
            }
        }

        /// <summary>
        /// Describes one control as its parent provider does, but for the properties named in
        /// ReadOnly, which get copies that carry a ReadOnlyAttribute of the stored value.
        /// </summary>
        private class ReadOnlyPropertiesProvider : TypeDescriptionProvider {
            /// <summary>
            /// Property name to read-only flag; the same dictionary is handed to every Descriptor,
            /// and each one reads it whenever its properties are requested.
            /// </summary>
            public readonly Dictionary<string, bool> ReadOnly = new Dictionary<string, bool>();

            public ReadOnlyPropertiesProvider(TypeDescriptionProvider parent) : base(parent) { }

            /// <summary>
            /// Wraps the parent's descriptor afresh for each request, so the current flags are used
            /// every time.
            /// </summary>
            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
                return new Descriptor(base.GetTypeDescriptor(objectType, instance), ReadOnly);
            }

            private class Descriptor : CustomTypeDescriptor {
                private Dictionary<string, bool> m_readOnly;

                public Descriptor(ICustomTypeDescriptor parent, Dictionary<string, bool> readOnly) : base(parent) {
                    m_readOnly = readOnly;
                }

                public override PropertyDescriptorCollection GetProperties() {
                    return GetProperties(null);
                }

                /// <summary>
                /// Builds a new collection in the parent's order; names without an entry pass
                /// through untouched.
                /// </summary>
                public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
                    List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                    foreach (PropertyDescriptor pd in base.GetProperties(attributes)) {
                        bool value;
                        properties.Add(m_readOnly.TryGetValue(pd.Name, out value) ? TypeDescriptor.CreateProperty(pd.ComponentType, pd, new ReadOnlyAttribute(value)) : pd);
                    }
                    return new PropertyDescriptorCollection(properties.ToArray());
                }
            }
        }

        /// <summary>
        /// Unlike FindViewer, this starts at the control itself, so a control implementing
        /// IDrawExtents returns itself; otherwise the nearest such ancestor, or null.
        /// </summary>
        protected IDrawExtents GetExtentsControl() {
            for (Control testCtl = this; testCtl != null; testCtl = testCtl.Parent) {
                if (testCtl is IDrawExtents) {
                    return testCtl as IDrawExtents;
                }
            }
            return null;
        }
        
    }
}
