/*
 * Creates an XPS image from its index, relation id, source image and the given transparent color.
 */
using InGraphics = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	internal class ImageFactory
	{
		public static Image Create(
			int index, int relationId,
			InGraphics.Image image, InGraphics.Color transparentColor)
		{
			return new Image(index, relationId, image, transparentColor);
		}
	}
}
