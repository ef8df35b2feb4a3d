using System;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// The System.Drawing surface behind an IGraphics. Only a Graphics made over a System.Drawing
	/// Graphics has one.
	/// </summary>
	internal static class GraphicsProxy
	{
		public static System.Drawing.Graphics CreateGraphics(IGraphics graphics)
		{
			Graphics native = graphics as Graphics;
			if (native == null)
				throw new NotSupportedException("This graphics has no System.Drawing surface.");
			return native.NativeGraphics;
		}
	}
}
