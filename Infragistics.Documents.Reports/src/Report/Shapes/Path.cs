namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

    /// <summary>
    /// A figure built from move, line and curve commands, outlined with Pen and filled with Brush.
    /// </summary>
    internal class Path : Element, IPath
    {
        private Pen _pen;
        private Brush _brush;

        public Path(Report report) : base(report) { }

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

        private Infragistics.Documents.Reports.Graphics.Path _data = new Infragistics.Documents.Reports.Graphics.Path();

        public Infragistics.Documents.Reports.Graphics.Path Data
        {
            get { return _data; }
        }

        public void MoveTo(float x, float y)
        {
            _data.MoveTo(x, y);
        }

        public void LineTo(float x, float y)
        {
            _data.LineTo(x, y);
        }

        public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            _data.CurveTo(x1, y1, x2, y2, x3, y3);
        }

        public void ClosePath()
        {
            _data.ClosePath();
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
                            PathArea area = new PathArea(this);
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
            get { return ElementType.ShapesPath; }
        }
    }
}
