using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines a ValreVex line segment class.
    /// </summary>
    /// <remarks>Used to determine points that touch or intersect line segments.</remarks>
    public struct LineSegment
    {
        /// <summary>
        /// Gets the first point.
        /// </summary>
        public PointF P1 { get; private set; }

        /// <summary>
        /// Gets the second point.
        /// </summary>
        public PointF P2 { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineSegment"/> structure.
        /// </summary>
        /// <param name="p1">The first point.</param>
        /// <param name="p2">The second point.</param>
        public LineSegment(PointF p1, PointF p2)
            : this()
        {
            // A default instance has both points at the origin. Distance code measures such a
            // segment as a point, and it never intersects anything.
            P1 = p1;
            P2 = p2;
        }

        /// <summary>
        /// Determines whether this line intersects another line.
        /// </summary>
        /// <param name="other">The line segment that may intersect this line.</param>
        public bool IntersectsWith(LineSegment other)
        {
            bool lines_intersect, segments_intersect;
            PointF intersection, close1, close2;
            
            FindIntersection(
                P1, P2, other.P1, other.P2,
                out lines_intersect, out segments_intersect,
                out intersection, out close1, out close2);

            // The test is inclusive at the endpoints, so segments that only touch still intersect.
            // Parallel or collinear segments never do, even when they overlap.
            return segments_intersect;
        }

        /// <summary>
        /// Determines whether this lines instersects any of the lines in a collection.
        /// </summary>
        /// <param name="lines">The collection of lines to test.</param>
        /// <returns><c>true</c> if this line intersects any of the lines in the collection; otherwise, <c>false</c>.</returns>
        public bool IntersectsAny(IEnumerable<LineSegment> lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }

            bool result = false;

            foreach (LineSegment segment in lines)
            {
                // Stops at the first hit; an empty collection gives false.
                if (IntersectsWith(segment))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the intersection.
        /// </summary>
        /// <param name="other">The other.</param>
        public PointF FindIntersection(LineSegment other)
        {
            bool lines_intersect, segments_intersect;
            PointF intersection, close1, close2;
            
            FindIntersection(
                P1, P2, other.P1, other.P2,
                out lines_intersect, out segments_intersect,
                out intersection, out close1, out close2);

            // This is where the infinite lines cross, so it can lie off both segments, and it is
            // NaN for parallel lines. Use IntersectsWith when only the segments themselves matter.
            return intersection;
        }

        /// <summary>
        /// Distances to point.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <param name="closest">The closest.</param>
        public double FindDistance(PointF p, out PointF closest)
        {
            return FindDistanceToSegment(p, P1, P2, out closest);
        }

        /// <summary>
        /// Distances to point.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns>The distance.</returns>
        public double FindDistance(PointF p)
        {
            PointF closest;

            return FindDistance(p, out closest);
        }

        /// <summary>
        /// Finds the p where the line comes closest to the given point
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns>The closest point on the line segment.</returns>
        public PointF FindClosest(PointF p)
        {
            PointF closest;

            FindDistance(p, out closest);

            return closest;
        }

        /// <summary>
        /// Distances to another line segment.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns>The distance.</returns>
        public double FindDistance(LineSegment line)
        {
            PointF close1, close2;

            return FindDistanceBetweenSegments(
                P1, P2, line.P1, line.P2,
                out close1, out close2);
        }

        /// <summary>
        /// Distances to rectangle.
        /// </summary>
        /// <param name="rect">The rect.</param>
        /// <returns>The distance.</returns>
        public double FindDistance(RectangleF rect)
        {
            double result = double.MaxValue;

            // Measures to the outline only, so a segment lying wholly inside the rectangle gets
            // its distance to the nearest side, not zero.
            foreach (LineSegment segment in CreateLineSegments(rect))
            {
                double distance = FindDistance(segment);

                if (distance < result)
                {
                    result = distance;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a collection line segments from the sides of a rectangle.
        /// </summary>
        /// <param name="rect">The rectangle.</param>
        public static IEnumerable<LineSegment> CreateLineSegments(RectangleF rect)
        {
            List<LineSegment> segments = new List<LineSegment>();

            // The sides run top, right, bottom, left, and each one ends where the next begins.
            PointF p1 = new PointF(rect.X, rect.Y);
            PointF p2 = new PointF(rect.X + rect.Width, rect.Y);
            PointF p3 = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
            PointF p4 = new PointF(rect.X, rect.Y + rect.Height);

            segments.Add(new LineSegment(p1, p2));
            segments.Add(new LineSegment(p2, p3));
            segments.Add(new LineSegment(p3, p4));
            segments.Add(new LineSegment(p4, p1));

            return segments;
        }

        /// <summary>
        /// Creates the line segments from a collection of points.
        /// </summary>
        /// <param name="points">The points.</param>
        public static IEnumerable<LineSegment> CreateLineSegments(PointF[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            List<LineSegment> segments = new List<LineSegment>();

            // Consecutive points form an open polyline, and the last point is not joined back to
            // the first. Fewer than two points give no segments.
            if (points.Length > 1)
            {
                for (int index = 1; index < points.Length; index++)
                {
                    segments.Add(new LineSegment(points[index - 1], points[index]));
                }
            }

            return segments;
        }

        /// <summary>
        /// Distances from a rectangle to the nearest of the lines.
        /// </summary>
        /// <param name="rect">The rect.</param>
        /// <param name="lines">The lines.</param>
        /// <returns>The distance.</returns>
        public static double FindDistance(RectangleF rect, IEnumerable<LineSegment> lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }

            // An empty collection returns double.MaxValue. So do the array overloads below when
            // given fewer than two points.
            double result = double.MaxValue;

            foreach (LineSegment segment in lines)
            {
                double distance = segment.FindDistance(rect);

                if (distance < result)
                {
                    result = distance;
                }
            }

            return result;
        }

        /// <summary>
        /// Distances from a point to the nearest of the lines.
        /// </summary>
        /// <param name="p">The Point.</param>
        /// <param name="lines">The lines.</param>
        /// <returns>The distance.</returns>
        public static double FindDistance(PointF p, IEnumerable<LineSegment> lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }

            double result = double.MaxValue;

            foreach (LineSegment segment in lines)
            {
                double distance = segment.FindDistance(p);

                if (distance < result)
                {
                    result = distance;
                }
            }

            return result;
        }

        /// <summary>
        /// Distances from a rectangle to the line through the points.
        /// </summary>
        /// <param name="rect">The rect.</param>
        /// <param name="points">The points.</param>
        /// <returns>The distance.</returns>
        public static double FindDistance(RectangleF rect, PointF[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            return FindDistance(rect, CreateLineSegments(points));
        }

        /// <summary>
        /// Distances from a point to the line through the points.
        /// </summary>
        /// <param name="p">The Point.</param>
        /// <param name="points">The points.</param>
        /// <returns>The distance.</returns>
        public static double FindDistance(PointF p, PointF[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            return FindDistance(p, CreateLineSegments(points));
        }

        /// <summary>
        /// Determines whether the line through the points intersects the rectangle.
        /// </summary>
        /// <param name="rect">The rect.</param>
        /// <param name="points">The points.</param>
        /// <returns><c>true</c> if any segment intersects a side of the rectangle; otherwise, <c>false</c>.</returns>
        public static bool IntersectsRectangle(RectangleF rect, PointF[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            // Only crossings of the sides count, so a polyline lying wholly inside the rectangle
            // returns false.
            IEnumerable<LineSegment> segs = CreateLineSegments(points);
            IEnumerable<LineSegment> rectSegs = CreateLineSegments(rect);

            bool result = false;

            foreach (LineSegment seg in segs)
            {
                if (seg.IntersectsAny(rectSegs))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        private static double FindDistanceBetweenSegments(
            PointF p1, PointF p2, PointF p3, PointF p4,
            out PointF close1, out PointF close2)
        {
            bool lines_intersect, segments_intersect;
            PointF intersection;

            // See if the segments intersect.
            FindIntersection(p1, p2, p3, p4,
                out lines_intersect, out segments_intersect,
                out intersection, out close1, out close2);

            // Crossing segments have distance zero and share the crossing point as both closest
            // points.
            if (segments_intersect)
            {
                close1 = intersection;
                close2 = intersection;
                return 0;
            }

            // Find the other distances.
            double min_D = double.MaxValue;

            // When the segments do not cross, the shortest gap always has an endpoint of one
            // segment at one end, so four endpoint-to-segment distances cover every case. The
            // first comparison replaces the clamped points from FindIntersection.
            PointF temp;
            double dist = FindDistanceToSegment(p1, p3, p4, out temp);

            if (dist < min_D)
            {
                min_D = dist;
                close1 = p1;
                close2 = temp;
            }

            dist = FindDistanceToSegment(p2, p3, p4, out temp);

            if (dist < min_D)
            {
                min_D = dist;
                close1 = p2;
                close2 = temp;
            }

            dist = FindDistanceToSegment(p3, p1, p2, out temp);

            if (dist < min_D)
            {
                min_D = dist;
                close1 = temp;
                close2 = p3;
            }

            dist = FindDistanceToSegment(p4, p1, p2, out temp);

            if (dist < min_D)
            {
                min_D = dist;
                close1 = temp;
                close2 = p4;
            }

            return min_D;
        }

        /// <summary>
        /// Finds the intersection of the lines p1p2 and p3p4.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <param name="p3">The p3.</param>
        /// <param name="p4">The p4.</param>
        /// <param name="lines_intersect">if set to <c>true</c> [lines_intersect].</param>
        /// <param name="segments_intersect">The segments_intersect.</param>
        /// <param name="intersection">The intersection.</param>
        /// <param name="close_p1">The close_p1.</param>
        /// <param name="close_p2">The close_p2.</param>
        private static void FindIntersection(
            PointF p1, PointF p2, PointF p3, PointF p4,
            out bool lines_intersect, out bool segments_intersect,
            out PointF intersection, out PointF close_p1, out PointF close_p2)
        {
            float dx12 = p2.X - p1.X;
            float dy12 = p2.Y - p1.Y;
            float dx34 = p4.X - p3.X;
            float dy34 = p4.Y - p3.Y;

            // This is the cross product of the two directions. It is zero when they are parallel
            // or collinear, or when either segment has zero length. Only an exact zero is treated
            // as parallel, so nearly parallel lines give very large t values.
            float denominator = (dy12 * dx34 - dx12 * dy34);

            if (denominator == 0)
            {
                // The lines are parallel (or close enough to it)
                lines_intersect = false;
                segments_intersect = false;
                intersection = new PointF(float.NaN, float.NaN);
                close_p1 = new PointF(float.NaN, float.NaN);
                close_p2 = new PointF(float.NaN, float.NaN);
                return;
            }

            // t1 and t2 are positions along p1p2 and p3p4, with 0 at the start and 1 at the end.
            // For example, (0,0)-(4,0) against (2,-2)-(2,2) gives a denominator of -16, t1 = -8 /
            // -16 = 0.5 and t2 = 8 / 16 = 0.5, so the crossing is (2, 0).
            float t1 = ((p1.X - p3.X) * dy34 + (p3.Y - p1.Y) * dx34) / denominator;

            lines_intersect = true;

            float t2 = ((p3.X - p1.X) * dy12 + (p1.Y - p3.Y) * dx12) / -denominator;

            // Find the point of intersection.
            intersection = new PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);

            // The segments intersect if t1 and t2 are between 0 and 1.
            segments_intersect = ((t1 >= 0) && (t1 <= 1) && (t2 >= 0) && (t2 <= 1));

            // Find the closest points on the segments.
            if (t1 < 0)
            {
                t1 = 0;
            }
            else if (t1 > 1)
            {
                t1 = 1;
            }

            if (t2 < 0)
            {
                t2 = 0;
            }
            else if (t2 > 1)
            {
                t2 = 1;
            }

            // Clamping each t on its own gives the point on each segment nearest the line
            // crossing. That is not necessarily the closest pair of points between the two
            // segments.
            close_p1 = new PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);
            close_p2 = new PointF(p3.X + dx34 * t2, p3.Y + dy34 * t2);
        }

        /// <summary>
        /// Find the distance from the point to the line segment.
        /// </summary>
        /// <param name="pt">The point.</param>
        /// <param name="p1">The start of the line segment.</param>
        /// <param name="p2">The end of the line segment.</param>
        /// <param name="closest">Receives the closest point.</param>
        /// <returns>The distance.</returns>
        private static double FindDistanceToSegment(PointF pt, PointF p1, PointF p2, out PointF closest)
        {
            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;

            // A zero-length segment would make the projection below divide by zero, so it is
            // measured as a single point.
            if ((dx == 0) && (dy == 0))
            {
                // It's a point not a line segment.
                closest = p1;
                dx = pt.X - p1.X;
                dy = pt.Y - p1.Y;

                return Math.Sqrt(dx * dx + dy * dy);
            }

            // Calculate the t that minimizes the distance.
            float t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / (dx * dx + dy * dy);

            // See if this represents one of the segment's end points or a point in the middle.
            if (t < 0)
            {
                closest = new PointF(p1.X, p1.Y);
                dx = pt.X - p1.X;
                dy = pt.Y - p1.Y;
            }
            else if (t > 1)
            {
                closest = new PointF(p2.X, p2.Y);
                dx = pt.X - p2.X;
                dy = pt.Y - p2.Y;
            }
            else
            {
                closest = new PointF(p1.X + t * dx, p1.Y + t * dy);
                dx = pt.X - closest.X;
                dy = pt.Y - closest.Y;
            }

            // t is the projection of pt onto the segment as a fraction of its length. For
            // (0,0)-(10,0), pt (4,3) gives t = 40 / 100 = 0.4, closest point (4,0) and distance 3.
            // pt (-3,4) gives t = -0.3, so p1 is closest at distance 5.
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
