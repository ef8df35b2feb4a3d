/*
 * Shows a group's alarm and connection summary as a caption strip above up to three side-by-side
 * colored boxes. The numbers come either from the value properties being set directly or from
 * counts pulled from a bound FlexNodeAdaptor. Adaptor events go through UpdateValues, which copies
 * the counts into the value properties. Each value setter then runs FormatBoxes to choose box
 * widths, colors and labels, then SetBoxSizes to place the boxes, then InvalidateEx to repaint.
 * The box widths are private properties shared by those two methods, so FormatBoxes must run
 * before SetBoxSizes. Adaptor resolution waits until initialization ends, and a larger variant
 * changes only the default size and fonts.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Core.UI.Design;
    using CustomViews;
    using System.Windows.Forms;

    /// <summary>
    /// From left to right the boxes are left, right and unconnected, all placed under the caption
    /// label; a box given zero width takes no space.
    /// </summary>
    [HideProperty("Font"), HideProperty("BorderStyle"), ToolboxBitmap(typeof(QuadColorGroup), "ToolboxIcons.QuadColorGroup.ico"), ToolboxName("Summary Group Status"), CategorizedToolboxItem("Specialized")]
    public class QuadColorGroup : QuadColor
    {
        /// <summary>
        /// Shows critical counts, LeftTopValue above LeftBottomValue, or shows the connected count
        /// in GoodColor when neither bottom value is set; it has width whenever LeftBottomValue is
        /// nonzero or both bottom values are zero.
        /// </summary>
        private LabelLed2RowsCentered m_LeftBox = new LabelLed2RowsCentered();
        /// <summary>
        /// Shows warning counts, RightTopValue above RightBottomValue; FormatBoxes gives it width
        /// only when RightBottomValue is nonzero.
        /// </summary>
        private LabelLed2RowsCentered m_RightBox = new LabelLed2RowsCentered();
        /// <summary>
        /// Shows UnconnectedValue in its lower row; FormatBoxes sizes it only when that value is
        /// nonzero, to a third of the width, or to the full width when ConnectedValue is zero.
        /// </summary>
        private LabelLed2RowsCentered m_UnconnectedBox = new LabelLed2RowsCentered();
        private Label m_Label = new Label();
        private int m_LeftTopValue = 0;
        private int m_LeftBottomValue = 0;
        private int m_RightTopValue = 0;
        private int m_RightBottomValue = 0;
        private int m_UnconnectedValue = 0;
        /// <summary>
        /// Each box has its own ToolTip, and the text is set on mouse enter rather than here.
        /// </summary>
        private ToolTip m_ToolTip = new ToolTip();
        private ToolTip m_ToolTipRight = new ToolTip();
        private ToolTip m_ToolTipUnconnected = new ToolTip();
        private FlexNodeAdaptor m_adaptor;

        public QuadColorGroup()
        {
            // On and off colors are made equal and IndicateState and AutoOffColor are turned off,
            // so each box shows the single color FormatBoxes assigns, whatever its state.
            this.m_LeftBox.OnColor = this.LeftColor;
            this.m_RightBox.OnColor = this.RightColor;
            this.m_LeftBox.OffColor = this.LeftColor;
            this.m_RightBox.OffColor = this.RightColor;
            this.m_UnconnectedBox.OnColor = this.UnconnectedColor;
            this.m_UnconnectedBox.OffColor = this.UnconnectedColor;
            this.m_LeftBox.Value = true;
            this.m_RightBox.Value = true;
            this.m_UnconnectedBox.Value = true;
            this.m_LeftBox.IndicateState = false;
            this.m_RightBox.IndicateState = false;
            this.m_UnconnectedBox.IndicateState = false;
            this.m_LeftBox.AutoOffColor = false;
            this.m_RightBox.AutoOffColor = false;
            this.m_UnconnectedBox.AutoOffColor = false;
            this.m_LeftBox.BorderStyle = CVBorderStyle.FixedSingle;
            this.m_RightBox.BorderStyle = CVBorderStyle.FixedSingle;
            this.m_UnconnectedBox.BorderStyle = CVBorderStyle.FixedSingle;
            // ShowAlways lets the tooltips appear even when the owning form is not the active
            // window.
            this.m_ToolTip.ShowAlways = true;
            this.m_ToolTipRight.ShowAlways = true;
            this.m_ToolTipUnconnected.ShowAlways = true;
            base.Controls.Add(this.m_LeftBox);
            base.Controls.Add(this.m_RightBox);
            base.Controls.Add(this.m_UnconnectedBox);
            base.Controls.Add(this.m_Label);
            // This runs after all four children are added, so clicks on any of them reach
            // child_Click.
            foreach (Control control in base.Controls)
            {
                control.Click += new EventHandler(this.child_Click);
            }
            // DEFAULT_WIDTH and DEFAULT_HEIGHT are virtual, so a subclass override such as the
            // large variant's 288 by 96 already applies here.
            base.Size = new Size(this.DEFAULT_WIDTH, this.DEFAULT_HEIGHT);
            this.m_LeftBox.MouseEnter += new EventHandler(this.m_LeftBox_MouseEnter);
            this.m_RightBox.MouseEnter += new EventHandler(this.m_RightBox_MouseEnter);
            this.m_UnconnectedBox.MouseEnter += new EventHandler(this.m_UnconnectedBox_MouseEnter);
            // FormatBoxes computes the box widths, so it must run before SetBoxSizes uses them.
            this.FormatBoxes();
            this.SetBoxSizes();
        }

        /// <summary>
        /// The default size is 144 by 48 pixels.
        /// </summary>
        protected virtual int DEFAULT_WIDTH
        {
            get
            {
                return 0x90;
            }
        }

        protected virtual int DEFAULT_HEIGHT
        {
            get
            {
                return 0x30;
            }
        }

        /// <summary>
        /// Passes the design-mode flag on to the label and all three boxes.
        /// </summary>
        protected override void SetDesignMode(bool b)
        {
            this.m_Label.OverrideDesignMode = b;
            this.m_LeftBox.OverrideDesignMode = b;
            this.m_RightBox.OverrideDesignMode = b;
            this.m_UnconnectedBox.OverrideDesignMode = b;
        }

        /// <summary>
        /// A null font leaves the matching children's current font in place.
        /// </summary>
        protected override void RefreshFonts()
        {
            if (base.CaptionFont != null)
            {
                this.m_Label.Font = base.CaptionFont;
            }
            if (base.BoxFont != null)
            {
                this.m_LeftBox.Font = base.BoxFont;
                this.m_RightBox.Font = base.BoxFont;
                this.m_UnconnectedBox.Font = base.BoxFont;
            }
        }

        /// <summary>
        /// Repaints the label and the boxes before the control itself, because they are separate
        /// child controls.
        /// </summary>
        protected override void InvalidateEx()
        {
            this.m_Label.Invalidate();
            this.m_LeftBox.Invalidate();
            this.m_RightBox.Invalidate();
            this.m_UnconnectedBox.Invalidate();
            base.InvalidateEx();
        }

        /// <summary>
        /// The text is rebuilt on every mouse enter, so the tooltip shows the counts as they are at
        /// hover time.
        /// </summary>
        private void m_LeftBox_MouseEnter(object sender, EventArgs e)
        {
            this.m_ToolTip.SetToolTip(this.m_LeftBox, this.GetCriticalToolTip());
        }

        private void m_RightBox_MouseEnter(object sender, EventArgs e)
        {
            this.m_ToolTipRight.SetToolTip(this.m_RightBox, this.GetWarningToolTip());
        }

        private void m_UnconnectedBox_MouseEnter(object sender, EventArgs e)
        {
            this.m_ToolTipUnconnected.SetToolTip(this.m_UnconnectedBox, this.GetUnconnectedToolTip());
        }

        /// <summary>
        /// When called off the UI thread, the call is queued with BeginInvoke and returns at once;
        /// the layout happens later on the UI thread.
        /// </summary>
        protected override void SetBoxSizes()
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new SetBoxSizesDelegate(this.SetBoxSizes));
            }
            else
            {
                // Boxes start just below the caption's font height plus BorderMargin and fill the
                // rest of the height; for example, a height of 48, a font height of 13 and a
                // margin of 2 give boxes at y 15 that are 33 pixels tall.
                this.m_Label.Size = new Size(base.Width, this.m_Label.Font.Height);
                this.m_LeftBox.Location = new Point(0, this.m_Label.Font.Height + base.BorderMargin);
                this.m_LeftBox.Size = new Size(this.LeftBoxSize, (base.Height - this.m_Label.Font.Height) - base.BorderMargin);
                // Each box starts where the previous one ends, so zero-width boxes collapse and
                // the visible ones sit flush.
                this.m_RightBox.Location = new Point(this.LeftBoxSize, this.m_Label.Font.Height + base.BorderMargin);
                this.m_RightBox.Size = new Size(this.RightBoxSize, (base.Height - this.m_Label.Font.Height) - base.BorderMargin);
                this.m_UnconnectedBox.Location = new Point(this.LeftBoxSize + this.RightBoxSize, this.m_Label.Font.Height + base.BorderMargin);
                this.m_UnconnectedBox.Size = new Size(this.UnconnectedBoxSize, (base.Height - this.m_Label.Font.Height) - base.BorderMargin);
            }
        }

        /// <summary>
        /// With an adaptor, its ToString text is offered as the automatic Caption; without one,
        /// null is offered.
        /// </summary>
        protected override void SetAutomaticProperties(bool b)
        {
            base.SetAutomaticProperties(b);
            if (this.ChannelAdaptor != null)
            {
                SetAutomaticProperty("Caption", this.ChannelAdaptor.ToString(), AutomaticallySetRelatedProperties);
            }
            else
            {
                SetAutomaticProperty("Caption", null, AutomaticallySetRelatedProperties);
            }
        }

        [Category("Adaptor"), DisplayName("Channel Adaptor"), Description("Assigns a Navigator node to this control."), DefaultValue((string) null)]
        public virtual FlexNodeAdaptor ChannelAdaptor
        {
            get
            {
                return this.m_adaptor;
            }
            // Handlers are removed from the old adaptor before the new one is attached, so a
            // replaced adaptor no longer drives the control and reassigning the same adaptor does
            // not double its handlers.
            set
            {
                if (this.m_adaptor != null)
                {
                    this.m_adaptor.BindingChanged -= new EventHandler(this.m_adaptor_BindingChanged);
                    this.m_adaptor.DataChanged -= new EventHandler(this.m_adaptor_DataChanged);
                    this.m_adaptor.ConnectionStateChanged -= new EventHandler(this.m_adaptor_ConnectionStateChanged);
                }
                this.m_adaptor = value;
                if (this.m_adaptor != null)
                {
                    this.m_adaptor.BindingChanged += new EventHandler(this.m_adaptor_BindingChanged);
                    this.m_adaptor.DataChanged += new EventHandler(this.m_adaptor_DataChanged);
                    this.m_adaptor.ConnectionStateChanged += new EventHandler(this.m_adaptor_ConnectionStateChanged);
                }
                this.ResolveAdaptor();
                this.InvalidateEx();
            }
        }

        [Category("Adaptor"), DisplayName("Automatically Set Related Properties"), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."), DefaultValue(false)]
        public bool AutomaticallySetRelatedProperties
        {
            // The flag lives on the adaptor, so it reads false when there is none and setting it
            // without an adaptor does nothing.
            get
            {
                return ((this.m_adaptor != null) && this.m_adaptor.AutoSetProperties);
            }
            set
            {
                if (this.m_adaptor != null)
                {
                    this.m_adaptor.AutoSetProperties = value;
                    this.ResolveAdaptor();
                    this.InvalidateEx();
                }
            }
        }

        /// <summary>
        /// The caption is the label's text; when automatic properties are on, ResolveAdaptor feeds
        /// it from the adaptor.
        /// </summary>
        [Category("Appearance"), DisplayName("Caption"), Description("The caption for the group.  This is read-only if the Automatically Set Related Properties is true."), ReadOnly(false)]
        public virtual string Caption
        {
            get
            {
                return this.m_Label.Text;
            }
            set
            {
                this.m_Label.Text = value;
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// The back color is held only by the caption label; the boxes keep the colors FormatBoxes
        /// gives them.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return this.m_Label.BackColor;
            }
            set
            {
                this.m_Label.BackColor = value;
                this.InvalidateEx();
            }
        }

        public override Color ForeColor
        {
            get
            {
                return this.m_Label.ForeColor;
            }
            // One fore color serves as the caption color and as both on and off label colors of
            // every box.
            set
            {
                this.m_Label.ForeColor = value;
                this.m_LeftBox.OnLabelColor = value;
                this.m_LeftBox.OffLabelColor = value;
                this.m_RightBox.OnLabelColor = value;
                this.m_RightBox.OffLabelColor = value;
                this.m_UnconnectedBox.OnLabelColor = value;
                this.m_UnconnectedBox.OffLabelColor = value;
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Like the other value setters, this reformats, relays out and repaints on every set.
        /// </summary>
        [Category("Value"), DisplayName("Left Top Value"), Description("The value in the left top box.")]
        public virtual int LeftTopValue
        {
            get
            {
                return this.m_LeftTopValue;
            }
            set
            {
                this.m_LeftTopValue = value;
                this.FormatBoxes();
                this.SetBoxSizes();
                this.InvalidateEx();
            }
        }

        [Category("Value"), DisplayName("Left Bottom Value"), Description("The value in the left bottom box.")]
        public virtual int LeftBottomValue
        {
            get
            {
                return this.m_LeftBottomValue;
            }
            set
            {
                this.m_LeftBottomValue = value;
                this.FormatBoxes();
                this.SetBoxSizes();
                this.InvalidateEx();
            }
        }

        [Category("Value"), DisplayName("Right Top Value"), Description("The value in the right top box.")]
        public virtual int RightTopValue
        {
            get
            {
                return this.m_RightTopValue;
            }
            set
            {
                this.m_RightTopValue = value;
                this.FormatBoxes();
                this.SetBoxSizes();
                this.InvalidateEx();
            }
        }

        [Category("Value"), DisplayName("Right Bottom Value"), Description("The value in the right bottom box.")]
        public virtual int RightBottomValue
        {
            get
            {
                return this.m_RightBottomValue;
            }
            set
            {
                this.m_RightBottomValue = value;
                this.FormatBoxes();
                this.SetBoxSizes();
                this.InvalidateEx();
            }
        }

        [Category("Value"), Description("The value in the unconnected state.")]
        public virtual int UnconnectedValue
        {
            get
            {
                return this.m_UnconnectedValue;
            }
            set
            {
                this.m_UnconnectedValue = value;
                this.FormatBoxes();
                this.SetBoxSizes();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// A plain auto-property: setting it does not reformat, so a new value shows only when a
        /// value setter next runs FormatBoxes.
        /// </summary>
        public int ConnectedValue { get; set; }
        
        /// <summary>
        /// Resolution is skipped while initializing, so it is done here once initialization has
        /// finished.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            this.ResolveAdaptor();
        }

        /// <summary>
        /// Binds the adaptor to this control and applies its automatic properties; with no adaptor,
        /// automatic properties are turned off; during initialization it does nothing.
        /// </summary>
        private void ResolveAdaptor()
        {
            if ((this.m_adaptor != null) && !base.IsInitializing)
            {
                this.m_adaptor.Resolve(this);
                this.SetAutomaticProperties(this.m_adaptor.AutoSetProperties);
            }
            else if (!base.IsInitializing)
                this.SetAutomaticProperties(false);
        }

        private int LeftBoxSize { get; set; }

        private int RightBoxSize { get; set; }

        private int UnconnectedBoxSize { get; set; }

        /// <summary>
        /// Chooses widths from the current Width. For example, at 144 wide with UnconnectedValue 0,
        /// the halves are 72: both alarm boxes get 72 when both bottom values are set, otherwise
        /// one box gets all 144. With 3 unconnected and 5 connected, the thirds are 48: the
        /// unconnected box gets 48 and the alarm boxes get 48 each or 96 together.
        /// </summary>
        protected override void FormatBoxes()
        {
            int num = base.Width / 2;
            if (this.UnconnectedValue != 0)
            {
                // No connected sites means only the unconnected box is shown, at full width; the
                // alarm layout below is skipped.
                if (this.ConnectedValue == 0)
                {
                    this.UnconnectedBoxSize = base.Width;
                    this.LeftBoxSize = 0;
                    this.RightBoxSize = 0;
                    this.m_UnconnectedBox.OnColor = this.UnconnectedColor;
                    this.m_UnconnectedBox.OffColor = this.UnconnectedColor;
                    this.m_UnconnectedBox.OnLabel = this.m_UnconnectedBox.OffLabel = "";
                    this.m_UnconnectedBox.OnLabel2 = this.m_UnconnectedBox.OnLabel2 = this.UnconnectedValue.ToString();
                    return;
                }
                num = base.Width / 3;
                this.UnconnectedBoxSize = num;
                this.m_UnconnectedBox.OnColor = this.UnconnectedColor;
                this.m_UnconnectedBox.OffColor = this.UnconnectedColor;
                this.m_UnconnectedBox.OnLabel = this.m_UnconnectedBox.OffLabel = "";
                this.m_UnconnectedBox.OnLabel2 = this.m_UnconnectedBox.OnLabel2 = this.UnconnectedValue.ToString();
            }
            // With no site reporting either kind of alarm, the left box turns GoodColor and shows
            // only the connected count in its lower row.
            if ((this.LeftBottomValue == 0) && (this.RightBottomValue == 0))
            {
                this.LeftBoxSize = num * 2;
                this.RightBoxSize = 0;
                // The colors are compared first so that each one is assigned only when it differs.
                if (this.m_LeftBox.OnColor != this.GoodColor)
                {
                    this.m_LeftBox.OnColor = this.GoodColor;
                }
                if (this.m_LeftBox.OffColor != this.GoodColor)
                {
                    this.m_LeftBox.OffColor = this.GoodColor;
                }
                this.m_LeftBox.OnLabel = this.m_LeftBox.OffLabel = "";
                this.m_LeftBox.OnLabel2 = this.m_LeftBox.OnLabel2 = this.ConnectedValue.ToString();
            }
            else if (this.LeftBottomValue == 0)
            {
                // Only warning sites are reported, so the right box takes both shares and the left
                // box's labels are cleared.
                this.RightBoxSize = num * 2;
                this.LeftBoxSize = 0;
                this.m_RightBox.OnColor = this.RightColor;
                this.m_RightBox.OffColor = this.RightColor;
                this.m_LeftBox.OnLabel = this.m_LeftBox.OffLabel = "";
                this.m_LeftBox.OnLabel2 = this.m_LeftBox.OnLabel2 = "";
                this.m_RightBox.OnLabel = this.m_RightBox.OffLabel = this.RightTopValue.ToString();
                this.m_RightBox.OnLabel2 = this.m_RightBox.OnLabel2 = this.RightBottomValue.ToString();
            }
            else if (this.RightBottomValue == 0)
            {
                // Only critical sites are reported, so the left box takes both shares and the
                // right box's labels are cleared.
                this.LeftBoxSize = num * 2;
                this.RightBoxSize = 0;
                this.m_LeftBox.OnColor = this.LeftColor;
                this.m_LeftBox.OffColor = this.LeftColor;
                this.m_LeftBox.OnLabel = this.m_LeftBox.OffLabel = this.LeftTopValue.ToString();
                this.m_LeftBox.OnLabel2 = this.m_LeftBox.OnLabel2 = this.LeftBottomValue.ToString();
                this.m_RightBox.OnLabel = this.m_RightBox.OffLabel = "";
                this.m_RightBox.OnLabel2 = this.m_RightBox.OnLabel2 = "";
            }
            else
            {
                // Both kinds are reported, so each alarm box gets one share.
                this.LeftBoxSize = num;
                this.m_LeftBox.OnColor = this.LeftColor;
                this.m_LeftBox.OffColor = this.LeftColor;
                this.RightBoxSize = num;
                this.m_RightBox.OnColor = this.RightColor;
                this.m_RightBox.OffColor = this.RightColor;
                this.m_LeftBox.OnLabel = this.m_LeftBox.OffLabel = this.LeftTopValue.ToString();
                this.m_LeftBox.OnLabel2 = this.m_LeftBox.OnLabel2 = this.LeftBottomValue.ToString();
                this.m_RightBox.OnLabel = this.m_RightBox.OffLabel = this.RightTopValue.ToString();
                this.m_RightBox.OnLabel2 = this.m_RightBox.OnLabel2 = this.RightBottomValue.ToString();
            }
        }

        /// <summary>
        /// When neither bottom value is set, the left box is showing the connected count, so the
        /// tooltip lists both alarm totals and the adaptor's connected count, or is empty without
        /// an adaptor; otherwise it describes critical alarms only.
        /// </summary>
        private string GetCriticalToolTip()
        {
            if ((this.LeftBottomValue == 0) && (this.RightBottomValue == 0))
            {
                if (this.m_adaptor == null)
                {
                    return "";
                }
                return ("Critical Alarms: " + this.LeftTopValue.ToString() + Environment.NewLine + "Warning Alarms: " + this.RightTopValue.ToString() + Environment.NewLine + "Sites connected: " + this.m_adaptor.ConnectedCount);
            }
            return ("Critical Alarms: " + this.LeftTopValue.ToString() + Environment.NewLine + "Sites reporting critical alarms: " + this.LeftBottomValue);
        }

        private string GetWarningToolTip()
        {
            return ("Warning Alarms: " + this.RightTopValue.ToString() + Environment.NewLine + "Sites reporting warning alarms: " + this.RightBottomValue);
        }

        private string GetUnconnectedToolTip()
        {
            return ("Sites not connected: " + this.UnconnectedValue);
        }

        /// <summary>
        /// A change in connection state and a change in data both refresh every count from the
        /// adaptor.
        /// </summary>
        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            this.UpdateValues();
        }

        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            this.UpdateValues();
        }

        /// <summary>
        /// A binding change re-resolves the adaptor instead of reading counts.
        /// </summary>
        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            this.ResolveAdaptor();
        }

        /// <summary>
        /// Marshals to the UI thread, then copies the adaptor counts. ConnectedValue is set before
        /// the alarm setters so that their FormatBoxes passes see it; the RightBottomValue setter
        /// runs last and formats with all the new values.
        /// </summary>
        private void UpdateValues()
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new MethodInvoker(this.UpdateValues));
                return;
            }
            this.UnconnectedValue = this.m_adaptor.UnconnectedCount;
            this.ConnectedValue = this.m_adaptor.ConnectedCount;
            this.LeftTopValue = this.m_adaptor.ActiveCriticalAlarmCount;
            this.LeftBottomValue = this.m_adaptor.ActiveCriticalAlarmSiteCount;
            this.RightTopValue = this.m_adaptor.ActiveWarningAlarmCount;
            this.RightBottomValue = this.m_adaptor.ActiveWarningAlarmSiteCount;
            this.InvalidateEx();
        }

        /// <summary>
        /// Lets SetBoxSizes queue itself on the UI thread through BeginInvoke.
        /// </summary>
        private delegate void SetBoxSizesDelegate();
    }

    /// <summary>
    /// Adds nothing to QuadColorGroupData; it gives the large variant a data type of its own.
    /// </summary>
    public class QuadColorGroupLargeData : QuadColorGroupData
    {
        public QuadColorGroupLargeData()
        {
        }
    }

    /// <summary>
    /// Same layout and behavior as QuadColorGroup, with doubled default size and larger fonts.
    /// </summary>
    [ToolboxBitmap(typeof(QuadColorGroupLarge), "ToolboxIcons.QuadColorGroup.ico"), ToolboxName("Summary Group Status (Large)"), CategorizedToolboxItem("Specialized")]
    public class QuadColorGroupLarge : QuadColorGroup
    {
        public QuadColorGroupLarge()
        {
            // Both fonts use the family of the current Font at 20 points; this runs after the base
            // constructor has already laid out the boxes.
            base.CaptionFont = new Font(this.Font.FontFamily, 20f);
            base.BoxFont = new Font(this.Font.FontFamily, 20f);
        }

        /// <summary>
        /// Doubles the base default to 288 by 96.
        /// </summary>
        protected override int DEFAULT_WIDTH
        {
            get
            {
                return 0x120;
            }
        }

        protected override int DEFAULT_HEIGHT
        {
            get
            {
                return 0x60;
            }
        }
    }
    /// <summary>
    /// Data holder for site status with a label-border flag, a caption and an AlarmCountAdaptor.
    /// </summary>
    public class QuadColorSiteData : QuadColorData
    {

        public bool LabelBorder { get; set; }

        public virtual string Caption { get; set; }

        public virtual AlarmCountAdaptor ChannelAdaptor { get; set; }
    }

}
