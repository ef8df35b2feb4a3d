/*
 * Draws one index marker letter inside its area, using the style of the index's alphabet. The
 * letter starts at the scene's top-left corner in view coordinates and is shifted right for centre
 * or right alignment, using the character width the graphics target reports.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Index
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Report.Index;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Text;
    using Marker = Infragistics.Documents.Reports.Report.Index.Marker;
    using System;

    internal class MarkerArea : Area
    {
        private Marker _marker;

        public MarkerArea(Marker marker)
        {
            this._marker = marker;
            return;
        }

        public override void Draw(IGraphics graphics)
        {
            if ((base._width <= 0f) || (base._height <= 0f))
            {
                return;
            }
            // Font, brush and spacing are set before GetCharWidth is called, so the letter is
            // measured in the same font it is drawn with.
            Style style = this._marker.Index.Alphabet.Style;
            graphics.Font = style.Font;
            graphics.Brush = style.Brush;
            graphics.CharSpacing = style.CharSpacing;
            Point point = base.ClientToView(0f, 0f);
            float x = point.X + base._scene.Left;
            float y = point.Y + base._scene.Top;
            // Centre adds half the spare width and Right adds all of it: with a scene 40 wide and
            // a letter 10 wide, x moves by 15 or by 30. Any other alignment leaves x at the left
            // edge.
            switch (this._marker.Index.Alphabet.Alignment)
            {
                case AlphabetAlignment.Center:
                    x += (base._scene.Width - graphics.GetCharWidth(this._marker.Letter)) / 2f;
                    break;

                case AlphabetAlignment.Right:
                    x += base._scene.Width - graphics.GetCharWidth(this._marker.Letter);
                    break;
            }
            graphics.DrawString(x, y, this._marker.Letter.ToString());
        }
    }
}
