/*
 * Draws one index entry: the caption in its level's style, a space, then each target's formatted
 * page number as a hyperlink, with ", " after every number but the last. It relies on DrawString
 * without coordinates continuing from graphics.TextPosition. When a number would pass the scene
 * width, the position moves to the next line, indented by five spaces from the caption start.
 */
using System;

using Infragistics.Documents.Reports.Graphics ;
using Infragistics.Documents.Reports.Report.Index ;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text ;

namespace Infragistics.Documents.Reports.Report.Projection.Index
{
	/// <summary>
	/// Represents projection of an index item in a specific page.
	/// </summary>
	internal class ItemArea : Area
	{
		//----------------------------------------------------------------------------------------------------

		private Infragistics.Documents.Reports.Report.Index.Item _item;

		//----------------------------------------------------------------------------------------------------

		public ItemArea(Infragistics.Documents.Reports.Report.Index.Item item)
		{
			_item = item;
		}

		//----------------------------------------------------------------------------------------------------

		public override void Draw(IGraphics graphics)
		{
			// An area with no width or height draws nothing.
			if (_width <= 0 || _height <= 0)
			{
				return;
			}

			Style style = _item.Level.Style;

			graphics.Font        = style.Font       ;
			graphics.Brush       = style.Brush      ;
			graphics.CharSpacing = style.CharSpacing;

			Point point = ClientToView(0, 0);
			float x = point.X + _scene.Left;
			float left = x;
			float y = point.Y + _scene.Top;

			// draw entry
			graphics.DrawString(left, y, _item.Caption);

			// insert white space separator
			graphics.DrawString(" ");

			// This counts the separators still owed: with three targets it starts at 2, giving "5,
			// 12, 40".
			int targetsCount = _item.Targets.Count - 1;

			foreach (ReportTarget target in _item.Targets)
			{
				Destination destination = target.Destination;
                              
				string line = destination.Page.FormattedNumber();

				if(targetsCount > 0)
				{
					line = String.Format("{0}, ", line);
					targetsCount--;
				}

				float lineWidth = graphics.GetStringWidth(line);

				// The width checked includes the trailing ", ", so a number and its separator wrap
				// together.
				if (graphics.TextPosition.X + lineWidth > Scene.Width)
				{
					// the target number and the separator won't fit, TS breaks line

					// calculate new pen position
					float heigth = graphics.FontMetrics.Height;
					// The new line sits one font height below the current one.
					float newY = graphics.TextPosition.Y + heigth;
					
					float newX = left + graphics.GetStringWidth("     ");
						
					graphics.TextPosition = new Point(newX, newY);
				}

				// Only the number text becomes the link, pointing at the target page's absolute
				// index and its position on that page.
				graphics.StartHyperlink(destination.Page.AbsoluteIndex, destination.X, destination.Y);
				graphics.DrawString(line);
				graphics.EndHyperlink();
			}		
		}
	}
}
