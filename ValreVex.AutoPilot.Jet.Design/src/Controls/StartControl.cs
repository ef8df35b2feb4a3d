using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    /// <summary>
    /// Where a flowchart starts: a rounded block that one line leaves and none reaches. A
    /// flowchart with objects needs one (ActiveFlowchart.Validate).
    /// </summary>
    [CategorizedToolboxItem("Operations")]
    [ToolboxName("Start", "A flowchart start is where the flowchart begins; it moves to the object it is joined to.")]
    [ToolboxBitmap(typeof(StartControl), "ToolboxIcons.Start.png")]
    [FlowchartControlType(FlowchartControlType.Start)]
    public class StartControl : ActionControl
    {
        public StartControl()
        {
            MyFlowchartObject = new FlowchartStart();
            SetLabel("Start");
        }

        public override FlowchartObjectType FlowchartObjectType
        {
            get { return FlowchartObjectType.Start; }
        }

        public override bool InputsAvailable
        {
            get { return false; }
        }

        public override void UpdateLabel()
        {
        }

        protected override void DrawBorder(Graphics g)
        {
            using (GraphicsPath path = EndControl.GetOutline(Width - 1, Height - 1))
            {
                g.DrawPath(SystemPens.ControlDarkDark, path);
            }
        }

        protected override void FillBackground(Graphics g)
        {
            EndControl.FillOutline(this, g, BackColor2);
        }
    }
}
