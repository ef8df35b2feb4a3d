namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

    /// <summary>
    /// A closed polygon through Points, outlined with Pen and filled with Brush.
    /// </summary>
    internal class Polygon : Element, IPolygon
    {
        private Point[] _points = new Point[0];
        private Pen _pen;
        private Brush _brush;

        public Polygon(Report report) : base(report) { }

        public Point[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public Pen Pen
        {
            get { return _pen; }
            set { _pen = value; }
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; }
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
                            PolygonArea area = new PolygonArea(this);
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
            get { return ElementType.ShapesPolygon; }
        }
    }
}
