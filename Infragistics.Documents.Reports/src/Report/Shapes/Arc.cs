namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

    /// <summary>
    /// An arc of the ellipse in the box X, Y, Width, Height, from StartAngle to EndAngle, rotated by Angle about its centre.
    /// </summary>
    internal class Arc : Element, IArc
    {
        private Pen _pen;
        private float _x;
        private float _y;
        private float _width;
        private float _height;
        private float _startAngle;
        private float _endAngle;
        private float _angle;

        public Arc(Report report) : base(report) { }

        public Pen Pen
        {
            get { return _pen; }
            set { _pen = value; }
        }

        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float StartAngle
        {
            get { return _startAngle; }
            set { _startAngle = value; }
        }

        public float EndAngle
        {
            get { return _endAngle; }
            set { _endAngle = value; }
        }

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public Point GetCenter()
        {
            return new Point(_x + _width / 2, _y + _height / 2);
        }


        /// <summary>
        /// Like the other shapes: one area over the whole scene, never a page break, and the
        /// composition's active height is left as it is.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            while (true)
            {
                switch (_state)
                {
                    case MeasureState.Start:
                        _state = MeasureState.Create;
                        continue;

                    case MeasureState.Create:
                        {
                            ArcArea area = new ArcArea(this);
                            area.Parent = composition;
                            area.Left = composition.Scene.Left;
                            area.Top = composition.Scene.Top;
                            area.Width = composition.Scene.Width;
                            area.Height = composition.Scene.Height;
                            area.ResetScene();
                            composition.Content.Add(area);
                            _state = MeasureState.End;
                            continue;
                        }

                    default:
                        return MeasureResult.Ok;
                }
            }
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.ShapesArc; }
        }
    }
}
