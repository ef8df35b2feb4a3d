/*
 * Stores a vector path as an ordered list of move, line, Bezier-curve and close commands together
 * with a fill mode, and converts it to and from GDI+ paths. The GraphicsPath constructor decodes
 * GDI+ point types into calls to MoveTo, LineTo, CurveTo and ClosePath, which only append
 * commands. Playback and ToNative run the same state machine over the command list: they track the
 * start of the current figure and the last pen position, and they turn each close into an explicit
 * line back to the start. GetBounds scans the same list to find a bounding box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// A CurveTo command stores its three points in call order, and both replay methods read X1/Y1
    /// and X2/Y2 as control points and X3/Y3 as the end point.
    /// </summary>
    public class Path
    {
        /// <summary>
        /// Defaults to Alternate; ToNative turns any value other than Alternate into GDI+ Winding.
        /// </summary>
        private FillMode _mode;
        /// <summary>
        /// Commands are kept in insertion order, and both replay methods depend on that order to
        /// rebuild figures.
        /// </summary>
        private CommandCollection _commands;

        public Path()
        {
            _mode = FillMode.Alternate;
            _commands = new CommandCollection();
        }

        /// <summary>
        /// Throws ArgumentNullException before reading anything, so a null path never yields a
        /// partly built command list.
        /// </summary>
        public Path(GraphicsPath path)
            : this()
        {
            #region Argument checks

            if (path == null)
                throw new ArgumentNullException("path");

            #endregion // Argument checks

            // Any GDI+ fill mode other than Alternate is stored as Winding.
            if (path.FillMode == System.Drawing.Drawing2D.FillMode.Alternate)
                _mode = FillMode.Alternate;
            else
                _mode = FillMode.Winding;

            // i indexes both arrays together because GDI+ stores one type byte per point.
            int i = 0, j = path.PointCount;
            byte type;
            System.Drawing.PointF p, cp1, cp2;
            byte[] types = path.PathTypes;
            System.Drawing.PointF[] points = path.PathPoints;

            while (i < j)
            {
                type = types[i];

                // The low three bits hold the point kind; the high bits carry flags, and the
                // close-subpath flag is tested separately below so a point can both draw and close.
                // Any other kind is skipped without advancing i.
                switch (type & (byte)PathPointType.PathTypeMask)
                {
                    case (byte)PathPointType.Start:
                        p = points[i++];
                        MoveTo(p.X, p.Y);
                        break;

                    case (byte)PathPointType.Line:
                        p = points[i++];
                        LineTo(p.X, p.Y);
                        break;

                    // A GDI+ Bezier segment takes three consecutive points (two control points,
                    // then the end point), so i advances by three, and the points go to CurveTo in
                    // that same order.
                    case (byte)PathPointType.Bezier:
                        p = points[i++];
                        cp1 = points[i++];
                        cp2 = points[i++];
                        // The close flag of a Bezier segment is set on its final point, so the
                        // type is reloaded from the third point before the flag test below.
                        type = types[i - 1];
                        CurveTo(p.X, p.Y, cp1.X, cp1.Y, cp2.X, cp2.Y);
                        break;
                }

                // For Start and Line points the flag is read from the point just consumed, so a
                // figure closes right after the segment that carries the flag.
                if ((type & (byte)PathPointType.CloseSubpath) == (byte)PathPointType.CloseSubpath)
                    ClosePath();
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so Clone and other callers in the assembly can append
        /// to it directly.
        /// </summary>
        internal CommandCollection Commands
        {
            get { return _commands; }
        }

        public FillMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Each command is copied through its own Clone, so changing the copy's command list leaves
        /// this path's list untouched.
        /// </summary>
        public Path Clone()
        {
            Path p = new Path();

            foreach (IPathCommand c in _commands)
                p.Commands.Add(c.Clone());

            return p;
        }

        public void ClosePath()
        {
            _commands.Add(new ClosePathCommand());
        }

        public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            _commands.Add(new CurveToCommand(x1, y1, x2, y2, x3, y3));
        }

        /// <summary>
        /// Only the stored coordinates count: for curves this includes the control points, so the
        /// box can be larger than the drawn curve. ClosePath adds no point. For MoveTo(2,5) then
        /// LineTo(8,1), the result is a rectangle at (2,1) with width 6 and height 4.
        /// </summary>
        public Rectangle GetBounds()
        {
            float minx = 0.0f;
            float miny = 0.0f;
            float maxx = 0.0f;
            float maxy = 0.0f;

            // The first point seeds all four extremes; with no point commands the result stays a
            // zero-size rectangle at the origin.
            bool first = true;

            foreach (IPathCommand cmd in _commands)
            {
                switch (cmd.Type)
                {
                    case CommandType.MoveTo:
                        {
                            MoveToCommand c = (MoveToCommand)cmd;
                            if (first)
                            {
                                minx = c.X;
                                miny = c.Y;
                                maxx = minx;
                                maxy = miny;

                                first = false;
                            }
                            else
                            {
                                minx = Math.Min(minx, c.X);
                                miny = Math.Min(miny, c.Y);
                                maxx = Math.Max(maxx, c.X);
                                maxy = Math.Max(maxy, c.Y);
                            }
                        }
                        break;

                    case CommandType.LineTo:
                        {
                            LineToCommand c = (LineToCommand)cmd;
                            if (first)
                            {
                                minx = c.X;
                                miny = c.Y;
                                maxx = minx;
                                maxy = miny;

                                first = false;
                            }
                            else
                            {
                                minx = Math.Min(minx, c.X);
                                miny = Math.Min(miny, c.Y);
                                maxx = Math.Max(maxx, c.X);
                                maxy = Math.Max(maxy, c.Y);
                            }
                        }
                        break;

                    case CommandType.CurveTo:
                        {
                            CurveToCommand c = (CurveToCommand)cmd;
                            if (first)
                            {
                                minx = c.X1;
                                miny = c.Y1;
                                maxx = minx;
                                maxy = miny;

                                first = false;
                            }
                            else
                            {
                                minx = Math.Min(minx, c.X1);
                                miny = Math.Min(miny, c.Y1);
                                maxx = Math.Max(maxx, c.X1);
                                maxy = Math.Max(maxy, c.Y1);

                                minx = Math.Min(minx, c.X2);
                                miny = Math.Min(miny, c.Y2);
                                maxx = Math.Max(maxx, c.X2);
                                maxy = Math.Max(maxy, c.Y2);

                                minx = Math.Min(minx, c.X3);
                                miny = Math.Min(miny, c.Y3);
                                maxx = Math.Max(maxx, c.X3);
                                maxy = Math.Max(maxy, c.Y3);
                            }
                        }
                        break;
                }
            }

            // The width and height are the spans max minus min, which are never negative because
            // the max values only grow from the seed point.
            return new Rectangle(minx, miny, maxx - minx, maxy - miny);
        }

        public void LineTo(float x, float y)
        {
            _commands.Add(new LineToCommand(x, y));
        }

        public void MoveTo(float x, float y)
        {
            _commands.Add(new MoveToCommand(x, y));
        }

        /// <summary>
        /// The path is drawn through the target's own move, line, curve and close calls, and
        /// nothing is kept between calls.
        /// </summary>
        public void Playback(IGraphics graphics)
        {
            bool startingPointSet = false;
            float startingX = 0.0f;
            float startingY = 0.0f;
            float lastX = 0.0f;
            float lastY = 0.0f;

            foreach (IPathCommand cmd in _commands)
            {
                switch (cmd.Type)
                {
                    case CommandType.MoveTo:
                        {
                            MoveToCommand c = (MoveToCommand)cmd;

                            // Only the first MoveTo of a figure reaches the target and sets the
                            // start point; a later MoveTo in an open figure only updates
                            // lastX/lastY, which the target never sees.
                            if (!startingPointSet)
                            {
                                startingX = c.X;
                                startingY = c.Y;

                                graphics.MoveTo(startingX, startingY);
                                startingPointSet = true;
                            }

                            lastX = c.X;
                            lastY = c.Y;
                        }
                        break;

                    case CommandType.LineTo:
                        {
                            LineToCommand c = (LineToCommand)cmd;

                            // A figure started without a MoveTo, for example right after a
                            // ClosePath, begins at lastX/lastY. After a close those equal the
                            // previous start point, and the stored start point itself is not
                            // changed.
                            if (!startingPointSet)
                            {
                                graphics.MoveTo(lastX, lastY);
                                startingPointSet = true;
                            }

                            graphics.LineTo(c.X, c.Y);

                            lastX = c.X;
                            lastY = c.Y;
                        }
                        break;

                    case CommandType.CurveTo:
                        {
                            CurveToCommand c = (CurveToCommand)cmd;

                            if (!startingPointSet)
                            {
                                graphics.MoveTo(lastX, lastY);
                                startingPointSet = true;
                            }

                            graphics.CurveTo(c.X1, c.Y1, c.X2, c.Y2, c.X3, c.Y3);
                            lastX = c.X3;
                            lastY = c.Y3;
                        }
                        break;

                    // The explicit line back to the start comes before the target's ClosePath.
                    // Clearing the flag makes the next segment emit a fresh MoveTo.
                    case CommandType.ClosePath:
                        if (startingPointSet)
                        {
                            graphics.LineTo(startingX, startingY);
                            graphics.ClosePath();
                            startingPointSet = false;
                        }

                        // These are reset even when no figure is open, so the next segment starts
                        // from the last recorded start point. For MoveTo(0,0), LineTo(10,0),
                        // ClosePath, LineTo(5,5), the last step emits MoveTo(0,0) and then
                        // LineTo(5,5).
                        lastX = startingX;
                        lastY = startingY;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a new GraphicsPath built from the current commands and mode. Later edits to this
        /// Path do not change the returned object.
        /// </summary>
        public GraphicsPath ToNative()
        {
            GraphicsPath path = new GraphicsPath();
            bool startingFigureSet = false;
            float startingX = 0.0f;
            float startingY = 0.0f;
            float lastX = 0.0f;
            float lastY = 0.0f;

            foreach (IPathCommand cmd in _commands)
            {
                switch (cmd.Type)
                {
                    case CommandType.MoveTo:
                        {
                            MoveToCommand c = (MoveToCommand)cmd;

                            // StartFigure is called only when no figure is open, so a second
                            // MoveTo before a ClosePath opens no new figure and only moves
                            // lastX/lastY.
                            if (!startingFigureSet)
                            {
                                startingX = c.X;
                                startingY = c.Y;
                                path.StartFigure();
                                startingFigureSet = true;
                            }

                            lastX = c.X;
                            lastY = c.Y;
                        }
                        break;

                    case CommandType.LineTo:
                        {
                            LineToCommand c = (LineToCommand)cmd;

                            if (!startingFigureSet)
                            {
                                path.StartFigure();
                                startingFigureSet = true;
                            }

                            // GDI+ segments need explicit start points, so each line and curve
                            // begins at lastX/lastY, which the previous command or a close leaves
                            // behind.
                            path.AddLine(lastX, lastY, c.X, c.Y);

                            lastX = c.X;
                            lastY = c.Y;
                        }
                        break;

                    case CommandType.CurveTo:
                        {
                            CurveToCommand c = (CurveToCommand)cmd;

                            if (!startingFigureSet)
                            {
                                path.StartFigure();
                                startingFigureSet = true;
                            }

                            // GDI+ takes the start, two control points and the end in that order;
                            // the stored end point becomes the start of the next segment.
                            path.AddBezier(lastX, lastY, c.X1, c.Y1, c.X2, c.Y2, c.X3, c.Y3);
                            lastX = c.X3;
                            lastY = c.Y3;
                        }
                        break;

                    case CommandType.ClosePath:
                        // A close with no open figure adds nothing, but lastX/lastY are still
                        // reset below, as in Playback.
                        if (startingFigureSet)
                        {
                            path.AddLine(lastX, lastY, startingX, startingY);
                            path.CloseFigure();
                            startingFigureSet = false;
                        }

                        lastX = startingX;
                        lastY = startingY;
                        break;
                }
            }

            // The fill mode is set after all figures are added.
            if (_mode == FillMode.Alternate)
                path.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            else
                path.FillMode = System.Drawing.Drawing2D.FillMode.Winding;

            return path;
        }
    }
}
