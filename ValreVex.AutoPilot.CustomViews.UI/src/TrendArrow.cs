using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Trend arrow drawn as two stacked triangles; the lit one follows a linear-regression slope of
    /// the bound channel's values over SamplingPeriod seconds.
    /// </summary>
    [ToolboxBitmap(typeof(TrendArrow), "ToolboxIcons.TrendArrow.ico")]
    [ToolboxName("Trend Arrow")]
    [CategorizedToolboxItem("Meters")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    public class TrendArrow : CustomViewComponentBase, ISupportsMeterChannelAdaptor
    {
        #region Fields

        private DateTime m_lastValueTimestamp;

        /// <summary>
        /// Start of the current sampling window; AddTrendValue compares against it to decide when a
        /// window is complete.
        /// </summary>
        private DateTime m_firstValueTimesamp;

        /// <summary>
        /// Minimum gap between stored samples, set to a tenth of SamplingPeriod when a window
        /// starts, so a 60 s period keeps one sample per 6 s at most.
        /// </summary>
        private TimeSpan m_mininumDuration;

        /// <summary>
        /// Samples of the current window; replaced with a new list at the start of each window, so
        /// no data carries over between windows.
        /// </summary>
        private List<LinearRegressionPoint> m_values;

        /// <summary>
        /// False means the next value starts a new window; AddTrendValue clears it once a trend is
        /// computed.
        /// </summary>
        private bool m_gotFirstValue;

        private Color m_upColor;

        private Color m_downColor;

        private Color m_neutralColor;

        private int m_samplingPeriod;

        private int m_arrowSpacing;

        private Trend m_trend;

        private MeterChannelAdaptor m_adaptor;

        #endregion

        #region Properties

        protected override Size DefaultSize
        {
            get
            {
                return new Size(18, 32);
            }
        }

        /// <summary>
        ///     Determines whether or not the channel is online.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return ChannelAdaptor != null && ChannelAdaptor.IsOnline;
            }
        }

        /// <summary>
        ///     Gets/sets the trend.
        /// </summary>
        /// <value>The trend.</value>
        [Category("Meter"), Description("The trend (up/down/neutral) of the selected meter channel."),
        DisplayName("Trend")]
        public Trend Trend
        {
            get
            {
                return m_trend;
            }

            set
            {
                m_trend = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the Trend property should be persisted.
        /// </summary>
        /// <returns>Always false; the trend is never persisted.</returns>
        public virtual bool ShouldSerializeTrend()
        {
            // Trend is runtime data from the channel, so the designer never writes it out.
            return false;
        }

        /// <summary>
        ///     Returns the default Trend.
        /// </summary>
        /// <returns>An element in the Trend enum.</returns>
        public virtual Trend GetDefaultTrend()
        {
            return Trend.Neutral;
        }

        /// <summary>
        ///     Resets the Trend to its default value.
        /// </summary>
        public virtual void ResetTrend()
        {
            Trend = GetDefaultTrend();
        }

        /// <summary>
        ///     Gets/sets the color to use for the trend arrow when the trend is Up.
        /// </summary>
        [Category("Appearance"), Description("Color of the trend arrow when the trend is Up."),
        DisplayName("Up Color")]
        public Color UpColor
        {
            get
            {
                return m_upColor;
            }

            set
            {
                m_upColor = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the UpColor property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public virtual bool ShouldSerializeUpColor()
        {
            return UpColor != GetDefaultUpColor();
        }

        /// <summary>
        ///     Returns the default UpColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public virtual Color GetDefaultUpColor()
        {
            return Color.Lime;
        }

        /// <summary>
        ///     Resets the UpColor to its default value.
        /// </summary>
        public virtual void ResetUpColor()
        {
            UpColor = GetDefaultUpColor();
        }

        /// <summary>
        ///     Gets/sets the color to use for the trend arrow when the trend is Down.
        /// </summary>
        [Category("Appearance"), Description("Color of the trend arrow when the trend is Down."),
        DisplayName("Down Color")]
        public Color DownColor
        {
            get
            {
                return m_downColor;
            }

            set
            {
                m_downColor = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the DownColor property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public virtual bool ShouldSerializeDownColor()
        {
            return DownColor != GetDefaultDownColor();
        }

        /// <summary>
        ///     Returns the default DownColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public virtual Color GetDefaultDownColor()
        {
            return Color.Lime;
        }

        /// <summary>
        ///     Resets the DownColor to its default value.
        /// </summary>
        public virtual void ResetDownColor()
        {
            DownColor = GetDefaultDownColor();
        }

        /// <summary>
        ///     Gets/sets the color to use for the trend arrow when the trend is Neutral.
        /// </summary>
        [Category("Appearance"), Description("Color of the trend arrow when the trend is Neutral."),
        DisplayName("Neutral Color")]
        public Color NeutralColor
        {
            get
            {
                return m_neutralColor;
            }

            set
            {
                m_neutralColor = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the NeutralColor property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public virtual bool ShouldSerializeNeutralColor()
        {
            return NeutralColor != GetDefaultNeutralColor();
        }

        /// <summary>
        ///     Returns the default NeutralColor.
        /// </summary>
        /// <returns>A Color value.</returns>
        public virtual Color GetDefaultNeutralColor()
        {
            return Color.DarkGreen;
        }

        /// <summary>
        ///     Resets the NeutralColor to its default value.
        /// </summary>
        public virtual void ResetNeutralColor()
        {
            NeutralColor = GetDefaultNeutralColor();
        }

        /// <summary>
        ///     Gets/sets the sampling period (in seconds).
        /// </summary>
        [Category("Meter"), Description("The sampling period (in seconds) used to determine the trend of this channel."),
        DisplayName("Sampling Period")]
        public int SamplingPeriod
        {
            get
            {
                return m_samplingPeriod;
            }

            set
            {
                m_samplingPeriod = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the SamplingPeriod property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public virtual bool ShouldSerializeSamplingPeriod()
        {
            return SamplingPeriod != GetDefaultSamplingPeriod();
        }

        /// <summary>
        ///     Returns the default SamplingPeriod.
        /// </summary>
        /// <returns>An int value.</returns>
        public virtual int GetDefaultSamplingPeriod()
        {
            return 60;
        }

        /// <summary>
        ///     Resets the SamplingPeriod to its default value.
        /// </summary>
        public virtual void ResetSamplingPeriod()
        {
            SamplingPeriod = GetDefaultSamplingPeriod();
        }

        /// <summary>
        ///     Gets/sets the spacing (in pixels) between the up and down arrows.
        /// </summary>
        [Category("Appearance"), Description("The spacing (in pixels) between the up and down arrows."),
        DisplayName("Arrow Spacing")]
        public int ArrowSpacing
        {
            get
            {
                return m_arrowSpacing;
            }

            set
            {
                m_arrowSpacing = value;
                Invalidate();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether or not the ArrowSpacing property should be persisted.
        /// </summary>
        /// <returns>True if the value should be persisted; otherwise false.</returns>
        public virtual bool ShouldSerializeArrowSpacing()
        {
            return ArrowSpacing != GetDefaultArrowSpacing();
        }

        /// <summary>
        ///     Returns the default ArrowSpacing.
        /// </summary>
        /// <returns>An int value.</returns>
        public virtual int GetDefaultArrowSpacing()
        {
            return 2;
        }

        /// <summary>
        ///     Resets the ArrowSpacing to its default value.
        /// </summary>
        public virtual void ResetArrowSpacing()
        {
            ArrowSpacing = GetDefaultArrowSpacing();
        }

        #endregion

        /// <summary>
        ///     Creates a new Trend Arrow.
        /// </summary>
        public TrendArrow()
        {
            // Reset methods go through the property setters, which also call Invalidate; each
            // field starts at its default.
            ResetTrend();
            ResetUpColor();
            ResetDownColor();
            ResetNeutralColor();
            ResetSamplingPeriod();
            ResetArrowSpacing();
        }

        #region Methods

        protected override void Dispose(bool disposing)
        {
            // The adaptor is disposed and detached after base disposal; setting ChannelAdaptor to
            // null also unhooks its events.
            base.Dispose(disposing);

            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }
        }

        /// <summary>
        ///     Gets the coordinates of the up arrow.
        /// </summary>
        /// <returns>An array of co-ordinates.</returns>
        protected Point[] GetUpArrow(int shrink)
        {
            // Integer division; the arrows meet at mid-height less half the spacing.
            var top = (Height - ArrowSpacing) / 2;
            top -= shrink;
            var middle = Width >> 1;
            return new[] { new Point(shrink, top), new Point(middle, shrink), new Point(Width - shrink, top) };
        }

        /// <summary>
        ///     Gets the coordinates of the down arrow.
        /// </summary>
        /// <returns>An array of co-ordinates.</returns>
        protected Point[] GetDownArrow(int shrink)
        {
            var top = (Height + ArrowSpacing) / 2;
            top += shrink;
            var middle = Width >> 1;
            return new[] 
            { 
            new Point(shrink, top), new Point(middle, Height - shrink), new Point(Width - shrink, top)
        };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Only the arrow matching the trend takes its own colour; the other, and both when
            // Neutral, use NeutralColor.
            var upColor = Trend == Trend.Up ? UpColor : NeutralColor;
            var downColor = Trend == Trend.Down ? DownColor : NeutralColor;

            var up = GetUpArrow(0);
            using (Brush b = new SolidBrush(AdjustColor(upColor)))
            {
                e.Graphics.FillPolygon(b, up);
            }

            var down = GetDownArrow(0);
            using (Brush b = new SolidBrush(AdjustColor(downColor)))
            {
                e.Graphics.FillPolygon(b, down);
            }

            DrawBorder(e.Graphics);
        }

        protected override void DrawBorder(Graphics g)
        {
            // Outer (shrink 0) and inner (shrink 1) triangles give a two-pixel bevel in the 3D
            // styles.
            var upBottom = GetUpArrow(0);
            var downBottom = GetDownArrow(0);
            var upTop = GetUpArrow(1);
            var downTop = GetDownArrow(1);

            try
            {
                switch (BorderStyle)
                {
                    case CVBorderStyle.FixedSingle:
                        g.DrawPolygon(SystemPens.WindowFrame, upBottom);
                        g.DrawPolygon(SystemPens.WindowFrame, downBottom);
                        break;

                    // Light pens on the lit edges and dark pens on the shaded ones; Fixed3DReverse
                    // swaps them to look sunken.
                    case CVBorderStyle.Fixed3D:
                        g.DrawLine(SystemPens.ControlLightLight, upBottom[0], upBottom[1]);
                        g.DrawLine(SystemPens.ControlLight, upTop[0], upTop[1]);
                        g.DrawLine(SystemPens.ControlDarkDark, upBottom[1], upBottom[2]);
                        g.DrawLine(SystemPens.ControlDark, upTop[1], upTop[2]);
                        g.DrawLine(SystemPens.ControlDarkDark, upBottom[2], upBottom[0]);
                        g.DrawLine(SystemPens.ControlDark, upTop[2], upTop[0]);

                        g.DrawLine(SystemPens.ControlDarkDark, downBottom[0], downBottom[1]);
                        g.DrawLine(SystemPens.ControlDark, downTop[0], downTop[1]);
                        g.DrawLine(SystemPens.ControlDarkDark, downBottom[1], downBottom[2]);
                        g.DrawLine(SystemPens.ControlDark, downTop[1], downTop[2]);
                        g.DrawLine(SystemPens.ControlLightLight, downBottom[2], downBottom[0]);
                        g.DrawLine(SystemPens.ControlLight, downTop[2], downTop[0]);
                        break;

                    case CVBorderStyle.Fixed3DReverse:
                        g.DrawLine(SystemPens.ControlDarkDark, upBottom[0], upBottom[1]);
                        g.DrawLine(SystemPens.ControlDark, upTop[0], upTop[1]);
                        g.DrawLine(SystemPens.ControlLightLight, upBottom[1], upBottom[2]);
                        g.DrawLine(SystemPens.ControlLight, upTop[1], upTop[2]);
                        g.DrawLine(SystemPens.ControlLightLight, upBottom[2], upBottom[0]);
                        g.DrawLine(SystemPens.ControlLight, upTop[2], upTop[0]);

                        g.DrawLine(SystemPens.ControlLightLight, downBottom[0], downBottom[1]);
                        g.DrawLine(SystemPens.ControlLight, downTop[0], downTop[1]);
                        g.DrawLine(SystemPens.ControlLightLight, downBottom[1], downBottom[2]);
                        g.DrawLine(SystemPens.ControlLight, downTop[1], downTop[2]);
                        g.DrawLine(SystemPens.ControlDarkDark, downBottom[2], downBottom[0]);
                        g.DrawLine(SystemPens.ControlDark, downTop[2], downTop[0]);
                        break;
                }
            }
            catch
            {
                // Ignore any exceptions...
            }
        }

        #region ISupportsMeterChannelAdaptor Members

        /// <summary>
        ///     Gets/sets the ChannelAdaptor for this control.
        /// </summary>
        [Category("Meter"), DefaultValue(null), Description("Assigns a specific meter to this control."),
        DisplayName("Channel Adaptor")]
        public virtual MeterChannelAdaptor ChannelAdaptor
        {
            get
            {
                return m_adaptor;
            }

            set
            {
                // Handlers come off the old adaptor before the swap so it cannot keep updating
                // this control.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                }

                // Resolving is skipped while initializing; OnEndInit resolves once loading is
                // over.
                ResolveAdaptor();
                InvalidateEx();
            }
        }

        #endregion

        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        private void ResolveAdaptor()
        {
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
        }

        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            // Data events can arrive on another thread; the handler re-queues itself on the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
            }
            else if (IsHandleCreated && FindForm() != null && FindForm().IsHandleCreated)
            {
                if (m_gotFirstValue)
                {
                    // Values that arrive sooner than m_mininumDuration after the last stored
                    // sample are dropped.
                    if ((DateTime.Now - m_lastValueTimestamp) >= m_mininumDuration)
                    {
                        AddTrendValue();
                    }
                }
                else
                {
                    // The period is read when a window starts, so changing SamplingPeriod affects
                    // only the next window.
                    m_mininumDuration = new TimeSpan(0, 0, 0, 0, SamplingPeriod * 100);
                    m_values = new List<LinearRegressionPoint>();
                    m_gotFirstValue = true;
                    m_firstValueTimesamp = DateTime.Now;
                    AddTrendValue();
                }
            }
        }

        /// <summary>
        /// Requires m_values to exist and m_adaptor to be set; both hold when called from the data
        /// handler after a window has started.
        /// </summary>
        private void AddTrendValue()
        {
            m_values.Add(new LinearRegressionPoint(m_adaptor.Value, DateTime.Now));
            m_lastValueTimestamp = DateTime.Now;

            // When the window spans SamplingPeriod seconds, the slope sets the trend and the next
            // value opens a fresh window. A zero slope gives Neutral.
            if ((m_lastValueTimestamp - m_firstValueTimesamp).TotalSeconds >= SamplingPeriod)
            {
                var calculator = new LinearRegressionCalculator();
                calculator.Calculate(m_values);

                if (calculator.Slope > 0)
                {
                    Trend = Trend.Up;
                }
                else if (calculator.Slope < 0)
                {
                    Trend = Trend.Down;
                }
                else
                {
                    Trend = Trend.Neutral;
                }

                m_gotFirstValue = false;
            }
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_adaptor_ConnectionStateChanged), sender, e);
                return;
            }

            // A disconnect clears the arrow to Neutral so no stale direction stays shown.
            if (m_adaptor != null && !m_adaptor.IsConnected)
            {
                Trend = Trend.Neutral;
            }

            OnConnectionStateChanged();
        }

        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        #endregion
    }
}
