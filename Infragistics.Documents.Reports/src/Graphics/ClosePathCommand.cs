/*
 * Path commands kept in a list. Each command reports a fixed CommandType and copies itself through
 * Clone, so code holding an IPathCommand can tell which kind it has and duplicate a path without
 * knowing the concrete class. MoveTo and LineTo hold one point, CurveTo holds three coordinate
 * pairs, and ClosePath holds nothing.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Adds nothing to List&lt;IPathCommand&gt;; a path is its commands in the order they were
    /// added.
    /// </summary>
    internal class CommandCollection : System.Collections.Generic.List<IPathCommand>
    {
        public CommandCollection()
        {
        }
    }

    internal class ClosePathCommand : IPathCommand
    {
        public CommandType Type
        {
            get { return CommandType.ClosePath; }
        }

        /// <summary>
        /// Carries no data, so a fresh instance is an exact copy.
        /// </summary>
        public IPathCommand Clone()
        {
            return new ClosePathCommand();
        }
    }

    internal class CurveToCommand : IPathCommand
    {
        private float   _x1;
        private float   _y1;
        private float   _x2;
        private float   _y2;
        private float   _x3;
        private float   _y3;

        /// <summary>
        /// The points are stored in the order given and cannot change afterwards, since the class
        /// exposes only getters.
        /// </summary>
        public CurveToCommand(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            _x1 = x1;
            _y1 = y1;
            _x2 = x2;
            _y2 = y2;
            _x3 = x3;
            _y3 = y3;
        }

        public CommandType Type
        {
            get { return CommandType.CurveTo; }
        }

        public float X1
        {
            get { return _x1; }
        }

        public float X2
        {
            get { return _x2; }
        }

        public float X3
        {
            get { return _x3; }
        }

        public float Y1
        {
            get { return _y1; }
        }

        public float Y2
        {
            get { return _y2; }
        }

        public float Y3
        {
            get { return _y3; }
        }

        /// <summary>
        /// All six values are floats, so the new command shares no state with this one.
        /// </summary>
        public IPathCommand Clone()
        {
            return new CurveToCommand(_x1, _y1, _x2, _y2, _x3, _y3);
        }
    }
    
    internal class LineToCommand : IPathCommand
    {
        private float   _x;
        private float   _y;

        public LineToCommand(float x, float y)
        {
            _x = x;
            _y = y;
        }

        public CommandType Type
        {
            get { return CommandType.LineTo; }
        }

        public float X
        {
            get { return _x; }
        }

        public float Y
        {
            get { return _y; }
        }

        public IPathCommand Clone()
        {
            return new LineToCommand(_x, _y);
        }
    }

    internal class MoveToCommand : IPathCommand
    {
        private float   _x;
        private float   _y;

        public MoveToCommand(float x, float y)
        {
            _x = x;
            _y = y;
        }

        public CommandType Type
        {
            get { return CommandType.MoveTo; }
        }

        public float X
        {
            get { return _x; }
        }

        public float Y
        {
            get { return _y; }
        }

        public IPathCommand Clone()
        {
            return new MoveToCommand(_x, _y);
        }
    }
}
