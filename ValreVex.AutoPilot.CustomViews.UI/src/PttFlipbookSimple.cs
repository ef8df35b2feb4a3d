/*
 * A PTT flipbook meter that keeps its width twice its height, sets its three chart line widths
 * from its height, and pins many inherited designer properties to fixed or default values.
 * SizeChanged corrects the aspect ratio against the last size it saw, and Resize rescales the line
 * widths. The ForeColor and BackColor setters pass their colour on to the axes, legend, chart area
 * and border through the base members, because the re-declared colour properties here ignore
 * assignments. PttFlipbookSimpleData adds nothing to PttFlipbookData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Data for the simple PTT flipbook.
    /// </summary>
    public class PttFlipbookSimpleData : PttFlipbookData
    {
        /// <summary>
        /// Creates a new PttFlipbookSimpleData.
        /// </summary>
        public PttFlipbookSimpleData()
        {
        }
    }

    /// <summary>
    /// A simplified PTT flipbook meter that keeps a two to one aspect ratio.
    /// </summary>
    [ToolboxBitmap(typeof(Chart), "ToolboxIcons.Chart.ico")]
    [ToolboxName("PTT Flipbook")]
    [CategorizedToolboxItem("Meters", CategorizedToolboxItemAttribute.AllowedProduct.AutoPilot)]
    public class PttFlipbookSimple : PttFlipbook
    {
        /// <summary>
        /// The size after the last aspect correction, which SizeChanged uses to tell whether the
        /// height or the width was the one changed.
        /// </summary>
        private Size m_oldSize;

        /// <summary>
        /// Creates a new PttFlipbookSimple.
        /// </summary>
        public PttFlipbookSimple()
        {
            // Gives the first SizeChanged call a starting size to compare against.
            m_oldSize = this.Size;
            this.Resize += new System.EventHandler(this.PttFlipbookSimple_Resize);
            this.SizeChanged += new System.EventHandler(this.PttFlipbookSimple_SizeChanged);
        }

        /// <summary>
        /// keeps the width twice the height
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event info</param>
        private void PttFlipbookSimple_SizeChanged(object sender, EventArgs e)
        {
            // A changed height drives the width, and otherwise the width drives the height. From
            // 200x100, a new height of 150 gives 300x150, and a new width of 300 also gives
            // 300x150.
            if (this.Size.Height != m_oldSize.Height)
            {
                // Setting Size here raises SizeChanged again, and that nested call works out the
                // same size, so assigning an unchanged Size ends the chain.
                this.Size = new Size(this.Height * 2, this.Height);
            }
            else
            {
                // Integer division drops the odd pixel, so a width of 301 gives a height of 150.
                this.Size = new Size(this.Width, this.Width / 2);
            }
            m_oldSize = this.Size;
        }

        /// <summary>
        /// rescales the chart line widths on resize
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event info</param>
        private void PttFlipbookSimple_Resize(object sender, EventArgs e)
        {
            ScaleChartWidths();
        }

        /// <summary>
        /// Sets the chart line widths based on the control height.
        /// </summary>
        private void ScaleChartWidths()
        {
            // The width is Height / 64 minus 3, clamped to 1..10. A height of 320 gives 5 - 3 = 2,
            // a height of 150 gives -1 which becomes 1, and a height of 1000 gives 12 which is
            // capped to 10. Any height below 256 gives 1.
            int width = this.Height / 64;
            width -= 3;
            width = Math.Min(width, 10);
            width = Math.Max(width, 1);
            // All three lines share the same width.
            FwdChart.Width = width;
            RefChart.Width = width;
            VswrChart.Width = width;
        }

        #region hidden properties

        /// <summary>
        /// Browsable(false) hides each member in this region from the property grid. Members
        /// declared with new hide the base member only when reached through this type. Those with
        /// empty setters discard what is assigned and return a fixed or default value.
        /// </summary>
        [Browsable(false)]
        public new bool AntiAliased
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        public new CVBorderStyle BorderStyle
        {
            get { return CVBorderStyle.None; }
            set { }
        }

        [Browsable(false)]
        public new DockStyle Dock
        {
            get { return DockStyle.None; }
            set { }
        }

        [Browsable(false)]
        public new string Comment
        {
            get { return ""; }
            set { }
        }

        [Browsable(false)]
        public override Font Font
        {
            // Font, the axes, the grid lines and CommandAdaptor pass straight through to the base
            // and are only hidden from the grid.
            get { return base.Font; }
            set { base.Font = value; }
        }

        [Browsable(false)]
        public new ChartYPowerAxis PowerAxis
        {
            get { return base.PowerAxis; }
            set { base.PowerAxis = value; }
        }

        [Browsable(false)]
        public new ChartYVswrAxis VswrAxis
        {
            get { return base.VswrAxis; }
            set { base.VswrAxis = value; }
        }

        [Browsable(false)]
        public new ChartXAxisNoTimeFormat XAxis
        {
            get { return base.XAxis; }
            set { base.XAxis = value; }
        }

        [Browsable(false)]
        public new ChartGridLine XAxisGridLines
        {
            get { return base.XAxisGridLines; }
            set { base.XAxisGridLines = value; }
        }

        [Browsable(false)]
        public new ChartGridLine YAxisGridLines
        {
            get { return base.YAxisGridLines; }
            set { base.YAxisGridLines = value; }
        }

        [Browsable(false)]
        public override CommandChannelAdaptor CommandAdaptor
        {
            get { return base.CommandAdaptor; }
            set { base.CommandAdaptor = value; }
        }

        /// <summary>
        /// Because this is an override, calls made through a base-typed reference also get None,
        /// and assignments are ignored.
        /// </summary>
        [Browsable(false)]
        public override CVKeyBindings MapToKey
        {
            get { return CVKeyBindings.None; }
            set { }
        }

        [Browsable(false)]
        public override bool RequireCtrlClick
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        public override string VerificationMessage
        {
            get { return ""; }
            set { }
        }

        [Browsable(false)]
        public new Color ChartAreaBackColor
        {
            // This reports the default, while the value actually drawn is written to
            // base.ChartAreaBackColor by the BackColor setter.
            get { return GetDefaultChartAreaBackColor(); }
            set { }
        }

        [Browsable(false)]
        public new Color ChartBorderColor
        {
            get { return GetDefaultChartBorderColor(); }
            set { }
        }

        [Browsable(false)]
        public new Color LegendBackColor
        {
            // The legend background and border both report the chart area default.
            get { return GetDefaultChartAreaBackColor(); }
            set { }
        }

        [Browsable(false)]
        public new Color LegendBorderColor
        {
            get { return GetDefaultChartAreaBackColor(); }
            set { }
        }

        [Browsable(false)]
        public new Color LegendForeColor
        {
            get { return GetDefaultForeColor(); }
            set { }
        }

        [Browsable(false)]
        public new bool ShowLegendBorder
        {
            get { return GetDefaultShowLegendBorder(); }
            set { }
        }

        [Browsable(false)]
        public new bool ShowButtons
        {
            get { return GetDefaultShowButtons(); }
            set { }
        }

        [Browsable(false)]
        public new bool ShowSlider
        {
            get { return GetDefaultShowSlider(); }
            set { }
        }

        [Browsable(false)]
        public new float MinimumFwdPowerForVswr
        {
            // The VSWR threshold is fixed at 0.5, and any value assigned is dropped.
            get { return 0.5f; }
            set { }
        }

        #endregion

        /// <summary>
        /// The fore color, also applied to the axes, legend and chart border.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Each axis receives the colour only if it is not null.
                if (PowerAxis != null)
                {
                    PowerAxis.Color = value;
                    PowerAxis.TickColor = value;
                }
                if (VswrAxis != null)
                {
                    VswrAxis.Color = value;
                    VswrAxis.TickColor = value;
                }
                if (XAxis != null)
                {
                    XAxis.Color = value;
                    XAxis.TickColor = value;
                }
                // The base members must be used here, because this class's LegendForeColor and
                // ChartBorderColor setters discard their value.
                base.LegendForeColor = value;
                base.ChartBorderColor = value;
            }
        }

        /// <summary>
        /// The back color, also applied to the chart area and legend.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // The chart area, legend background and legend border all take the control's back
                // colour, written through the base members for the same reason.
                base.ChartAreaBackColor = value;
                base.LegendBackColor = value;
                base.LegendBorderColor = value;
            }
        }

        /// <summary>
        /// The VSWR chart line; the VSWR axis follows its visibility.
        /// </summary>
        public override PttChartLine VswrChart
        {
            get
            {
                return base.VswrChart;
            }
            set
            {
                base.VswrChart = value;
                // After the line is replaced, the VSWR axis is shown only when the new line is
                // shown, and Invalidate repaints the control.
                VswrAxis.Visible = base.VswrChart.Show;
                Invalidate();
            }
        }
    }
}
