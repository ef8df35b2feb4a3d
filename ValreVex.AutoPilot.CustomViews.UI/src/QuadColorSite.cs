#region Using directives

using ValreVex.AutoPilot.CustomViews;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

#endregion

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents four different color states of a condition with text labels
    /// displayed in conjunction with the color state.
    /// </summary>
    [ToolboxBitmap(typeof(QuadColorSite), "ToolboxIcons.QuadColorSite.ico")]
    [Core.UI.Design.ToolboxName("Summary Site Status")]
    [Core.UI.Design.CategorizedToolboxItem("Specialized")]
    [HideProperty("Font")]
    [HideProperty("BorderStyle")]
    public class QuadColorSite : QuadColor
    {
        /// <summary>
        /// Virtual so a larger variant can change the starting size; the constructor reads it when
        /// sizing the tile.
        /// </summary>
        protected virtual int DEFAULT_WIDTH
        {
            get
            {
                return 96;
            }
        }

        protected virtual int DEFAULT_HEIGHT
        {
            get
            {
                return 32;
            }
        }

        /// <summary>
        /// The left box shows critical alarm counts and the right box warning counts; only one of
        /// them takes the full width unless both counts are nonzero.
        /// </summary>
        LabelLed m_LeftBox = new LabelLed();
        LabelLed m_RightBox = new LabelLed();
        Label m_Label = new Label();
        ToolTip m_ToolTip = new ToolTip();
        ToolTip m_ToolTipRight = new ToolTip();
        private int m_LeftValue;
        private int m_RightValue;
        private bool m_UnconnectedValue;
        private AlarmCountAdaptor m_adaptor;


        /// <summary>
        /// Initializes a new instance of the <see cref="QuadColorSite" /> class.
        /// </summary>
        public QuadColorSite()
        {
            // bind the box colors
            m_LeftBox.OnColor = this.LeftColor;
            // On and off colors are kept the same because the boxes are always on; only the color
            // and label carry meaning.
            m_RightBox.OnColor = this.RightColor;
            m_LeftBox.OffColor = this.LeftColor;
            m_RightBox.OffColor = this.RightColor;

            // turn on both boxes
            m_LeftBox.Value = true;
            m_RightBox.Value = true;

            // don't show on/off status in the boxes
            m_LeftBox.IndicateState = false;
            m_RightBox.IndicateState = false;

            // don't use automatic off color
            m_LeftBox.AutoOffColor = false;
            m_RightBox.AutoOffColor = false;

            // show recessed borders on boxes
            m_LeftBox.BorderStyle = CVBorderStyle.Recessed;
            m_RightBox.BorderStyle = CVBorderStyle.Recessed;

            // These sample counts show both boxes at design time and are replaced once the adaptor
            // reports data.
            this.LeftValue = 768;
            this.RightValue = 555;

            // Size is set before the boxes are laid out, because FormatBoxes and SetBoxSizes read
            // Width and Height.
            this.Size = new Size(this.DEFAULT_WIDTH, this.DEFAULT_HEIGHT);

            this.Controls.Add(m_LeftBox);
            this.Controls.Add(m_RightBox);
            this.Controls.Add(m_Label);

            // This runs after the three children are added, so a click on any of them goes through
            // child_Click and the tile as a whole responds.
            foreach (Control c in this.Controls)
            {
                c.Click += new EventHandler(child_Click);
            }

            // ShowAlways lets a tip appear even when the parent form is not the active window.
            m_ToolTip.ShowAlways = true;
            m_ToolTipRight.ShowAlways = true;

            // Tooltip text is worked out on mouse enter rather than stored, so it always reflects
            // the current counts and connection state.
            m_LeftBox.MouseEnter += new EventHandler(m_LeftBox_MouseEnter);
            m_RightBox.MouseEnter += new EventHandler(m_RightBox_MouseEnter);
            FormatBoxes();
            SetBoxSizes();

        }

        protected override void SetDesignMode(Boolean b)
        {
            this.m_Label.OverrideDesignMode = b;
            this.m_LeftBox.OverrideDesignMode = b;
            this.m_RightBox.OverrideDesignMode = b;
        }

        /// <summary>
        /// Refreshes the fonts.
        /// </summary>
        protected override void RefreshFonts()
        {
            this.m_Label.Font = this.CaptionFont;
            this.m_LeftBox.Font = this.BoxFont;
            this.m_RightBox.Font = this.BoxFont;
        }

        /// <summary>
        /// Invalidates this instance.
        /// </summary>
        protected override void InvalidateEx()
        {
            this.m_Label.Invalidate();
            this.m_LeftBox.Invalidate();
            this.m_RightBox.Invalidate();
            base.InvalidateEx();
        }

        void m_RightBox_MouseEnter(object sender, EventArgs e)
        {
            // The right box has no width unless there are warnings, so its tip is left blank in
            // every other state. With LeftValue 0 and RightValue 3 it reads "Warning Alarms: 3".
            if (UnconnectedValue)
                m_ToolTipRight.SetToolTip(m_RightBox, "");
            else if (this.LeftValue == 0 && this.RightValue == 0)
                m_ToolTipRight.SetToolTip(m_RightBox, "");
            else if (this.LeftValue == 0)
                m_ToolTipRight.SetToolTip(m_RightBox, "Warning Alarms: " + this.RightValue);
            else if (this.RightValue == 0)
                m_ToolTipRight.SetToolTip(m_RightBox, "");
            else
                m_ToolTipRight.SetToolTip(m_RightBox, "Warning Alarms: " + this.RightValue);
        }

        void m_LeftBox_MouseEnter(object sender, EventArgs e)
        {
            // The left box fills the tile when unconnected, all clear or critical only, so it
            // carries the connection messages. When only warnings exist it has zero width and its
            // tip is blank.
            if (UnconnectedValue)
                m_ToolTip.SetToolTip(m_LeftBox, "Site is not connected");
            else if (this.LeftValue == 0 && this.RightValue == 0)
                m_ToolTip.SetToolTip(m_LeftBox, "Site is connected" + Environment.NewLine + "No warning or critical alarms reported.");
            else if (this.LeftValue == 0)
                m_ToolTip.SetToolTip(m_LeftBox, "");
            else if (this.RightValue == 0)
                m_ToolTip.SetToolTip(m_LeftBox, "Critical Alarms: " + this.LeftValue);
            else
                m_ToolTip.SetToolTip(m_LeftBox, "Critical Alarms: " + this.LeftValue);
        }

        /// <summary>
        /// Used to marshal SetBoxSizes onto the UI thread, since value changes may arrive from
        /// adaptor events on another thread.
        /// </summary>
        private delegate void SetBoxSizesDelegate();

        /// <summary>
        /// Resizes the inner boxes based on the borders, captions, and outer bounds.
        /// </summary>
        protected override void SetBoxSizes()
        {
            // make sure we re on the proper thread
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the layout and returns at once, so the caller does not wait
                // on the UI thread.
                this.BeginInvoke(new SetBoxSizesDelegate(SetBoxSizes));
                return;
            }

            // get the border width
            int borderWidth = this.LabelBorder ? SystemInformation.BorderSize.Width : 0;

            // The label spans the full width and is one font line tall, plus one pixel and a
            // border on each side. For example, a 13 px font with a 1 px border gives 13 + 2 * 2 =
            // 17.
            m_Label.Size = new Size(
                this.Width,
                this.m_Label.Font.Height + (borderWidth + 1) * 2);

            // The boxes sit below the caption; the right box starts where the left one ends, so a
            // zero-width left box puts the right box at x = 0.
            m_LeftBox.Location = new Point(0, m_Label.Font.Height + this.BorderMargin
                + borderWidth);
            m_LeftBox.Size = new Size(this.LeftBoxSize, this.Height - this.m_Label.Font.Height - this.BorderMargin);

            m_RightBox.Location = new Point(this.LeftBoxSize, m_Label.Font.Height + this.BorderMargin
                + borderWidth);
            m_RightBox.Size = new Size(this.RightBoxSize, this.Height - this.m_Label.Font.Height - this.BorderMargin);
        }

        /// <summary>
        /// Sets the automatic properties.
        /// </summary>
        /// <param name="b">if set to <see langword="true" /> [b].</param>
        protected override void SetAutomaticProperties(bool b)
        {
            // Base properties are applied first, then the caption takes the unit name. With no
            // adaptor or unit, null is passed for the caption.
            base.SetAutomaticProperties(b);

            if (this.ChannelAdaptor != null && this.ChannelAdaptor.Unit != null)
            {
                this.SetAutomaticProperty("Caption", this.ChannelAdaptor.Unit.UnitName, this.AutomaticallySetRelatedProperties);
            }
            else
            {
                this.SetAutomaticProperty("Caption", null, this.AutomaticallySetRelatedProperties);
            }
        }

        /// <summary>
        /// Gets or sets the draw label border.
        /// </summary>
        /// <value>The draw label border.</value>
        [Category("Appearance"),
        DisplayName("Label Border"),
        Description("Draw a border around the label.")]
        public bool LabelBorder
        {
            get
            {
                // Label border state is stored only as the label's BorderStyle, so no separate
                // field can fall out of step with it.
                return this.m_Label.BorderStyle == CVBorderStyle.Recessed;
            }

            set
            {
                this.m_Label.BorderStyle = value ?
                    CVBorderStyle.Recessed : CVBorderStyle.None;
            }
        }

        /// <summary>
        /// Gets or sets the caption of the display - the text above the boxes.
        /// </summary>
        /// <value>The caption of the display - the text above the boxes.</value>
        [Category("Appearance"),
        DisplayName("Caption"),
        Description("The caption above the boxes.  This is read-only if the Automatically Set Related Properties is true."),
        ReadOnly(false)]
        public virtual string Caption
        {
            get
            {
                // Caption is the label's text; when automatic properties are on it is overwritten
                // by the unit name.
                return this.m_Label.Text;
            }

            set
            {
                this.m_Label.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the background color for the control.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Drawing.Color" /> that represents the background color of the control.</returns>
        public override Color BackColor
        {
            get
            {
                // Only the caption label holds the back color; the boxes keep their own colors.
                return this.m_Label.BackColor;
            }

            set
            {
                this.m_Label.BackColor = value;
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        /// <value></value>
        public override Color ForeColor
        {
            get
            {
                return this.m_Label.ForeColor;
            }

            set
            {
                // The label and both box labels share one text color for both on and off states.
                this.m_Label.ForeColor = value;
                this.m_LeftBox.OnLabelColor = value;
                this.m_RightBox.OnLabelColor = value;
                this.m_LeftBox.OffLabelColor = value;
                this.m_RightBox.OffLabelColor = value;

                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets the value for the left box
        /// </summary>
        /// <value>The left value.</value>
        [Category("Value"),
        DisplayName("Left Value"),
        Description("The value in the left box.")]
        public virtual int LeftValue
        {
            get
            {
                return m_LeftValue;
            }
            set
            {
                // Each count change lays the tile out again because it can change which boxes are
                // visible and how wide they are.
                m_LeftValue = value;
                FormatBoxes();
                SetBoxSizes();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the value for the right box
        /// </summary>
        /// <value>The right value.</value>
        [Category("Value"),
        DisplayName("Right Value"),
        Description("The value in the right box.")]
        public virtual int RightValue
        {
            get
            {
                return m_RightValue;
            }
            set
            {
                m_RightValue = value;
                FormatBoxes();
                SetBoxSizes();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the value for the unconnected
        /// </summary>
        /// <value>The unconnected value.</value>
        [Category("Value"),
        Description("The value in the unconnected state.")]
        public virtual bool UnconnectedValue
        {
            get
            {
                return m_UnconnectedValue;
            }
            set
            {
                // Unconnected takes priority over the counts in FormatBoxes and in both tooltips.
                m_UnconnectedValue = value;
                FormatBoxes();
                SetBoxSizes();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the channel adaptor.
        /// </summary>
        /// <value>The channel adaptor.</value>
        [Category("Adaptor"),
        DefaultValue(null),
        DisplayName("Channel Adaptor"),
        Description("Assigns a site to this control.")]
        public virtual AlarmCountAdaptor ChannelAdaptor
        {
            get
            {
                return m_adaptor;
            }
            set
            {
                // Handlers are removed from the old adaptor before the new one is set, so a
                // replaced adaptor no longer drives this control.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= new EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged -= new EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged -= new EventHandler(m_adaptor_ConnectionStateChanged);
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += new EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged += new EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged += new EventHandler(m_adaptor_ConnectionStateChanged);
                }

                // Resolving right away binds the new adaptor and applies its automatic properties,
                // unless the control is still initializing.
                ResolveAdaptor();

                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the automatically set related
        /// properties should be set based on the channel adaptor.
        /// </summary>
        /// <value><c>true</c> if [automatically set related properties]; otherwise, <c>false</c>.</value>
        [Category("Adaptor"),
        DefaultValue(false),
        DisplayName("Automatically Set Related Properties"),
        Description("Set to true to automatically assign parameters from the channel adaptor to the related properties.")]
        public bool AutomaticallySetRelatedProperties
        {
            get
            {
                // Without an adaptor this always reads false, and setting it does nothing because
                // the flag lives on the adaptor.
                return (m_adaptor != null) && m_adaptor.AutoSetProperties;
            }
            set
            {
                if (m_adaptor != null)
                {
                    m_adaptor.AutoSetProperties = value;
                    ResolveAdaptor();

                    this.InvalidateEx();
                }
            }
        }
        /// <summary>
        /// Called when the control is placed after initialization.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            // Adaptor resolution is skipped while initializing, so it is done here once all
            // designer properties have been set.
            ResolveAdaptor();
        }

        /// <summary>
        /// Resolves the adaptor.
        /// </summary>
        private void ResolveAdaptor()
        {
            // Resolving during initialization could run before the designer has set the rest of
            // the properties.
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);
        }

        /// <summary>
        /// Handles the ConnectionStateChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        /// <summary>
        /// Handles the DataChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        /// <summary>
        /// Handles the BindingChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        /// <summary>
        /// Updates the values.
        /// </summary>
        private void UpdateValues()
        {
            // Adaptor events may arrive on another thread; the update is queued onto the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateValues));
                return;
            }
            // This assumes the adaptor has a unit and a site. Each assignment below triggers its
            // own layout pass.
            this.UnconnectedValue = !m_adaptor.Unit.MySite.IsSiteGettingChannelData();
            this.LeftValue = m_adaptor.Unit.AlarmList.ActiveCriticalAlarmCount;
            this.RightValue = m_adaptor.Unit.AlarmList.ActiveWarningAlarmCount;
            this.Invalidate();
        }

        /// <summary>
        /// Formats the boxes based on the values.
        /// </summary>
        protected override void FormatBoxes()
        {
            // Branch order sets precedence: unconnected, then all clear, then warnings only, then
            // criticals only, then both. Each branch decides which box gets the width.
            if (UnconnectedValue)
            {
                //Unconnected
                LeftBoxSize = this.Width;
                // Because the right box gets zero width, the left box alone shows the unconnected
                // or good color.
                RightBoxSize = 0;
                m_LeftBox.OnColor = UnconnectedColor;
                m_LeftBox.OffColor = UnconnectedColor;
                m_LeftBox.OnLabel = "";
                m_LeftBox.OffLabel = "";
            }
            else if (this.LeftValue == 0 && this.RightValue == 0)
            {
                //All Good
                LeftBoxSize = this.Width;
                RightBoxSize = 0;
                // The colors are assigned only when they differ, which may avoid needless repaints
                // in LabelLed.
                if (m_LeftBox.OnColor != this.GoodColor)
                {
                    m_LeftBox.OnColor = this.GoodColor;
                }
                if (m_LeftBox.OffColor != this.GoodColor)
                {
                    m_LeftBox.OffColor = this.GoodColor;
                }
                m_LeftBox.OnLabel = "";
                m_LeftBox.OffLabel = "";

            }
            else if (this.LeftValue == 0)
            {
                // only warnings
                RightBoxSize = this.Width;
                // The left box collapses so the warning count fills the tile.
                LeftBoxSize = 0;
                m_RightBox.OnColor = this.RightColor;
                m_RightBox.OffColor = this.RightColor;
                m_RightBox.OnLabel = m_RightBox.OffLabel = RightValue.ToString();

            }
            else if (this.RightValue == 0)
            {
                // only criticals
                LeftBoxSize = this.Width;
                RightBoxSize = 0;
                m_LeftBox.OnColor = this.LeftColor;
                m_LeftBox.OffColor = this.LeftColor;
                m_LeftBox.OnLabel = m_LeftBox.OffLabel = LeftValue.ToString();

            }
            else
            {
                // both
                LeftBoxSize = this.Width / 2;
                m_LeftBox.OnColor = this.LeftColor;
                m_LeftBox.OffColor = this.LeftColor;

                RightBoxSize = this.Width / 2;
                m_RightBox.OnColor = this.RightColor;
                m_RightBox.OffColor = this.RightColor;

                m_LeftBox.OnLabel = m_LeftBox.OffLabel = LeftValue.ToString();
                m_RightBox.OnLabel = m_RightBox.OffLabel = RightValue.ToString();
            }
        }

        /// <summary>
        /// These widths are set by FormatBoxes and read by SetBoxSizes, so FormatBoxes must run
        /// first.
        /// </summary>
        private int LeftBoxSize { get; set; }
        private int RightBoxSize { get; set; }

    }
}
