using System;
using System.Windows.Forms;
using System.Drawing;

namespace ValreVex.AutoPilot.Jet.Design
{
	/// <summary>
	/// A control that acts as a routed line.
	/// </summary>
	public class PathConnectorControl : ConnectorControl
	{
		/// <summary>
		/// The number of pixels which a route span outside its control bounds by.
		/// </summary>
		public const int RoutingMargin = 16;

		/// <summary>
		/// Gets the LineType of the connector.
		/// </summary>
		public override LineStyle LineStyle
		{ 
			get
			{
				return LineStyle.Routed;
			}
		}

		/// <summary>
		/// Draws the connector line control.
		/// </summary>
		protected override void DrawLine(Graphics g, Point startingCorner, Point endingCorner)
		{
			if (g == null)
				throw new ArgumentNullException("g");

			// Get our destination params.
			Rectangle destination = GetControlBounds(this.DestinationConnection, endingCorner);

			// Get our source params.
			Rectangle source = GetControlBounds(this.SourceConnection, startingCorner);

			// Defaults for no control bound (may get changed if they do exist).
			ControlConnectionSide destSide = (this.DestinationConnection == null) ? ControlConnectionSide.Top : this.DestinationConnection.Side;
			ControlConnectionSide sourceSide = this.SourceConnection.Side;

			// Create our router.
			PathRouter router = new PathRouter();

			// Get our path.
			this.Points = router.Route(destination, destSide, source, sourceSide);

			// Pick a pen.
			g.DrawLines(Pens.Black, this.Points);

			// If the line is selected, use the selection pen.
			if (this.Selected)
			{
				// The selection pen is disposed here; the stock black line is drawn first and
				// stays underneath.
				using (Pen pen = CreateSelectedLinePen())
				{
					g.DrawLines(pen, this.Points);
				}
			}

			// Repositioning runs after drawing and uses the points just routed, so the control's
			// bounds follow the current route.
			this.RepositionControl(this.Points);
		}

		/// <summary>
		/// Inflates a rectangle with the given corner into the destination.
		/// </summary>

		private Rectangle GetControlBounds(LineConnection connection, Point corner)
		{
			Rectangle r;

			// A null connection falls back to a zero-size rectangle at the corner, so a loose end
			// still gets routed.
			if (connection == null)
				r = new Rectangle(corner, new Size(0, 0));
			else
				r = new Rectangle(Parent.PointToClient(connection.Control.PointToScreen(new Point(0, 0))), connection.Control.Size);

			// Inflating by RoutingMargin keeps the route clear of the control; a missing
			// connection becomes a 32x32 box centred on the corner.
			r.Inflate(RoutingMargin, RoutingMargin);
			return r;
		}

		/// <summary>
		/// Returns the outside margin size that the grid requires.
		/// </summary>
		protected override int GetOutsideMargin()
		{
			// One pixel beyond the larger margin; with a base of 10 this gives 17, so the inflated
			// route fits inside.
			return (Math.Max(base.GetOutsideMargin(), RoutingMargin) + 1);
		}

		/// <summary>
		/// An enumeration of the points of a router.
		/// </summary>
		private enum ConnectorPoints
		{
			/// <summary>
			/// The ending point of the line.
			/// </summary>
			Origin = 0,

			/// <summary>
			/// The closest clear spot (leaving the source bounds).
			/// </summary>
			MainClear = 1,

			/// <summary>
			/// The opposite bounds clear spot (leaving the destination bounds).
			/// </summary>
			SecondaryClear = 2,

			Travel = 3,

			TerminatorClear = 4,

			/// <summary>
			/// The starting point of the line.
			/// </summary>
			Terminator = 5
		}
	}
}
