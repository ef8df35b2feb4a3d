/*
 * Draws one flowchart connector as a self-sizing transparent control and keeps its geometry for
 * hit testing. Draw finds the two endpoints from SourceConnection and DestinationConnection, or
 * from this control's own corners while no destination is set. It converts them to the parent's
 * coordinates, then either routes a loop around the source control through LoadRecursionBounds or
 * draws a straight segment, and adds an arrowhead. Each drawing path stores its polyline in
 * Points, which the nearness and intersection checks read, and calls RepositionControl so the
 * bounds wrap the line. WriteData and the BinaryReader factory carry a connector as two bytes,
 * keeping the destination as a pending id and side.
 */
namespace ValreVex.AutoPilot.Jet.Design
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using ValreVex.AutoPilot.Jet.Design.Controls;
    using ValreVex.Core.UI.Design;

    public class ConnectorControl : TransparentControl, ILineControl
    {
        public const int ArrowWidth = 11;
        public const int ArrowHeight = 6;
        /// <summary>
        /// Truncate(6 * 0.9) = Truncate(5.4) = 5, plus 1 gives 6; used as the arrowhead's
        /// half-width, as the inset for the default ending corner and as the padding
        /// RepositionControl adds on every side.
        /// </summary>
        public static int ArrowMargin { get { return (int)Math.Truncate(ArrowHeight * 0.9) + 1; } }

        /// <summary>
        /// Thresholds for GetDefaultArrowDirection: an arctangent below -pi/6 (-30 degrees) counts
        /// as steep one way, one below pi/6 as near-horizontal.
        /// </summary>
        private static readonly double[] s_angles = new double[]
        {
            -Math.PI * 1.0 / 6.0,
             Math.PI * 1.0 / 6.0,
             Math.PI * 1.0 / 2.0,
        };

        public bool Selected { get; set; }

        public LineConnection SourceConnection { get; set; }
        public LineConnection DestinationConnection { get; set; }
        public virtual LineStyle LineStyle { get { return LineStyle.Straight; } }
        /// <summary>
        /// Set only by the BinaryReader factory, which stores the destination's byte id and side
        /// here instead of a LineConnection, since only the source control is known while reading.
        /// </summary>
        public int PendingDestinationId { get; protected set; }
        public ControlConnectionSide PendingDestinationSide { get; protected set; }
        /// <summary>
        /// Polyline in the parent's client coordinates, rewritten by each draw; the nearness and
        /// intersection tests measure against it, so they see the line as it was at the last Draw.
        /// </summary>
        protected PointF[] Points { get; set; }
        public ConnectorArrowDirection ArrowDirection { get; set; }
        /// <summary>
        /// Maximum distance in pixels, inclusive, at which the IsNearby overloads report a hit.
        /// </summary>
        public const double NearnessRange = 8.0;

        #region Helpers

        /// <summary>
        /// Either connection may be null and is then skipped; the source control loses this from
        /// its outputs, the destination from its inputs.
        /// </summary>
        public void RemoveFromConnections()
        {
            if (SourceConnection != null)
            {
                SourceConnection.Control.OutputConnectors.Remove(this);
            }
            if (DestinationConnection != null)
            {
                DestinationConnection.Control.InputConnectors.Remove(this);
            }
        }

        #endregion

        #region Drawing Recursion Lines

        /// <summary>
        /// Builds the loop drawn when a connector starts and ends on the same control: it rings the
        /// control 32 pixels outside its bounds, stores the path in Points and returns a rectangle
        /// around the outer part of the loop, which the caller uses to size this control.
        /// </summary>
        protected Rectangle LoadRecursionBounds()
        {
            Point outOfBoundsCorner = new Point();
            Size outOfBoundsSize;

            List<PointF> points = new List<PointF>();
            
            // The source control's location is passed through screen coordinates into this
            // control's parent, so the loop uses the same frame as straight lines.
            Rectangle bounds = new Rectangle(Parent.PointToClient(SourceConnection.Control.Parent.PointToScreen(SourceConnection.Control.Location)),
                SourceConnection.Control.Size);
            
            Rectangle outerBounds =
                Rectangle.Inflate(bounds, 32, 32);

            Point centerTop;
            Point centerRight;
            Point centerBottom;
            Point centerLeft;
            GetRectangleCenterPoints(bounds, out centerTop, out centerRight, out centerBottom, out centerLeft);

            Point outerCenterTop;
            Point outerCenterRight;
            Point outerCenterBottom;
            Point outerCenterLeft;
            GetRectangleCenterPoints(outerBounds, out outerCenterTop, out outerCenterRight, out outerCenterBottom, out outerCenterLeft);

            Point outerTopLeft;
            Point outerTopRight;
            Point outerBottomRight;
            Point outerBottomLeft;
            GetRectangleCorners(outerBounds, out outerTopLeft, out outerTopRight, out outerBottomRight, out outerBottomLeft);
            
            // Top and bottom: the path always runs from the top middle around the right side to
            // the bottom middle, whichever end is the source; Draw adds the arrowhead separately.
            if ((SourceConnection.Side == ControlConnectionSide.Top && DestinationConnection.Side == ControlConnectionSide.Bottom)
                || (DestinationConnection.Side == ControlConnectionSide.Top && SourceConnection.Side == ControlConnectionSide.Bottom))
            {
                points.Add(centerTop);
                points.Add(outerCenterTop);
                points.Add(outerTopRight);
                points.Add(outerBottomRight);
                points.Add(outerCenterBottom);
                points.Add(centerBottom);
                outOfBoundsCorner = outerCenterTop;
                // E.g. a 100 by 40 control at (0,0) has outer bounds (-32,-32,164,104), so the
                // rectangle starts at (50,-32) and is 82 by 104.
                outOfBoundsSize = new Size(outerTopRight.X - outerCenterTop.X,
                    outerBottomRight.Y - outerTopRight.Y);
            }
            else if ((SourceConnection.Side == ControlConnectionSide.Left && DestinationConnection.Side == ControlConnectionSide.Right)
                || (DestinationConnection.Side == ControlConnectionSide.Left && SourceConnection.Side == ControlConnectionSide.Right))
            {
                points.Add(centerLeft);
                points.Add(outerCenterLeft);
                points.Add(outerBottomLeft);
                points.Add(outerBottomRight);
                points.Add(outerCenterRight);
                points.Add(centerRight);
                outOfBoundsCorner = outerCenterLeft;
                outOfBoundsSize = new Size(outerCenterRight.X - outerCenterLeft.X,
                    outerBottomLeft.Y - outerCenterLeft.Y);
            }
            else
            {
                // All adjacent pairs share one size, half the control plus 16 on each axis; a 100
                // by 40 control gives 66 by 36.
                outOfBoundsSize = new Size((bounds.Width / 2) + 16,
                    (bounds.Height / 2) + 16);
                // Each adjacent pair turns around the corner between its two sides. If both ends
                // use the same side, no branch adds points, Points ends up empty and
                // DrawRecursionLine draws nothing.
                if ((SourceConnection.Side == ControlConnectionSide.Top && DestinationConnection.Side == ControlConnectionSide.Left)
                    || (DestinationConnection.Side == ControlConnectionSide.Top && SourceConnection.Side == ControlConnectionSide.Left))
                {
                    points.Add(centerLeft);
                    points.Add(outerCenterLeft);
                    points.Add(outerTopLeft);
                    points.Add(outerCenterTop);
                    points.Add(centerTop);
                    outOfBoundsCorner = outerTopLeft;
                }
                else if ((SourceConnection.Side == ControlConnectionSide.Top && DestinationConnection.Side == ControlConnectionSide.Right)
                    || (DestinationConnection.Side == ControlConnectionSide.Top && SourceConnection.Side == ControlConnectionSide.Right))
                {
                    points.Add(centerTop);
                    points.Add(outerCenterTop);
                    points.Add(outerTopRight);
                    points.Add(outerCenterRight);
                    points.Add(centerRight);
                    outOfBoundsCorner = outerCenterTop;
                }
                else if ((SourceConnection.Side == ControlConnectionSide.Bottom && DestinationConnection.Side == ControlConnectionSide.Left)
                    || (DestinationConnection.Side == ControlConnectionSide.Bottom && SourceConnection.Side == ControlConnectionSide.Left))
                {
                    points.Add(centerLeft);
                    points.Add(outerCenterLeft);
                    points.Add(outerBottomLeft);
                    points.Add(outerCenterBottom);
                    points.Add(centerBottom);
                    outOfBoundsCorner = outerCenterLeft;
                }
                else if ((SourceConnection.Side == ControlConnectionSide.Bottom && DestinationConnection.Side == ControlConnectionSide.Right)
                    || (DestinationConnection.Side == ControlConnectionSide.Bottom && SourceConnection.Side == ControlConnectionSide.Right))
                {
                    points.Add(centerRight);
                    points.Add(outerCenterRight);
                    points.Add(outerBottomRight);
                    points.Add(outerCenterBottom);
                    points.Add(centerBottom);
                    outOfBoundsCorner = new Point(outerCenterBottom.X, centerRight.Y);
                }
            }

            // Store the points; they are used to detect nearness to this control.
            Points = points.ToArray();
            
            return new Rectangle(outOfBoundsCorner, outOfBoundsSize);
        }

        /// <summary>
        /// LoadRecursionBounds must run first because it fills Points, which this method draws and
        /// the nearness checks later read.
        /// </summary>
        protected virtual void DrawRecursionLine(Graphics g)
        {
            if (g == null) { throw new ArgumentNullException("g"); }
            
            Rectangle rect = LoadRecursionBounds();
            // Empty when the two sides form no listed pair; the control is then neither drawn nor
            // resized.
            if (Points.Length == 0) { return; }
            
            g.DrawLines(Pens.Black, Points);
            if (Selected)
            {
                using (Pen pen = CreateSelectedLinePen())
                {
                    g.DrawLines(pen, Points);
                }
            }

            // The control is fitted to the returned rectangle's two corners rather than to every
            // loop point.
            RepositionControl(new PointF[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
        }

        /// <summary>
        /// Picks the arrowhead direction from the line's angle, with Y growing downward. The ratio
        /// dy/dx has the same sign whichever point is subtracted first, so the arctangent gives the
        /// tilt and the X comparison picks the half-plane. E.g. start (0,0) and end (10,-10):
        /// atan(10 / -10) = -pi/4, below -pi/6 while moving right, so Up. Within 30 degrees of
        /// horizontal the result is Left or Right.
        /// </summary>
        public static ConnectorArrowDirection GetDefaultArrowDirection(Point startingCorner, Point endingCorner)
        {
            var arrowDirection = ConnectorArrowDirection.Up;
            // This avoids a divide by zero exception.
            if (startingCorner.X != endingCorner.X)
            {
                double startingSlope = Math.Atan((double)(startingCorner.Y - endingCorner.Y)
                    / (double)(startingCorner.X - endingCorner.X));
                if (startingCorner.X < endingCorner.X)
                {
                    // +/- PI/6 radians represents +/- pi * 1/6 * 180/pi degrees.
                    if (startingSlope < s_angles[0])
                    {
                        arrowDirection = ConnectorArrowDirection.Up;
                    }
                    else if (startingSlope < s_angles[1])
                    {
                        arrowDirection = ConnectorArrowDirection.Right;
                    }
                    else
                    {
                        arrowDirection = ConnectorArrowDirection.Down;
                    }
                }
                else
                {
                    if (startingSlope < s_angles[0])
                    {
                        arrowDirection = ConnectorArrowDirection.Down;
                    }
                    else if (startingSlope < s_angles[1])
                    {
                        arrowDirection = ConnectorArrowDirection.Left;
                    }
                    else
                    {
                        arrowDirection = ConnectorArrowDirection.Up;
                    }
                }
            }
            else if (startingCorner.Y < endingCorner.Y)
            {
                arrowDirection = ConnectorArrowDirection.Down;
            }
            else
            {
                arrowDirection = ConnectorArrowDirection.Up;
            }
            return arrowDirection;
        }

        /// <summary>
        /// Fits the control to the bounding box of the points plus ArrowMargin on every side, so
        /// the arrowhead stays inside. E.g. (10,20) and (50,20) give location (4,14) and size 52 by
        /// 12. The points are in the parent's frame, matching Location, and fractions are truncated
        /// by the int casts.
        /// </summary>
        protected void RepositionControl(IEnumerable<PointF> points)
        {
            if (points == null) { throw new ArgumentNullException("points"); }
            
            // Don't move the control unless both endpoints have been identified.
            if (SourceConnection != null && DestinationConnection != null)
            {
                float left = float.MaxValue;
                float right = float.MinValue;
                float top = float.MaxValue;
                float bottom = float.MinValue;
                foreach (PointF point in points)
                {
                    if (point.X < left) { left = point.X; }
                    if (point.X > right) { right = point.X; }
                    if (point.Y < top) { top = point.Y; }
                    if (point.Y > bottom) { bottom = point.Y; }
                }
                float width = right - left;
                float height = bottom - top;
                left -= ArrowMargin;
                top -= ArrowMargin;
                width += (ArrowMargin * 2);
                height += (ArrowMargin * 2);

                Location = new Point((int)left, (int)top);
                Size = new Size((int)width, (int)height);
            }
        }

        /// <summary>
        /// All coordinates handed to g are in the parent's client frame.
        /// </summary>
        public void Draw(Graphics g)
        {
            // Without a parent there is no frame to convert into, so nothing is drawn.
            if (Parent == null) { return; }

            if (g == null) { throw new ArgumentNullException("g"); }

            // GetNodeLocation results are treated as screen points, as is the fallback of this
            // control's own top-left corner.
            Point startingCorner = SourceConnection == null
                ? PointToScreen(new Point(0, 0))
                : SourceConnection.GetNodeLocation(this.LineStyle);
            // With no destination the end is the corner of this control diagonally opposite the
            // start, inset by ArrowMargin.
            Point endingCorner = DestinationConnection == null
                ? PointToScreen(GetDefaultEndingCorner(PointToClient(startingCorner)))
                : DestinationConnection.GetNodeLocation(this.LineStyle);

            // Put back in the parent's reference frame.
            startingCorner = Parent.PointToClient(startingCorner);
            endingCorner = Parent.PointToClient(endingCorner);

            // Only an unconnected line takes its arrow direction from the angle; a connected one
            // keeps the direction it already has, such as the one the stream reader sets from the
            // entered side.
            if (DestinationConnection == null)
            {
                ArrowDirection = GetDefaultArrowDirection(startingCorner, endingCorner);
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The arrowhead is built at the true endpoint, before the line's end is moved below.
            Point[] arrow = CreateArrow(endingCorner, ArrowDirection);

            // The line is pulled back ArrowHeight pixels from the tip to the arrow's base, so it
            // does not show through the point; lines into a LineJointControl keep their full
            // length.
            if (DestinationConnection == null || !(DestinationConnection.Control is Controls.LineJointControl))
            {
                int adjust = ArrowHeight;
                switch (ArrowDirection)
                {
                    case ConnectorArrowDirection.Up:
                        endingCorner.Y += adjust;
                        break;
                    case ConnectorArrowDirection.Down:
                        endingCorner.Y -= adjust;
                        break;
                    case ConnectorArrowDirection.Left:
                        endingCorner.X += adjust;
                        break;
                    case ConnectorArrowDirection.Right:
                        endingCorner.X -= adjust;
                        break;
                }
            }

            // The same control at both ends means a loop routed around it instead of a straight
            // segment.
            if (DestinationConnection != null && SourceConnection.Control == DestinationConnection.Control)
            {
                DrawRecursionLine(g);
            }
            else
            {
                DrawLine(g, startingCorner, endingCorner);
            }

            // The arrow is filled when there is no destination or the destination does not
            // suppress input arrows.
            if (DestinationConnection == null || DestinationConnection.Control.SuppressInputArrows == false)
            {
                g.FillPolygon(Brushes.Black, arrow);
            }
        }

        /// <summary>
        /// Stores exactly two points for hit testing, draws black, overlays the dotted selection
        /// pen when Selected, then fits the control to the segment.
        /// </summary>
        protected virtual void DrawLine(Graphics g, Point startingCorner, Point endingCorner)
        {
            if (g == null) { throw new ArgumentNullException("g"); }
            
            Points = new PointF[] { startingCorner, endingCorner };
            
            g.DrawLine(Pens.Black, startingCorner, endingCorner);
            
            if (Selected)
            {
                using (Pen pen = CreateSelectedLinePen())
                {
                    g.DrawLine(pen, startingCorner, endingCorner);
                }
            }

            RepositionControl(new PointF[] { startingCorner, endingCorner });
        }

        /// <summary>
        /// The caller owns and disposes the returned pen. Selected gives a 2-pixel dotted lime pen
        /// that is drawn over the black line; otherwise a plain black pen.
        /// </summary>
        protected Pen CreateSelectedLinePen()
        {
            Pen selectedPen;
            if (Selected)
            {
                selectedPen = new Pen(Color.Lime, 2.0F);
                selectedPen.DashStyle = DashStyle.Dot;
            }
            else
            {
                selectedPen = new Pen(Brushes.Black);
            }
            return selectedPen;
        }

        /// <summary>
        /// startingCorner is in this control's client coordinates. E.g. in a 100 by 60 control, a
        /// start of (80,50) lies in the lower right quarter, so the end is (6,6) in the upper left.
        /// </summary>
        private Point GetDefaultEndingCorner(Point startingCorner)
        {
            Point endingCorner;
            int margin = ArrowMargin;

            if (startingCorner.X > Width / 2)
            {
                if (startingCorner.Y > Height / 2)
                {
                    // lower right
                    endingCorner = new Point(margin, margin);
                }
                else
                {
                    // upper right
                    endingCorner = new Point(margin, Height - margin);
                }
            }
            else if (startingCorner.Y > Height / 2)
            {
                // lower left
                endingCorner = new Point(Width - margin, margin);
            }
            else
            {
                // upper left
                endingCorner = new Point(Width - margin, Height - margin);
            }
            return endingCorner;
        }

        /// <summary>
        /// Builds a closed triangle: the tip is both first and last, and the base lies ArrowHeight
        /// back from the tip, ArrowMargin to each side. E.g. Up with tip (100,50) gives base
        /// corners (94,56) and (106,56).
        /// </summary>
        private static Point[] CreateArrow(Point startingPoint, ConnectorArrowDirection direction)
        {
            Point[] arrow = new Point[4];
            arrow[0] = startingPoint;
            arrow[3] = startingPoint;
            int margin = ArrowMargin;
            switch (direction)
            {
                case ConnectorArrowDirection.Up:
                    arrow[1] = new Point(startingPoint.X - margin, startingPoint.Y + ArrowHeight);
                    arrow[2] = new Point(startingPoint.X + margin, startingPoint.Y + ArrowHeight);
                    break;
                case ConnectorArrowDirection.Down:
                    arrow[1] = new Point(startingPoint.X - margin, startingPoint.Y - ArrowHeight);
                    arrow[2] = new Point(startingPoint.X + margin, startingPoint.Y - ArrowHeight);
                    break;
                case ConnectorArrowDirection.Left:
                    arrow[1] = new Point(startingPoint.X + ArrowHeight, startingPoint.Y + margin);
                    arrow[2] = new Point(startingPoint.X + ArrowHeight, startingPoint.Y - margin);
                    break;
                case ConnectorArrowDirection.Right:
                    arrow[1] = new Point(startingPoint.X - ArrowHeight, startingPoint.Y + margin);
                    arrow[2] = new Point(startingPoint.X - ArrowHeight, startingPoint.Y - margin);
                    break;
            }
            return arrow;
        }

        #endregion

        #region Property/Data Helpers

        /// <summary>
        /// One pixel beyond ArrowMargin, so 7; subclasses may override it.
        /// </summary>
        protected virtual int GetOutsideMargin()
        {
            return ArrowMargin + 1;
        }

        #endregion

        #region Data Helpers

        // Routed lines get a PathConnectorControl.
        public static ConnectorControl CreateConnectorControl(LineStyle style)
        {
            ConnectorControl value;
            if (style == LineStyle.Routed)
            {
                value = new PathConnectorControl();
            }
            else
            {
                value = new ConnectorControl();
            }
            return value;
        }

        /// <summary>
        /// Writes two bytes: the destination control's Id cast to a byte, then a flags byte, so
        /// both connections must be set. E.g. primary, style value 1, source side value 2 and
        /// destination side value 3 give 0x80 + 0x10 + 0x08 + 0x03 = 0x9B. The fields are added,
        /// not masked, so each value must fit its bits: three for the style, two for each side.
        /// </summary>
        public void WriteData(BinaryWriter bw)
        {
            if (bw == null) { throw new ArgumentNullException("bw"); }
            
            // Ending Control ID
            bw.Write((byte)DestinationConnection.Control.Id);

            // Flags[MpSllLL]
            //   m = flag for master, p = line style, S = source control side, l = destination line side            
            byte flags = SourceConnection.IsPrimary ? (byte)0x80 : (byte)0;
            flags += (byte)((int)LineStyle << 4);
            flags += (byte)((int)SourceConnection.Side << 2);
            flags += (byte)((int)DestinationConnection.Side);

            bw.Write(flags);
        }

        /// <summary>
        /// Reads the two bytes WriteData produces for a connector leaving sourceControl. The
        /// destination is not resolved here; its id and side are kept as pending values, and the
        /// arrow direction is derived from the side the line enters.
        /// </summary>
        public static ConnectorControl CreateConnectorControl(BinaryReader br, FlowchartControlBase sourceControl)
        {
            if (br == null) { throw new ArgumentNullException("br"); }
            
            ConnectorControl value = null;
            
            byte endingControlId = br.ReadByte();
            // Flags: bit 7 = master, bits 4-6 = line style, bits 2-3 = source control side, bits 0-1 = destination side
            byte flags = br.ReadByte();
            // The masks follow WriteData's layout, 0x07 for the style and 0x03 for each side; e.g.
            // 0x9B gives style 1, source side 2 and destination side 3.
            LineStyle style = (LineStyle)((flags >> 4) & 0x07);
            ControlConnectionSide sourceControlEnd = (ControlConnectionSide)((flags >> 2) & 0x03);
            ControlConnectionSide endingControlEnd = (ControlConnectionSide)(flags & 0x03);

            value = CreateConnectorControl(style);
            value.PendingDestinationId = endingControlId;
            value.PendingDestinationSide = endingControlEnd;
            // The arrow points into the destination: entering the bottom gives Up, the top Down,
            // the left Right and the right Left.
            switch (endingControlEnd)
            {
                case ControlConnectionSide.Bottom:
                    value.ArrowDirection = ConnectorArrowDirection.Up;
                    break;
                case ControlConnectionSide.Top:
                    value.ArrowDirection = ConnectorArrowDirection.Down;
                    break;
                case ControlConnectionSide.Left:
                    value.ArrowDirection = ConnectorArrowDirection.Right;
                    break;
                case ControlConnectionSide.Right:
                    value.ArrowDirection = ConnectorArrowDirection.Left;
                    break;
            }

            if (value != null)
            {
                value.SourceConnection =
                    new LineConnection(sourceControl, sourceControlEnd);
                // Shifting a byte right by 7 leaves only its top bit, so this is true exactly when
                // 0x80 was written.
                value.SourceConnection.IsPrimary = (flags >> 7) == 1;                
            }

            return value;
        }

        #endregion

        #region Helpers

        // Clockwise, starting with top-left.
        private static void GetRectangleCorners(Rectangle rect,
            out Point topLeft, out Point topRight, out Point bottomRight, out Point bottomLeft)
        {
            // Right and bottom use X + Width and Y + Height, the first coordinates just outside
            // the rectangle.
            topLeft = new Point(rect.X, rect.Y);
            topRight = new Point(rect.X + rect.Width, rect.Y);
            bottomRight = new Point(rect.X + rect.Width, rect.Y + rect.Height);
            bottomLeft = new Point(rect.X, rect.Y + rect.Height);
        }

        private static void GetRectangleCenterPoints(Rectangle rect,
            out Point top, out Point right, out Point bottom, out Point left)
        {
            // Integer division rounds the midpoints down; a rectangle at (0,0) that is 101 wide
            // has its top center at (50,0).
            top = new Point(rect.X + (rect.Width / 2), rect.Y);
            right = new Point(rect.X + rect.Width, rect.Y + (rect.Height / 2));
            bottom = new Point(rect.X + (rect.Width / 2), rect.Y + rect.Height);
            left = new Point(rect.X, rect.Y + (rect.Height / 2));
        }

        public bool IsNearby(PointF point)
        {
            double distance;
            return IsNearby(point, out distance);
        }

        /// <summary>
        /// Distance from the point to the stored polyline, measured in the parent's coordinates.
        /// </summary>
        public bool IsNearby(PointF point, out double distance)
        {
            distance = LineSegment.FindDistance(point, Points);
            return distance <= NearnessRange;
        }

        public bool IsNearby(RectangleF rect)
        {
            return LineSegment.FindDistance(rect, Points) <= NearnessRange;
        }

        public bool IntersectsRectangle(RectangleF rect)
        {
            // Tests the stored polyline, so the result reflects the last draw.
            return LineSegment.IntersectsRectangle(rect, Points);
        }

        #endregion

        /// <summary>
        /// Bounds shrunk by 16 on each side, 32 off each dimension; e.g. (0,0,100,60) becomes
        /// (16,16,68,28).
        /// </summary>
        public virtual Rectangle GetContainmentBounds()
        {
            Rectangle bounds = Bounds;
            bounds.Inflate(-16, -16);
            return bounds;
        }
    }
}
