/*
 * Draws a metafile in its area: it saves the graphics state, clips to the area and its borders,
 * fills the background, and plays the metafile back at the scene's top-left with its active scale
 * and the report's font mapper. It then draws the borders and restores the state.
 */
using Infragistics.Documents.Reports.Graphics ;

namespace Infragistics.Documents.Reports.Report.Projection.Metafile
{
	internal class MetafileArea : Area
	{
		//----------------------------------------------------------------------------------------------------

		private Infragistics.Documents.Reports.Report.Metafile _metafile;

		//----------------------------------------------------------------------------------------------------

		public MetafileArea(Infragistics.Documents.Reports.Report.Metafile metafile)
		{
			_metafile = metafile;
		}

		//----------------------------------------------------------------------------------------------------

		public override void Draw(IGraphics graphics)
		{
			if (_width <= 0 || _height <= 0)
			{
				return;
			}

			// SaveState pairs with RestoreState so the clip set below does not carry over to later
			// drawing.
			graphics.SaveState();

			Point point = ClientToView(0, 0);
			float x = point.X;
			float y = point.Y;

			ClipBounds(graphics, x, y, _width, _height, _borders);			
			DrawBackground(graphics, x, y, _width, _height, _background);

			float dx = x + _scene.Left;
			float dy = y + _scene.Top;

			_metafile.Value.Playback(graphics, dx, dy, _metafile.ActiveScale, _metafile.Report.FontMapper);

			// Borders are drawn after playback so the metafile cannot paint over them.
			DrawBorders(graphics, x, y, _width, _height, _borders);

			graphics.RestoreState();
		}
	}
}
