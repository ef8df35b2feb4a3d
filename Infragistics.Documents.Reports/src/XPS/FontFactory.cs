/*
 * Creates an XPS font from its index, its relation id and the graphics font's stream data.
 */
using System.Drawing;
using InGraphics = Infragistics.Documents.Reports.Graphics;
using IO = System.IO;

namespace Infragistics.Documents.Reports.XPS
{
	internal class FontFactory
	{
		public static Font CreateFont(
			int index, int relationId, InGraphics.Font font)
		{
			return new Font(index, relationId, font.ToStream());
		}
	}
}
