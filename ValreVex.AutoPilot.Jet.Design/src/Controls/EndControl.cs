using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    /// <summary>
    /// Where a flowchart ends: a rounded block that lines reach and none leaves.
    /// </summary>
    [CategorizedToolboxItem("Operations")]
    [ToolboxName("End", "A flowchart end stops the flowchart.")]
    [ToolboxBitmap(typeof(EndControl), "ToolboxIcons.End.png")]
    [FlowchartControlType(FlowchartControlType.End)]
    public class EndControl : ActionControl
    {
        public EndControl()
        {
            MyFlowchartObject = new FlowchartEnd();
            SetLabel("End");
        }

        public override FlowchartObjectType FlowchartObjectType
        {
            get { return FlowchartObjectType.End; }
        }

        public override bool OutputsAvailable
        {
            get { return false; }
        }

        public override void UpdateLabel()
        {
        }

        protected override void DrawBorder(Graphics g)
        {
            using (GraphicsPath path = GetOutline(Width - 1, Height - 1))
            {
                g.DrawPath(SystemPens.ControlDarkDark, path);
            }
        }

        protected override void FillBackground(Graphics g)
        {
            FillOutline(this, g, BackColor2);
        }

        /// <summary>A block with half-round ends, the shape of a flowchart's start and end.</summary>
        internal static GraphicsPath GetOutline(int width, int height)
        {
            GraphicsPath path = new GraphicsPath();
            int d = System.Math.Max(1, System.Math.Min(height, width));
            path.AddArc(0, 0, d, height, 90, 180);
            path.AddArc(width - d, 0, d, height, 270, 180);
            path.CloseFigure();
            return path;
        }

        internal static void FillOutline(Control control, Graphics g, Color color2)
        {
            if (control.Width > 1 && control.Height > 1)
            {
                Rectangle r = new Rectangle(0, 0, control.Width, control.Height);
                using (GraphicsPath path = GetOutline(control.Width - 1, control.Height - 1))
                using (LinearGradientBrush b = new LinearGradientBrush(r, control.BackColor, Color.FromArgb(128, color2), LinearGradientMode.Vertical))
                {
                    g.FillPath(b, path);
                }
            }
        }
    }
}
