using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
	/// <summary>
	/// Transparent layer over the design surface that outlines the view's extents (the area a
	/// viewer shows, set by the view's CustomViewExtents) with a dashed rectangle from the
	/// surface's top left corner.
	/// </summary>
	public class ExtentsControl : TransparentControl
	{
		private readonly Control m_surface;
		private Size m_extentSize;

		public ExtentsControl(Control surface)
		{
			m_surface = surface;
		}

		public Size ExtentSize
		{
			get { return m_extentSize; }
			set
			{
				m_extentSize = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_extentSize.Width <= 0 || m_extentSize.Height <= 0)
			{
				return;
			}
			Point origin = m_surface != null ? m_surface.Location : Point.Empty;
			using (Pen pen = new Pen(Color.Gray))
			{
				pen.DashStyle = DashStyle.Dash;
				e.Graphics.DrawRectangle(pen, origin.X, origin.Y, m_extentSize.Width - 1, m_extentSize.Height - 1);
			}
		}
	}
}
