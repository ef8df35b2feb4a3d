/*
 * Draws a horizontal rule across the full scene width with the rule's pen, inside a saved and
 * restored graphics state.
 */
using Infragistics.Documents.Reports.Graphics ;

namespace Infragistics.Documents.Reports.Report.Projection.Rule
{
	internal class RuleArea : Area
	{
		//----------------------------------------------------------------------------------------------------

		private Infragistics.Documents.Reports.Report.Rule _rule;

		//----------------------------------------------------------------------------------------------------

		public RuleArea(Infragistics.Documents.Reports.Report.Rule rule)
		{
			_rule = rule;
		}

		//----------------------------------------------------------------------------------------------------

		public override void Draw(IGraphics graphics)
		{
			if (_width <= 0 || _height <= 0)
			{
				return;
			}

			graphics.SaveState();

			Point point = ClientToView(0, 0);
			float x = point.X + _scene.Left;
			// The line is lowered by half the pen width so the stroke's upper edge sits on the
			// scene top; a 2-point pen puts the centerline 1 point down.
			float y = point.Y + _scene.Top + _rule.Pen.Width / 2;

			float u = x + _scene.Width;
			float v = y;

			graphics.Pen      = _rule.Pen;
			graphics.DrawLine(x, y, u, v);

			graphics.RestoreState();
		}
	}
}
