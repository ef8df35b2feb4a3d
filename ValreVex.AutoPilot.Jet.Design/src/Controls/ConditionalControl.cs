/*
 * Draws a flowchart conditional as a diamond by reusing the action control's paint path and
 * overriding its two shape hooks to fill and outline a five-point polygon. The polygon is rebuilt
 * from the current size at the start of each background and foreground paint, so the shared
 * m_diamond field matches the control before anything reads it. After the border is drawn, each
 * output connector gets an orange marker clipped to the diamond on its side, labelled F for the
 * primary connection and T otherwise.
 */
using ValreVex.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    [CategorizedToolboxItem("Operations")]
    [ToolboxName("Conditional", "A conditional moves to either of two objects, depending on whether the condition evaluates to true (T) or false (F).")]
    [ToolboxBitmap(typeof(ConditionalControl), "ToolboxIcons.Conditional.png")]
    [FlowchartControlType(FlowchartControlType.Conditional)]
    public class ConditionalControl : ActionControl
    {
        private IContainer components;

        /// <summary>
        /// A conditional accepts a second output so it can branch on both results.
        /// </summary>
        public override bool OutputsAvailable
        {
            get
            {
                return OutputConnectors.Count < 2;
            }
        }

        public override FlowchartObjectType FlowchartObjectType
        {
            get
            {
                return FlowchartObjectType.Conditional;
            }
        }

        /// <summary>
        /// Shared by the painting methods: GetPoints fills it, and DrawBorder, FillBackground and
        /// GetLineIndicatorRegion read it.
        /// </summary>
        private Point[] m_diamond = new Point[5];
        private const int LineLabelSize = 14;

        /// <summary>
        /// Create a Conditional control
        /// </summary>
        public ConditionalControl()
        {
            // lblDescription already exists here because the base constructor ran first; this
            // designer code only reshapes it.
            InitializeComponent();
            // Padding the label by the band width keeps the description text out of the strips
            // where markers are painted.
            lblDescription.Padding = new Padding(LineLabelSize);
            m_diamond = GetPoints();

            // Replaces the FlowchartAction that the base constructor created.
            MyFlowchartObject = new FlowchartConditional();
        }

        private Point[] GetPoints()
        {
            // Top, right, bottom and left midpoints, then the top point again to close the
            // outline; a 112 by 112 control gives (56,0), (111,56), (56,111), (0,56), (56,0).
            return (new List<Point>() {
            new Point(Width / 2, 0),
            new Point(Width - 1, Height / 2),
            new Point(Width / 2, Height - 1),
            new Point(0, Height / 2),
            new Point(Width / 2, 0)
            }).ToArray();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Rebuilt before base.OnPaint because that call draws the border through the
            // overridden DrawBorder.
            m_diamond = GetPoints();
            base.OnPaint(e);
            foreach (ConnectorControl cc in OutputConnectors)
            {
                Rectangle r = new Rectangle();
                // Picks the band along the connector's side; on a 112-wide control a Right
                // connector gets the strip (98, 0, 14, 112). Any other side leaves an empty
                // rectangle, so nothing is filled.
                switch (cc.SourceConnection.Side)
                {
                    case ControlConnectionSide.Top:
                        r = new Rectangle(0, 0, Width, LineLabelSize);
                        break;
                    case ControlConnectionSide.Right:
                        r = new Rectangle(Width - LineLabelSize, 0, LineLabelSize, Height);
                        break;
                    case ControlConnectionSide.Bottom:
                        r = new Rectangle(0, Height - LineLabelSize, Width, LineLabelSize);
                        break;
                    case ControlConnectionSide.Left:
                        r = new Rectangle(0, 0, LineLabelSize, Height);
                        break;
                }

                using (Region rg = GetLineIndicatorRegion(r))
                {
                    e.Graphics.FillRegion(Brushes.DarkOrange, rg);
                }

                string label = cc.SourceConnection.IsPrimary ? "F" : "T";
                using (Font labelFont = new Font(Font.FontFamily, Font.Size * .8f, FontStyle.Bold))
                {
                    SizeF stringSize = e.Graphics.MeasureString(label, labelFont);
                    // Centres the letter in the band; the Right, Bottom and Left cases below then
                    // move it 2 pixels toward the middle of the control.
                    PointF stringPoint = new PointF(r.Left + ((float)r.Width - stringSize.Width) / 2.0f, r.Top + ((float)r.Height - stringSize.Height) / 2.0f);
                    switch (cc.SourceConnection.Side)
                    {
                        case ControlConnectionSide.Right:
                            stringPoint = new PointF(stringPoint.X - 2.0f, stringPoint.Y);
                            break;
                        case ControlConnectionSide.Bottom:
                            stringPoint = new PointF(stringPoint.X, stringPoint.Y - 2.0f);
                            break;
                        case ControlConnectionSide.Left:
                            stringPoint = new PointF(stringPoint.X + 2.0f, stringPoint.Y);
                            break;
                    }
                    e.Graphics.DrawString(label, labelFont, Brushes.White, stringPoint);
                }
            }
        }

        /// <summary>
        /// Returns the part of the indicator rectangle that lies inside the diamond; the caller
        /// owns and disposes the returned region, while the path and the diamond region are
        /// disposed here.
        /// </summary>
        private Region GetLineIndicatorRegion(Rectangle indicator)
        {
            byte[] types = new byte[m_diamond.Length];
            for (int i = 0; i < types.Length; i++)
            {
                // Each point is marked as a plain line point, so the path is the straight-edged
                // diamond.
                types[i] = (byte)PathPointType.Line;
            }
            using (GraphicsPath gp = new GraphicsPath(m_diamond, types))
            {
                using (Region result = new Region(gp))
                {
                    Region re2 = new Region(indicator);
                    re2.Intersect(result);
                    return re2;
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Rebuilt before base.OnPaintBackground, which calls FillBackground, so the fill
            // matches the current size.
            m_diamond = GetPoints();
            base.OnPaintBackground(e);
        }

        protected override void DrawBorder(Graphics g)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            g.DrawPolygon(SystemPens.ControlDarkDark, m_diamond);
        }

        protected override void FillBackground(Graphics g)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            if (Width > 0 && Height > 0)
            {
                Rectangle r = new Rectangle(0, 0, Width, Height);
                using (LinearGradientBrush b = new LinearGradientBrush(r, BackColor, System.Drawing.Color.FromArgb(128, BackColor2), LinearGradientMode.Vertical))
                {
                    // Uses the same half-opacity gradient as the action box but fills only the
                    // diamond, so this method leaves the corners unpainted.
                    g.FillPolygon(b, m_diamond);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Size = new System.Drawing.Size(112, 112);
            // 
            // ConditionalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor2 = System.Drawing.Color.Gold;
            this.MinimumSize = new System.Drawing.Size(32, 32);
            this.Name = "ConditionalControl";
            this.Size = new System.Drawing.Size(112, 112);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
