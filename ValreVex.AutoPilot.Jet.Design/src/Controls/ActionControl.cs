/*
 * Draws a flowchart action box as a user control with a vertical gradient fill, a one-pixel border
 * and a centred description label filling the box. Painting goes through two virtual hooks,
 * FillBackground from OnPaintBackground and DrawBorder from OnPaint, so a subclass can change the
 * shape and keep the same paint order. The label text comes from the attached flowchart object's
 * settings through UpdateLabel and SetLabel. The control allows at most one output connector.
 */
using ValreVex.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Design.Properties;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    [CategorizedToolboxItem("Operations")]
    [ToolboxName("Action", "A flowchart action performs an operation and then moves to the next object.")]
    [ToolboxBitmap(typeof(ActionControl), "ToolboxIcons.Action.png")]
    [FlowchartControlType(FlowchartControlType.Action)]
    public class ActionControl : FlowchartControlBase
    {
        protected Label lblDescription;
        private IContainer components;

        /// <summary>
        /// Outputs are available only while no output connector exists, so an action links to at
        /// most one next object.
        /// </summary>
        public override bool OutputsAvailable
        {
            get
            {
                return OutputConnectors.Count == 0;
            }
        }

        public override FlowchartObjectType FlowchartObjectType
        {
            get
            {
                return FlowchartObjectType.Action;
            }
        }

        /// <summary>
        /// End colour of the background gradient, which FillBackground draws at half opacity below
        /// BackColor.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "Info")]
        public System.Drawing.Color BackColor2 { get; set; }

        /// <summary>
        /// Create an Action control
        /// </summary>
        public ActionControl()
        {
            // Default gradient colour; a subclass constructor runs after this and may replace it,
            // as the conditional's designer code does.
            BackColor2 = System.Drawing.Color.LightSkyBlue;
            InitializeComponent();

            // Each control gets its own flowchart object, and UpdateLabel reads that object's
            // settings for the label text.
            MyFlowchartObject = new FlowchartAction();
        }

        public override void UpdateLabel()
        {
            SetLabel(MyFlowchartObject.Settings.GetDescription());
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Docking to Fill when the control loads makes the label follow the control's size, so
            // its text stays centred after a resize.
            lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        protected override void SetLabel(string text)
        {
            lblDescription.Text = text;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBorder(e.Graphics);
        }

        // Make this virtual so Conditional objects can make them into diamond shapes
        protected virtual void DrawBorder(Graphics g)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }
            // Width and Height are reduced by one because the rectangle outline reaches one pixel
            // past the given size; for the default 112 by 64 box it covers 0..111 by 0..63.
            g.DrawRectangle(SystemPens.ControlDarkDark, new Rectangle(0, 0, (Width - 1), (Height - 1)));
        }

        private void DrawSizingCueArray(Color c, int offset, Graphics g, bool topLayer)
        {
            List<Point> positions = new List<Point>();
            positions.Add(new Point(Width - offset, Height - offset));
            positions.Add(new Point(Width - (offset + 4), Height - offset));
            positions.Add(new Point(Width - (offset + 8), Height - offset));
            positions.Add(new Point(Width - offset, Height - (offset + 4)));
            positions.Add(new Point(Width - offset, Height - (offset + 8)));
            positions.Add(new Point(Width - (offset + 4), Height - (offset + 4)));
            Size dotSize = new Size(2, 2);
            using (SolidBrush b = new SolidBrush(c))
            {
                foreach (Point p in positions)
                {
                    if (topLayer)
                    {
                        g.FillRectangle(b, new Rectangle(p, dotSize));
                    }
                    else
                    {
                        g.FillRectangle(b, new Rectangle(p.X, p.Y + 1, 1, 1));
                        g.FillRectangle(b, new Rectangle(p.X + 1, p.Y, 1, 1));
                        g.FillRectangle(b, new Rectangle(p.X + 1, p.Y + 1, 1, 1));
                    }
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            FillBackground(e.Graphics);
        }

        // Make this virtual so Conditional objects can fill diamond shape
        protected virtual void FillBackground(Graphics g)
        {
            // A gradient brush cannot be built on an empty rectangle, so a control with no width
            // or height skips the fill.
            if (Width > 0 && Height > 0)
            {
                Rectangle r = new Rectangle(0, 0, Width, Height);
                // The gradient runs from BackColor at the top to BackColor2 at alpha 128 at the
                // bottom.
                using (LinearGradientBrush b = new LinearGradientBrush(r, BackColor, System.Drawing.Color.FromArgb(128, BackColor2), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(b, r);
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
        /// <summary>
        /// The label gets a transparent background so the painted gradient shows through it, and
        /// its size matches the 112 by 64 default control.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(0, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(4);
            this.lblDescription.Size = new System.Drawing.Size(112, 64);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblDescription);
            this.MinimumSize = new System.Drawing.Size(32, 16);
            this.Name = "ActionControl";
            this.Size = new System.Drawing.Size(112, 64);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
