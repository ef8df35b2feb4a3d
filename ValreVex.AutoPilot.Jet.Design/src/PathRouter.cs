/*
 * Computes a six-point connector polyline between two rectangles, each leaving from a chosen side.
 * Route orders the rectangles so FromObject is the one further left and seeds the two end points
 * of each side. It then picks one of 32 static handlers by From side, To side and whether From's
 * second point has the smaller Y. The handler fills the middle points through the instance fields
 * FromObject, ToObject and Line, which Route sets before the call. Handlers often give consecutive
 * points the same value, which collapses a bend into a zero-length segment and keeps the array at
 * six points.
 */
using System.Collections.Generic;
using System.Drawing;
using ValreVex.Core;


namespace ValreVex.AutoPilot.Jet.Design
{
    internal class PathRouter
    {
        /// <summary>
        /// Lookup table keyed by From side, then To side, then the havingRaisedY flag, built on the
        /// first call to Route; only Top, Right, Bottom and Left are keys, so any other side value
        /// makes the Dictionary indexer in Route throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<ControlConnectionSide, Dictionary<ControlConnectionSide, Dictionary<bool, RoutingHandler>>> s_routers;

        protected RoutedObjectBounds FromObject { get; set; }
        protected RoutedObjectBounds ToObject { get; set; }
        /// <summary>
        /// Working polyline for the current Route call; indices 0,1 belong to FromObject and 4,5 to
        /// ToObject, and handlers fill 2 and 3 and may overwrite 1 or 4.
        /// </summary>
        protected PointF[] Line;

        /// <summary>
        /// Returns a new array on every call, so earlier results are not changed by later calls.
        /// The path always starts at the rectangle whose Left is smaller, so swapping the argument
        /// pairs gives the same points when the Lefts differ.
        /// </summary>
        public PointF[] Route(Rectangle r1, ControlConnectionSide s1, Rectangle r2, ControlConnectionSide s2)
        {
            if (s_routers == null)
            {
                InitializeRouters();
            }

            // On equal Left values the second rectangle becomes FromObject.
            if (r1.Left < r2.Left)
            {
                FromObject = new RoutedObjectBounds(r1, s1);
                ToObject = new RoutedObjectBounds(r2, s2);
            }
            else
            {
                FromObject = new RoutedObjectBounds(r2, s2);
                ToObject = new RoutedObjectBounds(r1, s1);
            }

            // Six points: primary and secondary of From, two free bend points, then secondary and
            // primary of To; handlers rely on indices 0, 1, 4 and 5 being set before they run.
            Line = new PointF[6];
            Line[0] = FromObject.CreatePrimaryPoint();
            Line[1] = FromObject.CreateSecondaryPoint();
            Line[4] = ToObject.CreateSecondaryPoint();
            Line[5] = ToObject.CreatePrimaryPoint();

            // True when From's secondary point has a smaller Y than To's, which selects the
            // handlers named Above; equal Y values select the Below handlers.
            var havingRaisedY = Line[1].Y < Line[4].Y;
            s_routers[FromObject.Side][ToObject.Side][havingRaisedY](this);

            return Line;
        }

        /// <summary>
        /// Midpoint of the horizontal gap between From's right edge and To's left edge, using
        /// integer division. Example: Right 100, Left 140 gives 100 + 40/2 = 120; with overlap,
        /// Right 100, Left 80 gives 100 + (-20)/2 = 90.
        /// </summary>
        private int GetCenterX()
        {
            return FromObject.Bounds.Right + (ToObject.Bounds.Left - FromObject.Bounds.Right) / 2;
        }

        /// <summary>
        /// Midpoint of the vertical gap when To sits at smaller Y than From. Example: To.Bottom 50,
        /// From.Top 90 gives 50 + 40/2 = 70.
        /// </summary>
        private int GetCenterYBelow()
        {
            return ToObject.Bounds.Bottom + (FromObject.Bounds.Top - ToObject.Bounds.Bottom) / 2;
        }

        /// <summary>
        /// Midpoint of the vertical gap when To sits at larger Y than From. Example: From.Bottom
        /// 60, To.Top 100 gives 60 + 40/2 = 80.
        /// </summary>
        private int GetCenterYAbove()
        {
            return FromObject.Bounds.Bottom + (ToObject.Bounds.Top - FromObject.Bounds.Bottom) / 2;
        }

