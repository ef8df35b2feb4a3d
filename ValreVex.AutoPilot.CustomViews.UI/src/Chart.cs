namespace ValreVex.AutoPilot.CustomViews.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    using ValreVex.AutoPilot.Charts;
    using ValreVex.Core.UI;
    using ValreVex.Core.UI.Design;

    /// <summary>
    /// Represents a chart that plots channel data over a time window.
    /// </summary>
    [ToolboxBitmap(typeof(Chart), "ToolboxIcons.Chart.ico")]
    [ToolboxName("Chart")]
    [CategorizedToolboxItem("Meters")]
    public class Chart : CustomViewComponentBase
    {
        /// <summary>
        /// Defines the default value for the <see cref="TitleFont"/> property.
        /// </summary>
        private static readonly Font s_titleFont = new Font(
            "Microsoft Sans Serif",
            8.25F,
            FontStyle.Bold);

        /// <summary>
        /// Defines the margins (in pixels) surrounding the chart.
        /// </summary>
        private const int ChartMargin = 4;

        /// <summary>
        /// Defines a string used to calculate the width of the labels and axis.
        /// </summary>
        private const string FullLengthValueLabel = "-0000.0";

        /// <summary>
        /// Defines a fraction of the data range used to overrun the minimum and
        /// maximum values so that the data line remains visible.
        /// </summary>
        private const float MinMaxOverrun = 0.1F;

        /// <summary>
        /// The value for the <see cref="Title"/> property.
        /// </summary>
        private string m_title;

        /// <summary>
        /// The value for the <see cref="TitleColor"/> property.
        /// </summary>
        private Color m_titleColor;

        /// <summary>
        /// The value for the <see cref="TitleFont"/> property.
        /// </summary>
        private Font m_titleFont;

        /// <summary>
        /// The value for the <see cref="XAxis"/> property.
        /// </summary>
        private ChartXAxis m_xAxis;

        /// <summary>
        /// The value for the <see cref="LeftYAxis"/> property
        /// </summary>
        private ChartYAxis m_leftYAxis;

        /// <summary>
        /// The value for the <see cref="RightYAxis"/> property
        /// </summary>
        private ChartYAxis m_rightYAxis;

        /// <summary>
        /// The value for the <see cref="XAxisGridLines"/> property.
        /// </summary>
        private ChartGridLine m_xAxisGridLines;

        /// <summary>
        /// The value for the <see cref="YAxisGridLines"/> property
        /// </summary>
        private ChartGridLine m_yAxisGridLines;

        /// <summary>
        /// The value for the <see cref="ShowLegend"/> property
        /// </summary>
        private bool m_showLegend;

        /// <summary>
        /// The value for the <see cref="LegendAlignment"/> property.
        /// </summary>
        private ChartLegendAlignment m_legendAlignment;

        /// <summary>
        /// The value for the <see cref="LegendBackColor"/> property.
        /// </summary>
        private Color m_legendBackColor;

        /// <summary>
        /// The value for the <see cref="LegendForeColor"/> property.
        /// </summary>
        private Color m_legendForeColor;

        /// <summary>
        /// The value for the <see cref="LegendBorderColor"/> property.
        /// </summary>
        private Color m_legendBorderColor;

        /// <summary>
        /// The value for the <see cref="ShowLegendBorder"/> property.
        /// </summary>
        private bool m_showLegendBorder;

        /// <summary>
        /// The value for the <see cref="Duration"/> property.
        /// </summary>
        private int m_duration;

        /// <summary>
        /// The value for the <see cref="ChartAreaBackColor"/> property.
        /// </summary>
        private Color m_chartAreaBackColor;

        /// <summary>
        /// The value for the <see cref="Lines"/> property.
        /// </summary>
        private ChartLineCollection m_lines;

        #region Overrides

        /// <summary>
        /// Gets the default <see cref="Size"/> for this control.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(400, 150);
            }
        }

        #endregion

        /// <summary>
        /// Gets the default value for the <see cref="CustomViewComponentBase.BackColor" />
        /// property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="CustomViewComponentBase.BackColor"/>
        /// property.
        /// </returns>
        public override Color GetDefaultBackColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Gets the default value for the <see cref="CustomViewComponentBase.ForeColor" />
        /// property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="CustomViewComponentBase.ForeColor"/>
        /// property.
        /// </returns>
        public override Color GetDefaultForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Gets the default value for the <see cref="CustomViewComponentBase.AntiAliased" />
        /// property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="CustomViewComponentBase.AntiAliased"/>
        /// property.
        /// </returns>
        public override bool GetDefaultAntiAliased()
        {
            return false;
        }

        /// <summary>
        /// Gets or sets the lines to be shown on the chart.
        /// </summary>
        [DisplayName("Chart Lines")]
        [Description("Definitions of each line that will appear on the chart.")]
        [Category("Data")]
        public ChartLineCollection Lines
        {
            get
            {
                return this.m_lines;
            }

            set
            {
                // Detaching from the old collection before the swap and attaching to the new one
                // afterwards keeps exactly one subscription per cache.
                this.ClearChartEvents();
                this.m_lines = value;
                this.BindChartEvents();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Determines whether the <see cref="Lines"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the lines are set.
        /// </returns>
        public virtual bool ShouldSerializeLines()
        {
            return this.Lines != null;
        }

        /// <summary>
        /// Gets or sets the length of time (in seconds) displayed on the chart.
        /// </summary>
        [Description("Duration (in seconds) shown on the chart.")]
        [Category("Data")]
        [DisplayName("Duration (sec)")]
        public int Duration
        {
            get
            {
                return this.m_duration;
            }

            set
            {
                // A new Duration is not passed on to caches that are already bound; BindToCache
                // receives Duration only when Lines is set or initialization ends.
                this.m_duration = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="Duration"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="Duration"/> property.
        /// </returns>
        public virtual int GetDefaultDuration()
        {
            return 300;
        }

        /// <summary>
        /// Resets the <see cref="Duration"/> to the default.
        /// </summary>
        public virtual void ResetDuration()
        {
            this.Duration = this.GetDefaultDuration();
        }

        /// <summary>
        /// Determines whether the <see cref="Duration"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeDuration()
        {
            return this.Duration != this.GetDefaultDuration();
        }

        /// <summary>
        /// Gets or sets the title of the chart.
        /// </summary>
        [Description("Chart title.")]
        [Category("Title")]
        public string Title
        {
            get
            {
                return this.m_title;
            }

            set
            {
                this.m_title = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="Title"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="Title"/> property.
        /// </returns>
        public virtual string GetDefaultTitle()
        {
            return "";
        }

        /// <summary>
        /// Resets the <see cref="Title"/> to the default.
        /// </summary>
        public virtual void ResetTitle()
        {
            this.Title = this.GetDefaultTitle();
        }

        /// <summary>
        /// Determines whether the <see cref="Title"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeTitle()
        {
            return this.Title != this.GetDefaultTitle();
        }

        /// <summary>
        /// Gets or sets the color of the chart title.
        /// </summary>
        [DisplayName("Title Color")]
        [Description("Color of the chart title.")]
        [Category("Title")]
        public Color TitleColor
        {
            get
            {
                return this.m_titleColor;
            }

            set
            {
                this.m_titleColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="TitleColor"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="TitleColor"/> property.
        /// </returns>
        public virtual Color GetDefaultTitleColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="TitleColor"/> to the default.
        /// </summary>
        public virtual void ResetTitleColor()
        {
            this.TitleColor = this.GetDefaultTitleColor();
        }

        /// <summary>
        /// Determines whether the <see cref="TitleColor"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeTitleColor()
        {
            return this.TitleColor != this.GetDefaultTitleColor();
        }

        /// <summary>
        /// Gets or sets the font that is used for the chart title.
        /// </summary>
        [DisplayName("Title Font")]
        [Description("Font used for the chart title.")]
        [Category("Title")]
        public Font TitleFont
        {
            get
            {
                // The stored font is kept in unscaled form and scaled on every read, so values
                // written by the designer stay independent of the display scale.
                return this.GetScaledFont(this.m_titleFont);
            }

            set
            {
                this.m_titleFont = this.SetScaledFont(value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="TitleFont"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="TitleFont"/> property.
        /// </returns>
        public virtual Font GetDefaultTitleFont()
        {
            return s_titleFont;
        }

        /// <summary>
        /// Resets the <see cref="TitleFont"/> to the default.
        /// </summary>
        public virtual void ResetTitleFont()
        {
            this.TitleFont = this.GetDefaultTitleFont();
        }

        /// <summary>
        /// Determines whether the <see cref="TitleFont"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeTitleFont()
        {
            // The getter returns a scaled font, so this compares that font with the shared default
            // instance.
            return this.TitleFont != this.GetDefaultTitleFont();
        }

        /// <summary>
        /// Gets or sets the X Axis settings for the Chart.
        /// </summary>
        [DisplayName("X Axis")]
        [Description("X axis settings for the chart.")]
        [Category("Chart Axis")]
        public ChartXAxis XAxis
        {
            get
            {
                return this.m_xAxis;
            }

            set
            {
                this.m_xAxis = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="XAxis"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="XAxis"/> property.
        /// </returns>
        public virtual ChartXAxis GetDefaultXAxis()
        {
            return new ChartXAxis();
        }

        /// <summary>
        /// Resets the <see cref="XAxis"/> to the default.
        /// </summary>
        public virtual void ResetXAxis()
        {
            this.XAxis = this.GetDefaultXAxis();
        }

        /// <summary>
        /// Determines whether the <see cref="XAxis"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeXAxis()
        {
            // These compare references against a newly created default, so an axis object edited
            // in place is always serialized.
            return this.XAxis != this.GetDefaultXAxis();
        }

        /// <summary>
        /// Gets or sets the left Y axis settings for the Chart.
        /// </summary>
        [DisplayName("Left Y Axis")]
        [Description("Y axis settings for the left-hand Y axis")]
        [Category("Chart Axis")]
        public ChartYAxis LeftYAxis
        {
            get
            {
                return this.m_leftYAxis;
            }

            set
            {
                this.m_leftYAxis = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="LeftYAxis"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="LeftYAxis"/> property.
        /// </returns>
        public virtual ChartYAxis GetDefaultLeftYAxis()
        {
            return new ChartYAxis(true);
        }

        /// <summary>
        /// Resets the <see cref="LeftYAxis"/> to the default.
        /// </summary>
        public virtual void ResetLeftYAxis()
        {
            this.LeftYAxis = this.GetDefaultLeftYAxis();
        }

        /// <summary>
        /// Determines whether the <see cref="LeftYAxis"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeLeftYAxis()
        {
            return this.LeftYAxis != this.GetDefaultLeftYAxis();
        }

        /// <summary>
        /// Gets or sets the right Y axis settings for the Chart.
        /// </summary>
        [DisplayName("Right Y Axis")]
        [Description("Y axis settings for the right-hand Y axis")]
        [Category("Chart Axis")]
        public ChartYAxis RightYAxis
        {
            get
            {
                return this.m_rightYAxis;
            }

            set
            {
                this.m_rightYAxis = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="RightYAxis"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="RightYAxis"/> property.
        /// </returns>
        public virtual ChartYAxis GetDefaultRightYAxis()
        {
            return new ChartYAxis(false);
        }

        /// <summary>
        /// Resets the <see cref="RightYAxis"/> to the default.
        /// </summary>
        public virtual void ResetRightYAxis()
        {
            this.RightYAxis = this.GetDefaultRightYAxis();
        }

        /// <summary>
        /// Determines whether the <see cref="RightYAxis"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeRightYAxis()
        {
            return this.RightYAxis != this.GetDefaultRightYAxis();
        }

        /// <summary>
        /// Gets or sets the X Axis grid line settings
        /// </summary>
        [DisplayName("X Axis Grid Lines")]
        [Description("X axis grid line settings")]
        [Category("Chart Axis")]
        public ChartGridLine XAxisGridLines
        {
            get
            {
                return this.m_xAxisGridLines;
            }

            set
            {
                this.m_xAxisGridLines = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="XAxisGridLines"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="XAxisGridLines"/> property.
        /// </returns>
        public virtual ChartGridLine GetDefaultXAxisGridLines()
        {
            return new ChartGridLine();
        }

        /// <summary>
        /// Resets the <see cref="XAxisGridLines"/> to the default.
        /// </summary>
        public virtual void ResetXAxisGridLines()
        {
            this.XAxisGridLines = this.GetDefaultXAxisGridLines();
        }

        /// <summary>
        /// Determines whether the <see cref="XAxisGridLines"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeXAxisGridLines()
        {
            return this.XAxisGridLines != this.GetDefaultXAxisGridLines();
        }

        /// <summary>
        /// Gets or sets the Y Axis grid line settings
        /// </summary>
        [DisplayName("Y Axis Grid Lines")]
        [Description("Y axis grid line settings")]
        [Category("Chart Axis")]
        public ChartGridLine YAxisGridLines
        {
            get
            {
                return this.m_yAxisGridLines;
            }

            set
            {
                this.m_yAxisGridLines = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="YAxisGridLines"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="YAxisGridLines"/> property.
        /// </returns>
        public virtual ChartGridLine GetDefaultYAxisGridLines()
        {
            return new ChartGridLine();
        }

        /// <summary>
        /// Resets the <see cref="YAxisGridLines"/> to the default.
        /// </summary>
        public virtual void ResetYAxisGridLines()
        {
            this.YAxisGridLines = this.GetDefaultYAxisGridLines();
        }

        /// <summary>
        /// Determines whether the <see cref="YAxisGridLines"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeYAxisGridLines()
        {
            return this.YAxisGridLines != this.GetDefaultYAxisGridLines();
        }

        /// <summary>
        /// Gets or sets whether the legend is visible
        /// </summary>
        [DisplayName("Show Legend")]
        [Description("Shows the legend on the chart when true.")]
        [Category("Legend")]
        public bool ShowLegend
        {
            get
            {
                return this.m_showLegend;
            }

            set
            {
                this.m_showLegend = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="ShowLegend"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="ShowLegend"/> property.
        /// </returns>
        public virtual bool GetDefaultShowLegend()
        {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowLegend"/> to the default.
        /// </summary>
        public virtual void ResetShowLegend()
        {
            this.ShowLegend = this.GetDefaultShowLegend();
        }

        /// <summary>
        /// Determines whether the <see cref="ShowLegend"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeShowLegend()
        {
            return this.ShowLegend != GetDefaultShowLegend();
        }

        /// <summary>
        /// Gets or sets the position of the legend
        /// </summary>
        [DisplayName("Legend Position")]
        [Description("Position of the legend on the chart.")]
        [Category("Legend")]
        public ChartLegendAlignment LegendAlignment
        {
            get
            {
                return this.m_legendAlignment;
            }

            set
            {
                this.m_legendAlignment = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="LegendAlignment"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="LegendAlignment"/> property.
        /// </returns>
        public virtual ChartLegendAlignment GetDefaultLegendAlignment()
        {
            return ChartLegendAlignment.Right;
        }

        /// <summary>
        /// Resets the <see cref="LegendAlignment"/> to the default.
        /// </summary>
        public virtual void ResetLegendAlignment()
        {
            this.LegendAlignment = this.GetDefaultLegendAlignment();
        }

        /// <summary>
        /// Determines whether the <see cref="LegendAlignment"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeLegendAlignment()
        {
            return this.LegendAlignment != this.GetDefaultLegendAlignment();
        }

        /// <summary>
        /// Gets or sets the background color of the legend
        /// </summary>
        [DisplayName("Legend Background Color")]
        [Description("Color used for the background of the legend.")]
        [Category("Legend")]
        public Color LegendBackColor
        {
            get
            {
                return this.m_legendBackColor;
            }

            set
            {
                this.m_legendBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="LegendBackColor"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="LegendBackColor"/> property.
        /// </returns>
        public virtual Color GetDefaultLegendBackColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Resets the <see cref="LegendBackColor"/> to the default.
        /// </summary>
        public virtual void ResetLegendBackColor()
        {
            this.LegendBackColor = this.GetDefaultLegendBackColor();
        }

        /// <summary>
        /// Determines whether the <see cref="LegendBackColor"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeLegendBackColor()
        {
            return this.LegendBackColor != this.GetDefaultLegendBackColor();
        }

        /// <summary>
        /// Gets or sets the text color of the legend
        /// </summary>
        [DisplayName("Legend Foreground Color")]
        [Description("Color used for the foreground of the legend.")]
        [Category("Legend")]
        public Color LegendForeColor
        {
            get
            {
                return this.m_legendForeColor;
            }

            set
            {
                this.m_legendForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="LegendForeColor"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="LegendForeColor"/> property.
        /// </returns>
        public virtual Color GetDefaultLegendForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="LegendForeColor"/> to the default.
        /// </summary>
        public virtual void ResetLegendForeColor()
        {
            this.LegendForeColor = this.GetDefaultLegendForeColor();
        }

        /// <summary>
        /// Determines whether the <see cref="LegendForeColor"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeLegendForeColor()
        {
            return this.LegendForeColor != this.GetDefaultLegendForeColor();
        }

        /// <summary>
        /// Gets or sets the border color of the legend
        /// </summary>
        [DisplayName("Legend Border Color")]
        [Description("Color used for the border of the legend.")]
        [Category("Legend")]
        public Color LegendBorderColor
        {
            get
            {
                return this.m_legendBorderColor;
            }

            set
            {
                this.m_legendBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="LegendBorderColor"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="LegendBorderColor"/> property.
        /// </returns>
        public virtual Color GetDefaultLegendBorderColor()
        {
            return Color.Silver;
        }

        /// <summary>
        /// Resets the <see cref="LegendBorderColor"/> to the default.
        /// </summary>
        public virtual void ResetLegendBorderColor()
        {
            this.LegendBorderColor = this.GetDefaultLegendBorderColor();
        }

        /// <summary>
        /// Determines whether the <see cref="LegendBorderColor"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeLegendBorderColor()
        {
            return this.LegendBorderColor != this.GetDefaultLegendBorderColor();
        }

        /// <summary>
        /// Gets or sets whether to render the legend border
        /// </summary>
        [DisplayName("Show Legend Border")]
        [Description("Draws a border around the legend when true.")]
        [Category("Legend")]
        public bool ShowLegendBorder
        {
            get
            {
                return this.m_showLegendBorder;
            }

            set
            {
                this.m_showLegendBorder = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="ShowLegendBorder"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="ShowLegendBorder"/> property.
        /// </returns>
        public virtual bool GetDefaultShowLegendBorder()
        {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowLegendBorder"/> to the default.
        /// </summary>
        public virtual void ResetShowLegendBorder()
        {
            this.ShowLegendBorder = this.GetDefaultShowLegendBorder();
        }

        /// <summary>
        /// Determines whether the <see cref="ShowLegendBorder"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeShowLegendBorder()
        {
            return this.ShowLegendBorder != GetDefaultShowLegendBorder();
        }

        /// <summary>
        /// Gets or sets the background color of the main chart area
        /// </summary>
        [DisplayName("Chart Area Background Color")]
        [Description("Background color of the main chart area.")]
        [Category("Appearance")]
        public Color ChartAreaBackColor
        {
            get
            {
                return this.m_chartAreaBackColor;
            }

            set
            {
                this.m_chartAreaBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="ChartAreaBackColor"/> property.
        /// </summary>
        /// <returns>
        /// The default value for the <see cref="ChartAreaBackColor"/> property.
        /// </returns>
        public virtual Color GetDefaultChartAreaBackColor()
        {
            return Color.WhiteSmoke;
        }

        /// <summary>
        /// Resets the <see cref="ChartAreaBackColor"/> to the default.
        /// </summary>
        public virtual void ResetChartAreaBackColor()
        {
            this.ChartAreaBackColor = this.GetDefaultChartAreaBackColor();
        }

        /// <summary>
        /// Determines whether the <see cref="ChartAreaBackColor"/> property should be serialized
        /// by the windows forms designer.
        /// </summary>
        /// <returns>
        /// True if the value differs from the default.
        /// </returns>
        public virtual bool ShouldSerializeChartAreaBackColor()
        {
            return this.ChartAreaBackColor != GetDefaultChartAreaBackColor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Chart"/> class.
        /// </summary>
        public Chart()
        {
            // The defaults are set through the property setters, so each one also invalidates the
            // control.
            this.ResetTitle();
            this.ResetDuration();
            this.ResetTitleColor();
            this.ResetTitleFont();
            this.ResetXAxis();
            this.ResetLeftYAxis();
            this.ResetRightYAxis();
            this.ResetXAxisGridLines();
            this.ResetYAxisGridLines();
            this.ResetShowLegend();
            this.ResetLegendAlignment();
            this.ResetLegendBackColor();
            this.ResetLegendForeColor();
            this.ResetLegendBorderColor();
            this.ResetShowLegendBorder();
            this.ResetChartAreaBackColor();
        }

        /// <summary>
        /// Completes initialization and binds the chart lines to their data caches.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            // The lines are bound only after designer initialization has finished, when Duration
            // and Lines both hold their final values.
            this.ClearChartEvents();
            this.BindChartEvents();
        }

        /// <summary>
        /// Determines the minimum and maximum value to be shown on both the left
        /// and right hand axes of the chart.  Each axis is calculated from the
        /// lines aligned to it.
        /// </summary>
        protected void GetMinMax(out float leftMin, out float leftMax, out float rightMin, out float rightMax)
        {
            this.GetMinMax(out leftMin, out leftMax, this.LeftYAxis, ChartLineAxisAlignment.Left);
            this.GetMinMax(out rightMin, out rightMax, this.RightYAxis, ChartLineAxisAlignment.Right);
        }

        /// <summary>
        /// Determines the minimum and maximum values to be show on the passed in
        /// axis.  If the axis is automatically scaled, then they will
        /// be calculated as the combined minimum and maximum of all lines that match
        /// the alignment of the axis.
        /// </summary>
        protected void GetMinMax(out float min, out float max,
            ChartYAxis axis, ChartLineAxisAlignment alignment)
        {
            if (axis.AutoScale)
            {
                // Start inverted so the first matching line always replaces both bounds; foundData
                // guards against these sentinels leaking out when no line matches.
                min = float.MaxValue;
                max = float.MinValue;
                bool foundData = false;

                if (Lines != null)
                {
                    foreach (ChartLine line in Lines)
                    {
                        if (line.AxisAlignment == alignment)
                        {
                            // Get the min and max of the line
                            float lineMin;
                            float lineMax;
                            // Every line aligned to the axis counts towards foundData, even if its
                            // own min and max come back unchanged, so the overrun is applied to
                            // whatever ChartLine.GetMinMax reports.
                            line.GetMinMax(out lineMin, out lineMax);

                            // Determine if it exceeds the overall min and max
                            if (lineMin < min)
                            {
                                min = lineMin;
                            }

                            if (lineMax > max)
                            {
                                max = lineMax;
                            }

                            foundData = true;
                        }
                    }
                }

                // Overrun the minimum and maximum values so the line is visible
                if (foundData)
                {
                    // With data from 10 to 30 the range is 20, so each end grows by 20 * 0.1 / 2 =
                    // 1, giving an axis of 9 to 31 that keeps the extreme points off the chart
                    // edges.
                    float range = max - min;
                    // When every line on this axis is flat (range zero), the padding is taken from
                    // max instead, so a constant value of 50 gives min 47.5 and max 52.5; a
                    // constant zero still yields a zero range, and GetLineY then centres the line
                    // vertically.
                    float overrun = range != 0 ? range * MinMaxOverrun / 2F : max * MinMaxOverrun / 2F;
                    max = max + overrun;
                    min = min - overrun;
                }
                else
                {
                    // With no line on this axis both bounds are zero, which makes the range zero;
                    // GetLineY and the tick-label arithmetic must tolerate that.
                    min = 0;
                    max = 0;
                }
            }
            else
            {
                min = axis.Min;
                max = axis.Max;
            }
        }

        /// <summary>
        /// Paints the control.
        /// </summary>
        /// <param name="e">Paint event args.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            float leftMin, leftMax, rightMin, rightMax;
            this.GetMinMax(out leftMin, out leftMax, out rightMin, out rightMax);

            float charHeight = this.Font.Height;
            // The title band is reserved only when there is a title, and Title must not be null
            // because its Length is read.
            float titleHeight = Title.Length > 0 ? e.Graphics.MeasureString(Title, TitleFont).Height + ChartMargin : 0;

            float xAxisSpace = XAxis.Visible && XAxis.ShowTicks ? GetScaledValue(XAxis.TickLength + XAxis.TickOffset) : 0;
            float xAxisLabelSpace = XAxis.Visible && XAxis.ShowLabels ? charHeight + XAxis.LabelMargin : 0;
            // Half of one text height is kept at the top whenever either Y axis shows labels, so
            // the top tick label, which is centred on the top edge, is not clipped.
            float xAxisMarginSpace = (LeftYAxis.Visible && LeftYAxis.ShowLabels) || (RightYAxis.Visible && RightYAxis.ShowLabels)
                ? e.Graphics.MeasureString("Ap", Font).Height : 0;

            float leftLabelSpace = LeftYAxis.Visible && LeftYAxis.ShowLabels ? e.Graphics.MeasureString(FullLengthValueLabel, Font).Width + LeftYAxis.LabelMargin : 0;
            float leftAxisSpace = LeftYAxis.Visible && LeftYAxis.ShowTicks ? GetScaledValue(LeftYAxis.TickLength + LeftYAxis.TickOffset) : 0;

            float rightLabelSpace = RightYAxis.Visible && RightYAxis.ShowLabels ? e.Graphics.MeasureString(FullLengthValueLabel, Font).Width + RightYAxis.LabelMargin : 0;
            float rightAxisSpace = RightYAxis.Visible && RightYAxis.ShowTicks ? GetScaledValue(RightYAxis.TickLength + RightYAxis.TickOffset) : 0;

            // 12 pixels of padding plus a sample stroke one character high, plus the widest
            // channel name; DrawLegend lays out its entries with the same spacing.
            float legendWidth = this.ShowLegend ? 12F + charHeight + GetMaxLineLabelWidth(e.Graphics) : 0;
            float legendMarginWidth = this.ShowLegend ? 8F : 0;

            // The top gap is whichever is larger, the title band or that half-height, so the title
            // and the top label share the same space.
            float bottomMarginSpace = titleHeight > xAxisMarginSpace / 2F ? titleHeight : xAxisMarginSpace / 2F;

            // Room for a rotated units label, one character high plus 4 pixels of padding, is
            // reserved only when that axis has units text.
            float firstTickMargin = LeftYAxis.Visible && LeftYAxis.UnitsLabel.Length > 0 ? charHeight + 4 : 0;
            float lastTickMargin = RightYAxis.Visible && RightYAxis.UnitsLabel.Length > 0 ? charHeight + 4 : 0;

            // A fixed sample time is formatted to measure how wide a time label is, because the
            // centred labels at each end reach half a label past the chart area.
            float minXValueWidth = XAxis.Visible && XAxis.ShowLabels ? e.Graphics.MeasureString(new DateTime(2000, 12, 30, 12, 30, 0)
                .ToString(XAxis.GetTimeFormat()), Font).Width : 0;

            if (leftLabelSpace < 0)
            {
                leftLabelSpace = 0;
            }

            if (leftAxisSpace < 0)
            {
                leftAxisSpace = 0;
            }

            if (rightLabelSpace < 0)
            {
                rightLabelSpace = 0;
            }

            if (rightAxisSpace < 0)
            {
                rightAxisSpace = 0;
            }

            float leftPanelWidth = leftLabelSpace + leftAxisSpace + firstTickMargin;
            float rightPanelWidth = rightLabelSpace + rightAxisSpace + lastTickMargin;
            float bottomPanelHeight = xAxisSpace + xAxisLabelSpace;

            float topMargin = BorderMargin + ChartMargin + bottomMarginSpace;
            float leftMargin = BorderMargin + ChartMargin;
            // The right-hand reserve includes half an X label width, because the newest tick label
            // is centred on the right edge.
            float rightMargin = BorderMargin + ChartMargin + minXValueWidth / 2F;

            if (leftPanelWidth > 0)
            {
                leftMargin += leftPanelWidth;
            }

            if (this.ShowLegend
                && LegendAlignment == ChartLegendAlignment.Left)
            {
                leftMargin += legendWidth;
            }

            // The left margin is never less than the right-hand reserve.
            if (leftMargin < rightMargin)
            {
                leftMargin = rightMargin;
            }

            // This value is used as the height of the chart area and not as a coordinate.
            float bottomMargin = Height - (BorderMargin + ChartMargin) * 2 - (bottomMarginSpace);
            // This value is the chart area width; the legend is subtracted on the assumption that
            // it sits at the right and is added back below when it sits at the left, where it was
            // already counted in leftMargin.
            float rightMarginWidth = Width - BorderMargin - ChartMargin - legendWidth - legendMarginWidth - leftMargin;

            if (this.ShowLegend)
            {
                if (LegendAlignment == ChartLegendAlignment.Left)
                {
                    rightMarginWidth += legendWidth;
                }
            }

            if (rightPanelWidth > 0)
            {
                rightMarginWidth -= rightPanelWidth;
            }

            if (bottomPanelHeight > 0)
            {
                bottomMargin -= bottomPanelHeight;
            }

            // When the area would run within half an X label of the right edge, it is narrowed so
            // the right-most time label still fits.
            if (Width - ChartMargin - BorderMargin - (leftMargin + rightMarginWidth) < minXValueWidth / 2F)
            {
                rightMarginWidth -= minXValueWidth / 2F;
            }

            RectangleF chartArea = new RectangleF(
                leftMargin,
                topMargin,
                rightMarginWidth,
                bottomMargin);

            // Determine y tick locations
            float[] yAxisLocations = new float[LeftYAxis.TickCount];
            if (yAxisLocations.Length > 0) yAxisLocations[0] = topMargin;

            // Subsequent tick locations
            if (yAxisLocations.Length > 1)
            {
                // Rows are spaced evenly from the top edge, so with 5 ticks on a 100 pixel area
                // they fall at top + 0, 25, 50, 75 and 100.
                float segmentHeight = bottomMargin / (yAxisLocations.Length - 1);

                for (int i = 1; i < yAxisLocations.Length; i++)
                {
                    yAxisLocations[i] = yAxisLocations[i - 1] + segmentHeight;
                }
            }

            // X tick locations
            float[] xAxisLocations = new float[XAxis.TickCount];
            // X ticks run from the right edge (now) leftwards, so index 0 is the newest time,
            // matching the order of the labels in DrawXAxis.
            if (xAxisLocations.Length > 0) xAxisLocations[0] = leftMargin + rightMarginWidth;

            // Subsequent tick locations
            if (xAxisLocations.Length > 1)
            {
                float segmentWidth = rightMarginWidth / (xAxisLocations.Length - 1);

                for (int i = 1; i < xAxisLocations.Length; i++)
                {
                    xAxisLocations[i] = xAxisLocations[i - 1] - segmentWidth;
                }
            }

            // Background
            using (SolidBrush backBrush = new SolidBrush(this.ChartAreaBackColor))
            {
                e.Graphics.FillRectangle(backBrush, chartArea);
            }

            if (Title.Length > 0)
            {
                float titleMargin = (chartArea.Width - e.Graphics.MeasureString(Title, TitleFont).Width) / 2;

                using (SolidBrush titleBrush = new SolidBrush(this.TitleColor))
                {
                    // The title is centred over the chart area, not the whole control, and is
                    // drawn at a fixed 4 pixels from the top.
                    e.Graphics.DrawString(Title, TitleFont, titleBrush, titleMargin + chartArea.Left, 4);
                }
            }

            // Draw the grid lines
            DrawGridLines(e.Graphics, chartArea, xAxisLocations, yAxisLocations);

            // Draw the X axis
            DrawXAxis(e.Graphics, chartArea, xAxisLocations);

            // Draw the left Y axis
            DrawLeftYAxis(e.Graphics, chartArea, yAxisLocations, leftMin, leftMax);

            // Draw the right Y axis
            DrawRightYAxis(e.Graphics, chartArea, rightMin, rightMax);

            // Draw the legend panel
            DrawLegend(e.Graphics, chartArea, legendWidth);

            // Plot the line
            DrawLines(e.Graphics, chartArea, leftMin, leftMax, rightMin, rightMax);

            // Draw control border
            DrawBorder(e.Graphics);
        }

        /// <summary>
        /// Draws the x axis.
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="chartArea">Chart area.</param>
        /// <param name="tickLocations">Tick locations.</param>
        protected void DrawXAxis(Graphics g, RectangleF chartArea, float[] tickLocations)
        {
            if (XAxis.Visible)
            {
                using (Pen pen = new Pen(this.XAxis.Color))
                {
                    g.DrawLine(pen, chartArea.Left, chartArea.Bottom, chartArea.Right, chartArea.Bottom);
                }

                if (XAxis.ShowTicks)
                {
                    float tickTop = chartArea.Bottom + GetScaledValue(XAxis.TickOffset);
                    float tickBottom = tickTop + GetScaledValue(XAxis.TickLength);

                    using (Pen tickPen = new Pen(this.XAxis.TickColor))
                    {
                        for (int i = 0; i < tickLocations.Length; i++)
                        {
                            g.DrawLine(tickPen, tickLocations[i], tickTop, tickLocations[i], tickBottom);
                        }
                    }
                }

                if (XAxis.ShowLabels)
                {
                    DateTime[] timeValues = new DateTime[tickLocations.Length];
                    if (timeValues.Length > 0) timeValues[0] = DateTime.Now;

                    if (timeValues.Length > 1)
                    {
                        // Break the timespan into divisions
                        double segment = (double)Duration / (timeValues.Length - 1);
                        for (int i = 1; i < timeValues.Length; i++)
                        {
                            timeValues[i] = timeValues[i - 1].AddSeconds(-segment);
                        }
                    }

                    using (SolidBrush tickLabelBrush = new SolidBrush(this.ForeColor))
                    {
                        float tickLabelTop = chartArea.Bottom + GetScaledValue(XAxis.TickOffset + XAxis.TickLength + XAxis.LabelMargin);

                        for (int i = 0; i < timeValues.Length; i++)
                        {
                            string label = timeValues[i].ToString(XAxis.GetTimeFormat());
                            float width = g.MeasureString(label, this.Font).Width;

                            // Each time label is centred on its tick.
                            g.DrawString(label, this.Font, tickLabelBrush, tickLocations[i] - (width / 2F), tickLabelTop);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the left y axis.
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="chartArea">Chart area.</param>
        /// <param name="tickLocations">Tick locations.</param>
        /// <param name="min">Axis minimum.</param>
        /// <param name="max">Axis maximum.</param>
        protected void DrawLeftYAxis(Graphics g, RectangleF chartArea, float[] tickLocations, float min, float max)
        {
            if (LeftYAxis.Visible)
            {
                using (Pen pen = new Pen(this.LeftYAxis.Color))
                {
                    g.DrawLine(pen, chartArea.Left, chartArea.Top, chartArea.Left, chartArea.Bottom);
                }

                if (LeftYAxis.ShowTicks)
                {
                    float tickLeft = chartArea.Left - GetScaledValue(LeftYAxis.TickOffset);
                    float tickRight = tickLeft - GetScaledValue(LeftYAxis.TickLength);

                    using (Pen tickPen = new Pen(this.LeftYAxis.TickColor))
                    {
                        for (int i = 0; i < tickLocations.Length; i++)
                        {
                            g.DrawLine(tickPen, tickLeft, tickLocations[i], tickRight, tickLocations[i]);
                        }
                    }
                }

                if (LeftYAxis.ShowLabels)
                {
                    float[] yValues = new float[tickLocations.Length];
                    if (yValues.Length > 0) yValues[0] = max;

                    if (yValues.Length > 1)
                    {
                        // Break the value range into divisions
                        float segment = (max - min) / (tickLocations.Length - 1);
                        for (int i = 1; i < yValues.Length; i++)
                        {
                            yValues[i] = yValues[i - 1] - segment;
                        }
                    }

                    using (SolidBrush tickLabelBrush = new SolidBrush(this.ForeColor))
                    {
                        float tickLabelRight = chartArea.Left - LeftYAxis.LabelMargin;
                        // The tick space is skipped only when ticks are shown and take positive
                        // room, so a negative offset cannot push labels into the chart area.
                        if (LeftYAxis.ShowTicks && GetScaledValue(LeftYAxis.TickOffset + LeftYAxis.TickLength) > 0)
                        {
                            tickLabelRight -= GetScaledValue(LeftYAxis.TickOffset + LeftYAxis.TickLength);
                        }

                        for (int i = 0; i < yValues.Length; i++)
                        {
                            string label = LeftYAxis.FormatValue(yValues[i]);
                            SizeF labelSize = g.MeasureString(label, Font);
                            g.DrawString(label, this.Font, tickLabelBrush,
                                tickLabelRight - labelSize.Width,
                                tickLocations[i] - (labelSize.Height / 2F));
                        }
                    }
                }

                if (LeftYAxis.UnitsLabel.Length > 0)
                {
                    // Find the left-most center-most point we can position the units label
                    float left = chartArea.Left;

                    if (LeftYAxis.ShowTicks)
                    {
                        // Add space for the ticks
                        left -= GetScaledValue(LeftYAxis.TickLength + LeftYAxis.TickOffset);
                    }

                    if (LeftYAxis.ShowLabels)
                    {
                        // Add space for the labels
                        left -= GetScaledValue(LeftYAxis.LabelMargin)
                            + g.MeasureString(FullLengthValueLabel, Font).Width;
                    }

                    // Negative sizes must never move the units label to the right of the axis
                    // line.
                    if (left > chartArea.Left)
                    {
                        left = chartArea.Left;
                    }

                    // Pad some white space between the labels and the axis title
                    SizeF axisSize = g.MeasureString(LeftYAxis.UnitsLabel, Font);
                    left -= 4 + axisSize.Height;

                    // Draw units label
                    g.TranslateTransform(left, chartArea.Top + (chartArea.Height + axisSize.Width) / 2F);

                    g.RotateTransform(-90F);
                    using (SolidBrush unitsLabelBrush = new SolidBrush(this.ForeColor))
                    {
                        g.DrawString(LeftYAxis.UnitsLabel, Font, unitsLabelBrush, 0, 0);
                    }

                    // The transform is reset straight away so later drawing in the same paint pass
                    // is not rotated.
                    g.ResetTransform();
                }
            }
        }

        /// <summary>
        /// Draws the right y axis.
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="chartArea">Chart area.</param>
        /// <param name="min">Axis minimum.</param>
        /// <param name="max">Axis maximum.</param>
        protected void DrawRightYAxis(Graphics g, RectangleF chartArea, float min, float max)
        {
            if (RightYAxis.Visible)
            {
                float[] tickLocations = new float[RightYAxis.TickCount];
                if (tickLocations.Length > 0) tickLocations[0] = chartArea.Top;

                if (tickLocations.Length > 1)
                {
                    float segmentHeight = chartArea.Height / (tickLocations.Length - 1);

                    for (int i = 1; i < tickLocations.Length; i++)
                    {
                        tickLocations[i] = tickLocations[i - 1] + segmentHeight;
                    }
                }

                using (Pen pen = new Pen(this.RightYAxis.Color))
                {
                    g.DrawLine(pen, chartArea.Right, chartArea.Top, chartArea.Right, chartArea.Bottom);
                }

                if (RightYAxis.ShowTicks)
                {
                    // Unlike the left axis, the right-axis tick and label offsets are used here
                    // without GetScaledValue.
                    float tickLeft = chartArea.Right + RightYAxis.TickOffset;
                    float tickRight = tickLeft + RightYAxis.TickLength;

                    using (Pen tickPen = new Pen(this.RightYAxis.TickColor))
                    {
                        for (int i = 0; i < tickLocations.Length; i++)
                        {
                            g.DrawLine(tickPen, tickLeft, tickLocations[i], tickRight, tickLocations[i]);
                        }
                    }
                }

                float width = 0;
                if (RightYAxis.ShowLabels)
                {
                    float[] yValues = new float[tickLocations.Length];
                    if (yValues.Length > 0) yValues[0] = max;

                    if (yValues.Length > 1)
                    {
                        // Break the value range into divisions
                        float segment = (max - min) / (tickLocations.Length - 1);
                        for (int i = 1; i < yValues.Length; i++)
                        {
                            yValues[i] = yValues[i - 1] - segment;
                        }
                    }

                    // Determine the max width of the labels
                    string[] tickLabels = new string[yValues.Length];
                    for (int i = 0; i < yValues.Length; i++)
                    {
                        tickLabels[i] = RightYAxis.FormatValue(yValues[i]);

                        float labelWidth = g.MeasureString(tickLabels[i], Font).Width;
                        if (labelWidth > width)
                        {
                            width = labelWidth;
                        }
                    }

                    // Print the labels
                    using (SolidBrush tickLabelBrush = new SolidBrush(this.ForeColor))
                    {
                        float tickLabelLeft = chartArea.Right + RightYAxis.LabelMargin;
                        if (RightYAxis.ShowTicks && RightYAxis.TickOffset + RightYAxis.TickLength > 0)
                        {
                            tickLabelLeft += RightYAxis.TickOffset + RightYAxis.TickLength;
                        }

                        for (int i = 0; i < tickLabels.Length; i++)
                        {
                            string label = tickLabels[i];
                            SizeF labelSize = g.MeasureString(label, Font);
                            g.DrawString(label, this.Font, tickLabelBrush,
                                tickLabelLeft + (width - labelSize.Width),
                                tickLocations[i] - (labelSize.Height / 2F));
                        }
                    }
                }

                // The units label is placed from the fixed full-length sample width, not from the
                // measured labels, so its position does not change as the values change.
                width = g.MeasureString(FullLengthValueLabel, Font).Width;

                if (RightYAxis.UnitsLabel.Length > 0)
                {
                    // Find the right-most center-most point we can position the units label
                    float left = chartArea.Right;

                    if (RightYAxis.ShowTicks)
                    {
                        // Add space for the ticks
                        float ticksWidth = RightYAxis.TickOffset + RightYAxis.TickLength;
                        if (ticksWidth > 0) left += ticksWidth;
                    }

                    if (RightYAxis.ShowLabels)
                    {
                        // Add space for the labels
                        float labelsWidth = RightYAxis.LabelMargin + width;
                        if (labelsWidth > 0) left += labelsWidth;
                    }

                    SizeF axisSize = g.MeasureString(RightYAxis.UnitsLabel, Font);

                    // Draw units label, padded with some white space from the labels
                    g.TranslateTransform(left + ChartMargin + axisSize.Height, chartArea.Top + (chartArea.Height - axisSize.Width) / 2F);

                    g.RotateTransform(90F);
                    using (SolidBrush unitsLabelBrush = new SolidBrush(this.ForeColor))
                    {
                        g.DrawString(RightYAxis.UnitsLabel, Font, unitsLabelBrush, 0, 0);
                    }

                    g.ResetTransform();
                }
            }
        }

        /// <summary>
        /// Draws the vertical and horizontal grid lines.
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="chartArea">Chart area.</param>
        /// <param name="xLocations">X locations.</param>
        /// <param name="yLocations">Y locations.</param>
        protected void DrawGridLines(Graphics g, RectangleF chartArea, float[] xLocations, float[] yLocations)
        {
            if (this.XAxisGridLines.Visible)
            {
                using (Pen pen = new Pen(this.XAxisGridLines.Color))
                {
                    pen.DashStyle = Line.GetDashStyle(this.XAxisGridLines.Style);

                    int start = 0;
                    int end = xLocations.Length;

                    // The newest grid line, at index 0, is skipped when the right axis is drawn
                    // there, and the oldest one when the left axis is drawn, so the grid never
                    // draws over an axis line.
                    if (this.RightYAxis.Visible)
                    {
                        start++;
                    }
                    if (this.LeftYAxis.Visible)
                    {
                        end--;
                    }

                    for (int i = start; i < end; i++)
                    {
                        g.DrawLine(pen, xLocations[i], chartArea.Top, xLocations[i], chartArea.Bottom);
                    }
                }
            }

            if (this.YAxisGridLines.Visible)
            {
                using (Pen pen = new Pen(this.YAxisGridLines.Color))
                {
                    pen.DashStyle = Line.GetDashStyle(this.YAxisGridLines.Style);

                    int max = yLocations.Length;
                    // The bottom row sits on the X axis line, so it is left out when that axis is
                    // drawn.
                    if (this.XAxis.Visible)
                    {
                        max--;
                    }

                    for (int i = 0; i < max; i++)
                    {
                        g.DrawLine(pen, chartArea.Left, yLocations[i], chartArea.Right, yLocations[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the legend panel.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="chartArea">The chart area.</param>
        /// <param name="width">The width of the legend (including indentations and line width, not including margin)</param>
        protected void DrawLegend(Graphics g, RectangleF chartArea, float width)
        {
            if (!this.ShowLegend)
            {
                return;
            }

            float left;
            if (this.LegendAlignment == ChartLegendAlignment.Left)
            {
                left = BorderMargin + ChartMargin;
            }
            else
            {
                // The legend sits against the right border unless it is aligned left; its height
                // follows the chart area.
                left = Width - BorderMargin - ChartMargin - width;
            }

            Rectangle legend = new Rectangle(
                (int)left,
                (int)chartArea.Top,
                (int)width,
                (int)chartArea.Height);

            using (Brush legendBrush = new SolidBrush(this.LegendBackColor))
            {
                g.FillRectangle(legendBrush, legend);
            }

            if (Lines != null && Lines.Count > 0)
            {
                float lineTop = legend.Top + ChartMargin;
                float lineHeight = g.MeasureString("Ap", Font).Height;
                foreach (var line in Lines)
                {
                    using (Pen pen = new Pen(line.Color))
                    {
                        pen.DashStyle = Line.GetDashStyle(line.Style);
                        g.DrawLine(pen,
                            legend.Left + ChartMargin,
                            lineTop + (lineHeight / 2F), legend.Left + ChartMargin + lineHeight, lineTop + (lineHeight / 2F));
                    }

                    using (Brush legendLabelBrush = new SolidBrush(this.LegendForeColor))
                    {
                        // The label starts 8 pixels past the legend edge plus the stroke length;
                        // this assumes ChartMargin is 4 so the gap after the stroke is 4 pixels.
                        g.DrawString(line.ChannelName, Font, legendLabelBrush,
                            legend.Left + 8 + lineHeight, lineTop);
                    }

                    lineTop += lineHeight;
                }
            }

            if (ShowLegendBorder)
            {
                using (Pen pen = new Pen(this.LegendBorderColor))
                {
                    g.DrawRectangle(pen, legend);
                }
            }
        }

        /// <summary>
        /// Draws the lines.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="chartArea">The chart area.</param>
        /// <param name="leftYMin">Lower left.</param>
        /// <param name="leftYMax">Upper left.</param>
        /// <param name="rightYMin">Lower right.</param>
        /// <param name="rightYMax">Upper right.</param>
        protected void DrawLines(Graphics g, RectangleF chartArea,
            float leftYMin, float leftYMax, float rightYMin, float rightYMax)
        {
            // A single time snapshot is shared by every line so they stay aligned; DrawXAxis reads
            // the clock again separately, so its labels can differ from this by the time taken to
            // paint.
            DateTime now = DateTime.Now;
            // totalDuration always equals Duration seconds; with Duration at zero the x
            // calculation divides by zero.
            DateTime start = now.AddSeconds(-Duration);
            TimeSpan totalDuration = now - start;

            float leftChartUnitRange = leftYMax - leftYMin;
            float rightChartUnitRange = rightYMax - rightYMin;

            List<Tuple<ChartLine, List<PointF>>> lineData = new List<Tuple<ChartLine, List<PointF>>>();

            // Crunch point data and store into line data
            if (Lines != null)
            {
                foreach (ChartLine line in Lines)
                {
                    IEnumerable<IList<IChartValue>> channelSegments = line.GetLineData();

                    foreach (IList<IChartValue> channelValues in channelSegments)
                    {
                        // Ignore 1 data point
                        if (channelValues.Count < 2)
                        {
                            continue;
                        }

                        List<PointF> points = new List<PointF>();

                        foreach (var point in channelValues)
                        {
                            // Calculate X
                            TimeSpan offset = now - point.TimeStamp;
                            // X is the age of the point as a fraction of the window times the
                            // width; with a 300 second window, a 600 pixel area and a point 75
                            // seconds old, x is 150 pixels in from the right edge.
                            float x = (float)(offset.TotalSeconds / totalDuration.TotalSeconds * chartArea.Width);

                            // Calculate Y
                            float y;
                            if (line.AxisAlignment == ChartLineAxisAlignment.Left)
                            {
                                // Value.Value is read without a check, so every point handed back
                                // by GetLineData is expected to carry a value here.
                                y = GetLineY(point.Value.Value, leftYMin, leftChartUnitRange, chartArea.Height);
                            }
                            else
                            {
                                y = GetLineY(point.Value.Value, rightYMin, rightChartUnitRange, chartArea.Height);
                            }

                            // Newest data sits on the right, so both offsets are measured back
                            // from the right and bottom edges before clamping.
                            x = chartArea.Right - x;
                            y = chartArea.Bottom - y;

                            // Coerce the point to the limits of the graph if necessary
                            if (x < chartArea.Left)
                            {
                                x = chartArea.Left;
                            }
                            if (x > chartArea.Right)
                            {
                                x = chartArea.Right;
                            }
                            if (y < chartArea.Top)
                            {
                                y = chartArea.Top;
                            }
                            if (y > chartArea.Bottom)
                            {
                                y = chartArea.Bottom;
                            }

                            points.Add(new PointF(x, y));
                        }

                        lineData.Add(new Tuple<ChartLine, List<PointF>>(line, points));
                    }
                }

                // Draw the areas first
                foreach (var channel in lineData)
                {
                    List<PointF> points = channel.Item2;
                    ChartLine line = channel.Item1;

                    if (points.Count >= 2 && line.AreaStyle != AreaStyle.None)
                    {
                        List<PointF> areaPoints = new List<PointF>();
                        areaPoints.AddRange(points);

                        float left = chartArea.Left;
                        float right = chartArea.Right;
                        float bottom = chartArea.Bottom;

                        // Closing the polygon along the bottom edge, from right back to left,
                        // turns the line into a filled area down to the axis; this relies on the
                        // points running from newest (right) to oldest (left), which is the order
                        // GetLineData returns.
                        areaPoints.Add(new PointF(right, bottom));
                        areaPoints.Add(new PointF(left, bottom));

                        using (SolidBrush areaBrush = new SolidBrush(line.Color))
                        {
                            // The area uses the same solid colour as the line, so any transparency
                            // has to come from the alpha in line.Color.
                            g.FillPolygon(areaBrush, areaPoints.ToArray(), FillMode.Alternate);
                        }
                    }
                }

                // Then draw the lines
                foreach (var channel in lineData)
                {
                    List<PointF> points = channel.Item2;
                    ChartLine line = channel.Item1;

                    if (points.Count >= 2)
                    {
                        using (Pen pen = new Pen(line.Color))
                        {
                            pen.DashStyle = Line.GetDashStyle(line.Style);
                            g.DrawLines(pen, points.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the line Y.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="min">The minimum value.</param>
        /// <param name="range">The range.</param>
        /// <param name="height">The height.</param>
        /// <returns>Y coordinate</returns>
        private static float GetLineY(float value, float min, float range, float height)
        {
            float result;
            if (range != 0F)
            {
                // For min 9, range 22 and a 100 pixel height, a value of 20 gives 50, measured up
                // from the bottom of the area.
                result = ((value - min) / range) * height;
            }
            else
            {
                // A zero range would divide by zero, so a flat axis places every value at half
                // height.
                result = height * 0.5F;
            }
            return result;
        }

        /// <summary>
        /// Gets the maximum width of the line label.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <returns>Width of the label.</returns>
        private float GetMaxLineLabelWidth(Graphics g)
        {
            float width = 0;

            if (Lines != null && Lines.Count > 0)
            {
                foreach (var line in Lines)
                {
                    float lineWidth = g.MeasureString(line.ChannelName, Font).Width;
                    if (lineWidth > width)
                    {
                        width = lineWidth;
                    }
                }
            }
            else
            {
                // With no lines, the legend is still given the width of a placeholder string so it
                // does not collapse.
                width = g.MeasureString("OOOOOOOO", Font).Width;
            }

            return width;
        }

        /// <summary>
        /// Clears the chart events.
        /// </summary>
        private void ClearChartEvents()
        {
            if (Lines != null && Lines.Count > 0)
            {
                foreach (ChartLine line in Lines)
                {
                    IChartCacheLine dataCache = line.GetCache();
                    if (dataCache != null)
                    {
                        // Handlers are detached from the caches of the current Lines only, so this
                        // must run before m_lines is replaced, or the old caches would keep
                        // calling back into this chart.
                        dataCache.PointsUpdated -= this.cacheLine_PointsUpdated;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the chart events.
        /// </summary>
        private void BindChartEvents()
        {
            if (Lines != null && Lines.Count > 0)
            {
                foreach (ChartLine line in Lines)
                {
                    // Each line is bound to its cache for the current Duration at bind time.
                    line.BindToCache(this.Duration, this);
                    IChartCacheLine dataCache = line.GetCache();
                    if (dataCache != null)
                    {
                        dataCache.PointsUpdated += this.cacheLine_PointsUpdated;
                    }
                }
            }
        }

        /// <summary>
        /// Cache line points updated handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cacheLine_PointsUpdated(object sender, EventArgs e)
        {
            this.Invalidate();

            if (this.Parent != null)
            {
                // The parent is also invalidated over this control's bounds.
                this.Parent.Invalidate(new Rectangle(this.Location, this.Size));
            }
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>
        /// <param name="disposing">Determines if disposing.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Detaching from the caches here stops PointsUpdated from invalidating a disposed
            // control.
            this.ClearChartEvents();
        }
    }
}
