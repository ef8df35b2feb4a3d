using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    /// <summary>
    /// The joint the editor puts where a line is drawn to open ground: a dot that a line reaches
    /// (drawn to its centre, with no arrow head) and one line leaves, so a line can bend. In the
    /// flowchart it is a junction that goes on to where the line leaving it goes.
    /// </summary>
    [FlowchartControlType(FlowchartControlType.LineJoint)]
    public class LineJointControl : FlowchartControlBase
    {
        public LineJointControl()
        {
            InitializeComponent();
            SuppressInputArrows = true;
            MyFlowchartObject = new FlowchartJunction();
        }

        public override FlowchartObjectType FlowchartObjectType
        {
            get { return FlowchartObjectType.Junction; }
        }

        /// <summary>A joint passes its line on along one line only.</summary>
        public override bool OutputsAvailable
        {
            get { return OutputConnectors.Count == 0; }
        }

        /// <summary>The joint's centre in screen coordinates, where the lines meet.</summary>
        public Point GetCenterScreenPoint()
        {
            return PointToScreen(new Point(Width / 2, Height / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillEllipse(SystemBrushes.ControlDarkDark, 0, 0, Width - 1, Height - 1);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LineJointControl
            // 
            this.Name = "LineJointControl";
            this.Size = new System.Drawing.Size(9, 9);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
