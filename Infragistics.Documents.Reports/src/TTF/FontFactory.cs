/*
 * Creates a TrueType font object from the stream of a graphics font.
 */
using InGraphics = Infragistics.Documents.Reports.Graphics;
using IO = System.IO;

namespace Infragistics.Documents.Reports.TTF
{
	internal static class FontFactory
	{
		public static Font CreateFont(InGraphics.Font font)
		{
			return new Font(font.ToStream());
		}
	}
}