        private static void InitializeRouters()
        {
            // Creates an empty inner dictionary for each of the 16 side pairs first, so the Add
            // calls below can index s_routers[a][b] without a missing-key failure.
            s_routers = new Dictionary<ControlConnectionSide, Dictionary<ControlConnectionSide, Dictionary<bool, RoutingHandler>>>();
            var allSides = new[] { ControlConnectionSide.Top, ControlConnectionSide.Right, ControlConnectionSide.Bottom, ControlConnectionSide.Left };
            var otherSides = FastArray.Clone(allSides);
            foreach (var side in allSides)
            {
                s_routers.Add(side, new Dictionary<ControlConnectionSide, Dictionary<bool, RoutingHandler>>());
                foreach (var otherside in otherSides)
                {
                    s_routers[side].Add(otherside, new Dictionary<bool, RoutingHandler>());
                }
            }

            // Each side pair gets exactly two handlers, true for From's secondary point at smaller
            // Y and false otherwise, giving 32 entries in all.
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Top].Add(true, RouteTopTopAbove);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Top].Add(false, RouteTopTopBelow);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Right].Add(true, RouteTopRightAbove);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Right].Add(false, RouteTopRightBelow);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Bottom].Add(true, RouteTopBottomAbove);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Bottom].Add(false, RouteTopBottomBelow);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Left].Add(true, RouteTopLeftAbove);
            s_routers[ControlConnectionSide.Top][ControlConnectionSide.Left].Add(false, RouteTopLeftBelow);

            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Top].Add(true, RouteRightTopAbove);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Top].Add(false, RouteRightTopBelow);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Right].Add(true, RouteRightRightAbove);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Right].Add(false, RouteRightRightBelow);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Bottom].Add(true, RouteRightBottomAbove);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Bottom].Add(false, RouteRightBottomBelow);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Left].Add(true, RouteRightLeftAbove);
            s_routers[ControlConnectionSide.Right][ControlConnectionSide.Left].Add(false, RouteRightLeftBelow);

            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Top].Add(true, RouteBottomTopAbove);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Top].Add(false, RouteBottomTopBelow);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Right].Add(true, RouteBottomRightAbove);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Right].Add(false, RouteBottomRightBelow);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Bottom].Add(true, RouteBottomBottomAbove);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Bottom].Add(false, RouteBottomBottomBelow);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Left].Add(true, RouteBottomLeftAbove);
            s_routers[ControlConnectionSide.Bottom][ControlConnectionSide.Left].Add(false, RouteBottomLeftBelow);

            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Top].Add(true, RouteLeftTopAbove);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Top].Add(false, RouteLeftTopBelow);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Right].Add(true, RouteLeftRightAbove);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Right].Add(false, RouteLeftRightBelow);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Bottom].Add(true, RouteLeftBottomAbove);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Bottom].Add(false, RouteLeftBottomBelow);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Left].Add(true, RouteLeftLeftAbove);
            s_routers[ControlConnectionSide.Left][ControlConnectionSide.Left].Add(false, RouteLeftLeftBelow);
        }

        /// <summary>
        /// If To's primary point lies at or right of From's right edge, one shared corner at
        /// (Line[4].X, Line[1].Y) makes a single bend; otherwise the path steps across to From's
        /// right edge and then drops to Line[4].Y.
        /// </summary>
        private static void RouteTopTopAbove(PathRouter router)
        {
            if (router.Line[5].X >= router.FromObject.Bounds.Right)
            {
                router.Line[2] = new PointF(router.Line[4].X, router.Line[1].Y);
                router.Line[3] = router.Line[2];
                return;
            }

            router.Line[2] = new PointF(router.FromObject.Bounds.Right, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[4].Y);
        }

        /// <summary>
        /// When From's primary X lies strictly inside To's horizontal span, the path steps out to
        /// From's left edge before rising to Line[4].Y; otherwise one corner at (Line[1].X,
        /// Line[4].Y) joins the two secondary points.
        /// </summary>
        private static void RouteTopTopBelow(PathRouter router)
        {
            if (router.Line[0].X > router.ToObject.Bounds.Left && router.Line[0].X < router.ToObject.Bounds.Right)
            {
                router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
                router.Line[3] = new PointF(router.Line[2].X, router.Line[4].Y);
                return;
            }

            router.Line[2] = new PointF(router.Line[1].X, router.Line[4].Y);
            router.Line[3] = router.Line[2];
        }

        /// <summary>
        /// Uses a single corner only when From's secondary point is at or above To's top edge;
        /// otherwise it falls back to the Below handler, which does not call back here.
        /// </summary>
        private static void RouteTopRightAbove(PathRouter router)
        {
            if (router.Line[1].Y <= router.ToObject.Bounds.Top)
            {
                router.Line[2] = new PointF(router.Line[4].X, router.Line[1].Y);
                router.Line[3] = router.Line[2];
                return;
            }

            RouteTopRightBelow(router);
        }

        /// <summary>
        /// With From's primary X inside To's span, Line[1] itself is moved to the midpoint of the
        /// vertical gap and the run crosses at that height; otherwise the horizontal run is placed
        /// at To's top edge.
        /// </summary>
        private static void RouteTopRightBelow(PathRouter router)
        {
            if (router.Line[0].X > router.ToObject.Bounds.Left && router.Line[0].X < router.ToObject.Bounds.Right)
            {
                var centerY = router.GetCenterYBelow();
                router.Line[1] = new PointF(router.Line[1].X, centerY);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[4].X, centerY);
            }
            else
            {
                var centerY = router.ToObject.Bounds.Top;
                router.Line[2] = new PointF(router.Line[1].X, centerY);
                router.Line[3] = new PointF(router.Line[4].X, centerY);
            }
        }

        /// <summary>
        /// A horizontal gap lets the path turn at the shared center column. If To's secondary Y
        /// falls strictly inside From's vertical span, the Below handler is reused; otherwise the
        /// path goes round From's left edge.
        /// </summary>
        private static void RouteTopBottomAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right >= 0)
            {
                var centerX = router.GetCenterX();
                router.Line[2] = new PointF(centerX, router.Line[1].Y);
                router.Line[3] = new PointF(centerX, router.Line[4].Y);
                return;
            }

            if (router.Line[4].Y > router.FromObject.Bounds.Top && router.Line[4].Y < router.FromObject.Bounds.Bottom)
            {
                RouteTopBottomBelow(router);
                return;
            }

            router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[4].Y);
        }

        /// <summary>
        /// With a vertical gap, the run sits at the gap's midpoint and Line[4] is overwritten to
        /// the bend, so the path goes from there straight into To's primary point. Example:
        /// To.Bottom 50, From.Top 90 gives a run at Y 70.
        /// </summary>
        private static void RouteTopBottomBelow(PathRouter router)
        {
            if (router.FromObject.Bounds.Top - router.ToObject.Bounds.Bottom >= 0)
            {
                var centerY = router.GetCenterYBelow();
                router.Line[1] = new PointF(router.Line[1].X, centerY);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[4].X, centerY);
                router.Line[4] = router.Line[3];
                return;
            }

            // Same midpoint run, but ending above To's primary X, used when From's primary X lies
            // inside To's span inclusively.
            if (router.Line[0].X >= router.ToObject.Bounds.Left && router.Line[0].X <= router.ToObject.Bounds.Right)
            {

                var centerY = router.GetCenterYBelow();
                router.Line[1] = new PointF(router.Line[1].X, centerY);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[5].X, centerY);
                router.Line[4] = router.Line[3];
                return;
            }

            // Bottom - 1 is the last row inside From, since Rectangle.Bottom is Y + Height; the
            // path leaves along From's left edge and crosses at that row to Line[4].X.
            router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.FromObject.Bounds.Bottom - 1);
            router.Line[4] = new PointF(router.Line[4].X, router.Line[3].Y);
        }

        /// <summary>
        /// When the rectangles overlap horizontally and To's primary point lies below From's bottom
        /// edge, the path runs down From's left edge to Line[5].Y; Line[4] is collapsed so the last
        /// leg enters Line[5] horizontally.
        /// </summary>
        private static void RouteTopLeftAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right < 0 && router.Line[5].Y > router.FromObject.Bounds.Bottom)
            {
                router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
                router.Line[3] = new PointF(router.Line[2].X, router.Line[5].Y);
                router.Line[4] = router.Line[3];
                return;
            }

            // Otherwise the path bends at the center column, and Line[4] is collapsed onto Line[3]
            // so its original secondary point is dropped.
            var centerX = router.GetCenterX();
            router.Line[2] = new PointF(centerX, router.Line[1].Y);
            router.Line[3] = new PointF(centerX, router.Line[4].Y);
            router.Line[4] = router.Line[3];
        }

        /// <summary>
        /// If To's secondary X is at or right of From's primary X, one corner joins them; otherwise
        /// Line[1] moves to the vertical gap midpoint, runs to To's left edge and then to To's
        /// primary Y.
        /// </summary>
        private static void RouteTopLeftBelow(PathRouter router)
        {
            if (router.Line[4].X >= router.Line[0].X)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.Line[4].Y);
                router.Line[3] = router.Line[2];
                return;
            }

            var centerY = router.GetCenterYBelow();
            router.Line[1] = new PointF(router.Line[1].X, centerY);
            router.Line[2] = new PointF(router.ToObject.Bounds.Left, centerY);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[5].Y);
            router.Line[4] = router.Line[3];
        }

        /// <summary>
        /// When To's primary X lies strictly inside From's horizontal span, the path drops from
        /// Line[1] to the midpoint of the vertical gap and runs across to Line[4].X. Otherwise
        /// points 1 to 4 all become (Line[5].X, Line[0].Y), a single bend into To's primary point.
        /// </summary>
        private static void RouteRightTopAbove(PathRouter router)
        {
            if (router.Line[5].X > router.FromObject.Bounds.Left && router.Line[5].X < router.FromObject.Bounds.Right)
            {
                var centerY = router.GetCenterYAbove();
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[1].X, centerY);
                router.Line[4] = new PointF(router.Line[4].X, centerY);
                return;
            }

            router.Line[1] = new PointF(router.Line[5].X, router.Line[0].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = router.Line[1];
            router.Line[4] = router.Line[1];
        }

        /// <summary>
        /// A horizontal gap, or From's secondary Y lying inside To's vertical span inclusively,
        /// routes through the center column; otherwise the vertical leg uses To's last inside
        /// column, Right - 1, since Rectangle.Right is X + Width.
        /// </summary>
        private static void RouteRightTopBelow(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right >= 0
                || (router.Line[1].Y >= router.ToObject.Bounds.Top && router.Line[1].Y <= router.ToObject.Bounds.Bottom))
            {
                var centerX = router.GetCenterX();
                router.Line[1] = new PointF(centerX, router.Line[0].Y);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(centerX, router.Line[4].Y);
                return;
            }

            router.Line[1] = new PointF(router.ToObject.Bounds.Right - 1, router.Line[1].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = new PointF(router.Line[1].X, router.Line[4].Y);
        }

        /// <summary>
        /// When From's primary Y is strictly inside To's vertical span, the path goes to the center
        /// column, up to To's top edge and across to Line[4].X; otherwise points 1 to 3 collapse to
        /// one corner at (Line[4].X, Line[0].Y).
        /// </summary>
        private static void RouteRightRightAbove(PathRouter router)
        {
            if (router.Line[0].Y > router.ToObject.Bounds.Top && router.Line[0].Y < router.ToObject.Bounds.Bottom)
            {
                var centerX = router.GetCenterX();
                var centerY = router.ToObject.Bounds.Top;
                router.Line[1] = new PointF(centerX, router.Line[0].Y);
                router.Line[2] = new PointF(centerX, centerY);
                router.Line[3] = new PointF(router.Line[4].X, centerY);
                return;
            }

            router.Line[1] = new PointF(router.Line[4].X, router.Line[0].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = router.Line[1];
        }

        /// <summary>
        /// Right-to-Right uses the same shape whichever secondary point has the smaller Y.
        /// </summary>
        private static void RouteRightRightBelow(PathRouter router)
        {
            RouteRightRightAbove(router);
        }

        /// <summary>
        /// With a horizontal gap or vertical overlap, the center column is used, unless that column
        /// falls inside To's horizontal span while From's secondary point is above To's top, in
        /// which case the column moves to To.Right - 1. Otherwise the column is To.Right - 1 as
        /// well.
        /// </summary>
        private static void RouteRightBottomAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right >= 0
                || router.ToObject.Bounds.Top - router.FromObject.Bounds.Bottom < 0)
            {
                var centerX = router.GetCenterX();
                if (centerX > router.ToObject.Bounds.Left && centerX < router.ToObject.Bounds.Right
                    && router.Line[1].Y < router.ToObject.Bounds.Top)
                {
                    centerX = router.ToObject.Bounds.Right - 1;
                }

                router.Line[1] = new PointF(centerX, router.Line[1].Y);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(centerX, router.Line[4].Y);
                return;
            }

            router.Line[1] = new PointF(router.ToObject.Bounds.Right - 1, router.Line[1].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = new PointF(router.Line[1].X, router.Line[4].Y);
        }

        /// <summary>
        /// averageX is To's horizontal middle. Example: X 200, Width 81 gives 81/2 + 200 = 240. If
        /// that lies strictly inside From's span, the path drops from Line[1] to the gap midpoint
        /// and crosses to Line[4].X; otherwise it collapses to one bend at (Line[5].X, Line[0].Y).
        /// </summary>
        private static void RouteRightBottomBelow(PathRouter router)
        {
            var averageX = (router.ToObject.Bounds.Width / 2) + router.ToObject.Bounds.X;

            if (averageX > router.FromObject.Bounds.Left && averageX < router.FromObject.Bounds.Right)
            {
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[1].X, router.GetCenterYBelow());
                router.Line[4] = new PointF(router.Line[4].X, router.Line[3].Y);
                return;
            }

            router.Line[1] = new PointF(router.Line[5].X, router.Line[0].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = router.Line[1];
            router.Line[4] = router.Line[1];
        }

        /// <summary>
        /// If the center column falls inside To's horizontal span and From's primary Y is not
        /// strictly inside To's vertical span, the path runs down To's last inside column to its
        /// last inside row, then across to Line[4].X.
        /// </summary>
        private static void RouteRightLeftAbove(PathRouter router)
        {
            var centerX = router.GetCenterX();
            if (centerX > router.ToObject.Bounds.Left && centerX < router.ToObject.Bounds.Right
                && !(router.Line[0].Y > router.ToObject.Bounds.Top && router.Line[0].Y < router.ToObject.Bounds.Bottom))
            {
                router.Line[1] = new PointF(router.ToObject.Bounds.Right - 1, router.Line[1].Y);
                router.Line[2] = new PointF(router.Line[1].X, router.ToObject.Bounds.Bottom - 1);
                router.Line[3] = new PointF(router.Line[4].X, router.Line[2].Y);
                return;
            }

            // Otherwise a plain Z shape through the center column from From's primary Y to To's
            // primary Y, with Line[4] collapsed.
            router.Line[1] = new PointF(centerX, router.Line[0].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = new PointF(centerX, router.Line[5].Y);
            router.Line[4] = router.Line[3];
        }

        /// <summary>
        /// If the center column falls inside To's span, the path drops to From's last inside row,
        /// runs back to From's left edge and then to To's primary Y; otherwise it uses the same
        /// center-column Z shape as the Above handler.
        /// </summary>
        private static void RouteRightLeftBelow(PathRouter router)
        {
            var centerX = router.GetCenterX();
            if (centerX > router.ToObject.Bounds.Left && centerX < router.ToObject.Bounds.Right)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Bottom - 1);
                router.Line[3] = new PointF(router.FromObject.Bounds.Left, router.Line[2].Y);
                router.Line[4] = new PointF(router.Line[3].X, router.Line[5].Y);
                return;
            }

            router.Line[1] = new PointF(centerX, router.Line[0].Y);
            router.Line[2] = router.Line[1];
            router.Line[3] = new PointF(centerX, router.Line[5].Y);
            router.Line[4] = router.Line[3];
        }

        /// <summary>
        /// A vertical gap puts the run at its midpoint, moving Line[1] under From's primary X and
        /// collapsing Line[4] over To's primary X; otherwise the path goes round From's left edge
        /// up to its top row and across to Line[4].X.
        /// </summary>
        private static void RouteBottomTopAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Top - router.FromObject.Bounds.Bottom >= 0)
            {
                var centerY = router.GetCenterYAbove();
                router.Line[1] = new PointF(router.Line[0].X, centerY);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[5].X, centerY);
                router.Line[4] = router.Line[3];
                return;
            }

            router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.FromObject.Bounds.Top);
            router.Line[4] = new PointF(router.Line[4].X, router.Line[3].Y);
        }

        /// <summary>
        /// Cases are tried in order: a horizontal gap uses the center column; To's primary X inside
        /// From's span with From's top above To's uses the gap midpoint row; To's secondary Y
        /// strictly inside From's vertical span reuses the Above handler; anything else goes round
        /// From's left edge.
        /// </summary>
        private static void RouteBottomTopBelow(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right >= 0)
            {
                var centerX = router.GetCenterX();
                router.Line[2] = new PointF(centerX, router.Line[1].Y);
                router.Line[3] = new PointF(centerX, router.Line[4].Y);
                return;
            }

            if (router.Line[5].X >= router.FromObject.Bounds.Left && router.Line[5].X <= router.FromObject.Bounds.Right
                && router.FromObject.Bounds.Top < router.ToObject.Bounds.Top)
            {
                var centerY = router.GetCenterYBelow();
                router.Line[1] = new PointF(router.Line[1].X, centerY);
                router.Line[2] = router.Line[1];
                router.Line[3] = new PointF(router.Line[5].X, centerY);
                router.Line[4] = router.Line[3];
                return;
            }

            if (router.Line[4].Y > router.FromObject.Bounds.Top && router.Line[4].Y < router.FromObject.Bounds.Bottom)
            {
                RouteBottomTopAbove(router);
                return;
            }

            router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[4].Y);
        }

        /// <summary>
        /// The crossing row normally sits at the vertical gap midpoint; when From's secondary point
        /// is level with To but outside To's horizontal span, the row is lowered to To.Bottom - 1.
        /// One corner then turns at Line[4].X.
        /// </summary>
        private static void RouteBottomRightAbove(PathRouter router)
        {
            if (router.Line[1].Y > router.ToObject.Bounds.Top && router.Line[1].Y < router.ToObject.Bounds.Bottom
                && (router.Line[1].X < router.ToObject.Bounds.Left || router.Line[1].X > router.ToObject.Bounds.Right))
            {
                router.Line[1] = new PointF(router.Line[1].X, router.ToObject.Bounds.Bottom - 1);
            }
            else
            {
                router.Line[1] = new PointF(router.Line[1].X, router.GetCenterYAbove());
            }
            router.Line[2] = new PointF(router.Line[4].X, router.Line[1].Y);
            router.Line[3] = router.Line[2];
        }

        /// <summary>
        /// Lowers From's secondary point to To's last inside row only when it lies strictly within
        /// To's vertical span, then turns with a single corner at Line[4].X.
        /// </summary>
        private static void RouteBottomRightBelow(PathRouter router)
        {
            if (router.Line[1].Y > router.ToObject.Bounds.Top && router.Line[1].Y < router.ToObject.Bounds.Bottom)
            {
                router.Line[1] = new PointF(router.Line[1].X, router.ToObject.Bounds.Bottom - 1);
            }
            router.Line[2] = new PointF(router.Line[4].X, router.Line[1].Y);
            router.Line[3] = router.Line[2];
        }

        /// <summary>
        /// If From's secondary X is at or left of To's left edge, Line[1] drops straight to
        /// Line[4].Y and points 2 and 3 collapse onto it; otherwise the path crosses at the gap
        /// midpoint to To's left edge and then descends to Line[4].Y.
        /// </summary>
        private static void RouteBottomBottomAbove(PathRouter router)
        {
            if (router.Line[1].X <= router.ToObject.Bounds.Left)
            {
                router.Line[1] = new PointF(router.Line[1].X, router.Line[4].Y);
                router.Line[2] = router.Line[1];
                router.Line[3] = router.Line[1];
                return;
            }

            var centerY = router.GetCenterYAbove();
            router.Line[1] = new PointF(router.Line[1].X, centerY);
            router.Line[2] = new PointF(router.ToObject.Bounds.Left, centerY);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[4].Y);
        }

        /// <summary>
        /// If To's primary X is at or right of From's right edge, points 2 to 4 collapse to
        /// (Line[5].X, Line[1].Y), so the last leg runs straight into To's primary point; otherwise
        /// the path steps to From's right edge, to the midpoint row and across to Line[4].X.
        /// </summary>
        private static void RouteBottomBottomBelow(PathRouter router)
        {
            if (router.Line[5].X >= router.FromObject.Bounds.Right)
            {
                router.Line[2] = new PointF(router.Line[5].X, router.Line[1].Y);
                router.Line[3] = router.Line[2];
                router.Line[4] = router.Line[2];
                return;
            }

            var centerY = router.GetCenterYBelow();
            router.Line[2] = new PointF(router.FromObject.Bounds.Right, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, centerY);
            router.Line[4] = new PointF(router.Line[4].X, centerY);
        }

        /// <summary>
        /// If From's secondary X is at or left of To's left edge, Line[1] moves straight down to
        /// To's primary Y with points 2 and 3 collapsed; otherwise the path crosses at the gap
        /// midpoint to To's left edge, with Line[3] collapsed onto Line[2].
        /// </summary>
        private static void RouteBottomLeftAbove(PathRouter router)
        {
            if (router.Line[1].X <= router.ToObject.Bounds.Left)
            {
                router.Line[1] = new PointF(router.Line[1].X, router.Line[5].Y);
                router.Line[2] = router.Line[1];
                router.Line[3] = router.Line[1];
                return;
            }

            var centerY = router.GetCenterYAbove();
            router.Line[1] = new PointF(router.Line[1].X, centerY);
            router.Line[2] = new PointF(router.ToObject.Bounds.Left, centerY);
            router.Line[3] = router.Line[2];
        }

        /// <summary>
        /// A horizontal gap, or To's primary Y strictly inside From's vertical span, uses the
        /// center column, visiting To's primary Y and then its secondary Y; otherwise the path goes
        /// down From's left edge to To's primary Y with Line[4] collapsed.
        /// </summary>
        private static void RouteBottomLeftBelow(PathRouter router)
        {
            if (router.ToObject.Bounds.Left - router.FromObject.Bounds.Right >= 0
                || (router.Line[5].Y > router.FromObject.Bounds.Top && router.Line[5].Y < router.FromObject.Bounds.Bottom))
            {
                var centerX = router.GetCenterX();
                router.Line[2] = new PointF(centerX, router.Line[1].Y);
                router.Line[3] = new PointF(centerX, router.Line[5].Y);
                router.Line[4] = new PointF(centerX, router.Line[4].Y);
                return;
            }

            router.Line[2] = new PointF(router.FromObject.Bounds.Left, router.Line[1].Y);
            router.Line[3] = new PointF(router.Line[2].X, router.Line[5].Y);
            router.Line[4] = router.Line[3];
        }

        /// <summary>
        /// A vertical gap, or To's primary X inside From's span inclusively, puts the crossing row
        /// at the gap midpoint and moves Line[4] onto that row; otherwise the row is From's top
        /// edge.
        /// </summary>
        private static void RouteLeftTopAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Top - router.FromObject.Bounds.Bottom >= 0
                || (router.Line[5].X >= router.FromObject.Bounds.Left && router.Line[5].X <= router.FromObject.Bounds.Right))
            {
                var centerY = router.GetCenterYAbove();
                router.Line[2] = new PointF(router.Line[1].X, centerY);
                router.Line[3] = router.Line[2];
                router.Line[4] = new PointF(router.Line[4].X, centerY);
                return;
            }

            router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Top);
            router.Line[3] = router.Line[2];
            router.Line[4] = new PointF(router.Line[4].X, router.Line[2].Y);
        }

        /// <summary>
        /// When To lies wholly above From's top, one corner at (Line[1].X, Line[4].Y) suffices;
        /// otherwise the crossing row is the smaller of the two top edges, so it clears both
        /// rectangles from above.
        /// </summary>
        private static void RouteLeftTopBelow(PathRouter router)
        {
            if (router.FromObject.Bounds.Top - router.ToObject.Bounds.Bottom >= 0)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.Line[4].Y);
                router.Line[3] = router.Line[2];
                return;
            }

            var limitY = System.Math.Min(router.FromObject.Bounds.Top, router.ToObject.Bounds.Top);
            router.Line[2] = new PointF(router.Line[1].X, limitY);
            router.Line[3] = router.Line[2];
            router.Line[4] = new PointF(router.Line[4].X, router.Line[2].Y);
        }

        /// <summary>
        /// Uses the vertical gap midpoint when To starts at or below From's bottom edge; otherwise
        /// the crossing row is To's last inside row, Bottom - 1.
        /// </summary>
        private static void RouteLeftRightAbove(PathRouter router)
        {
            int limitY;
            if (router.ToObject.Bounds.Top >= router.FromObject.Bounds.Bottom)
            {
                limitY = router.GetCenterYAbove();
            }
            else
            {
                limitY = router.ToObject.Bounds.Bottom - 1;
            }

            router.Line[2] = new PointF(router.Line[1].X, limitY);
            router.Line[3] = new PointF(router.Line[4].X, limitY);
        }

        /// <summary>
        /// Uses the vertical gap midpoint when To ends at or above From's top edge; otherwise the
        /// crossing row is From's last inside row.
        /// </summary>
        private static void RouteLeftRightBelow(PathRouter router)
        {
            int limitY;
            if (router.ToObject.Bounds.Bottom <= router.FromObject.Bounds.Top)
            {
                limitY = router.GetCenterYBelow();
            }
            else
            {
                limitY = router.FromObject.Bounds.Bottom - 1;
            }
            router.Line[2] = new PointF(router.Line[1].X, limitY);
            router.Line[3] = new PointF(router.Line[4].X, limitY);
        }

        /// <summary>
        /// When To's bottom is at or below From's, one corner at (Line[1].X, Line[4].Y) joins the
        /// secondary points; otherwise the crossing row is From's last inside row.
        /// </summary>
        private static void RouteLeftBottomAbove(PathRouter router)
        {
            if (router.ToObject.Bounds.Bottom >= router.FromObject.Bounds.Bottom)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.Line[4].Y);
                router.Line[3] = router.Line[2];
            }
            else
            {
                router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Bottom - 1);
                router.Line[3] = new PointF(router.Line[4].X, router.Line[2].Y);
            }
        }

        /// <summary>
        /// Crosses at the gap midpoint when To ends at or above From's top or To's primary X lies
        /// strictly inside From's span; otherwise the row is From's last inside row.
        /// </summary>
        private static void RouteLeftBottomBelow(PathRouter router)
        {
            if (router.ToObject.Bounds.Bottom <= router.FromObject.Bounds.Top
                || (router.Line[5].X > router.FromObject.Bounds.Left && router.Line[5].X < router.FromObject.Bounds.Right))
            {
                var centerY = router.GetCenterYBelow();
                router.Line[2] = new PointF(router.Line[1].X, centerY);
                router.Line[3] = router.Line[2];
                router.Line[4] = new PointF(router.Line[4].X, centerY);
                return;
            }

            router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Bottom - 1);
            router.Line[3] = new PointF(router.Line[4].X, router.Line[2].Y);
        }

        /// <summary>
        /// If To's primary point is at or below From's bottom edge, points 2 to 4 collapse at that
        /// Y so the last leg runs straight into it; otherwise the path drops to From's last inside
        /// row, moves to the center column and then to Line[4].Y.
        /// </summary>
        private static void RouteLeftLeftAbove(PathRouter router)
        {
            if (router.Line[5].Y >= router.FromObject.Bounds.Bottom)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.Line[5].Y);
                router.Line[3] = router.Line[2];
                router.Line[4] = router.Line[2];
                return;
            }

            var centerX = router.GetCenterX();
            router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Bottom - 1);
            router.Line[3] = new PointF(centerX, router.Line[2].Y);
            router.Line[4] = new PointF(centerX, router.Line[4].Y);
        }

        /// <summary>
        /// Mirror of the Above case: if To's primary point is at or above From's top edge, points 2
        /// to 4 collapse at that Y; otherwise the path rises to From's top edge, moves to the
        /// center column and then to Line[4].Y.
        /// </summary>
        private static void RouteLeftLeftBelow(PathRouter router)
        {
            if (router.Line[5].Y <= router.FromObject.Bounds.Top)
            {
                router.Line[2] = new PointF(router.Line[1].X, router.Line[5].Y);
                router.Line[3] = router.Line[2];
                router.Line[4] = router.Line[2];
                return;
            }

            var centerX = router.GetCenterX();
            router.Line[2] = new PointF(router.Line[1].X, router.FromObject.Bounds.Top);
            router.Line[3] = new PointF(centerX, router.Line[2].Y);
            router.Line[4] = new PointF(centerX, router.Line[4].Y);
        }

        /// <summary>
        /// Handlers are static and take the router as an argument, so one table serves every
        /// PathRouter instance and reads each instance's own Line and bounds.
        /// </summary>
        private delegate void RoutingHandler(PathRouter router);
    }
}
