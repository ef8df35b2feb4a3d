namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

    /// <summary>
    /// One line of text drawn at X, Y with a font and brush, rotated by Angle about that point.
    /// </summary>
    internal class Label : Element, ILabel
    {
        private string _text;
        private Font _font;
        private Brush _brush;
        private float _x;
        private float _y;
        private float _angle;

        public Label(Report report) : base(report) { }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public Brush Brush
        {
            get { return _brush; }
            set { _brush = value; }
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

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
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
                            LabelArea area = new LabelArea(this);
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
            get { return ElementType.ShapesLabel; }
        }
    }
}
