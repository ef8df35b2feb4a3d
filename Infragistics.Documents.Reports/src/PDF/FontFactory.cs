/*
 * Creates a PDF font from an index and the stream that the graphics font's ToStream returns.
 */
using System.Drawing;
using InGraphics = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
	internal class FontFactory
	{
		public static Font CreateFont(int index, InGraphics.Font font)
		{
			return new Font(index, font.ToStream());
		}
	}
}
