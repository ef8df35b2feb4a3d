/*
 * Turns an IGraphics into a System.Drawing.Graphics by delegating to GraphicsProxy through one
 * static call.
 */
using Inf = Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Graphics
{
	using System.Security;

	internal class GraphicsProxyFactory
	{
		[SecuritySafeCritical]
		public static System.Drawing.Graphics CreateGraphics(IGraphics graphics)
		{
			return GraphicsProxy.CreateGraphics(graphics);
		}
	}
}
