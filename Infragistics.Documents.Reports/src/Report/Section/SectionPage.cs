using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// An explicit page of a section: its own size, borders, margins, paddings and background,
    /// and freely placed content. Blank pages get no stationery, headers, footers or decorations.
    /// </summary>
    internal class SectionPage : Panel, ISectionPage
    {
        private float _width;
        private float _height;
        private Borders _borders;
        private Margins _margins;
        private Paddings _paddings;
        private Background _background;
        private bool _blank;

        public SectionPage(Report report)
            : base(report)
        {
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

        public Borders Borders
        {
            get { return _borders; }
            set { _borders = value; }
        }

        public Margins Margins
        {
            get { return _margins; }
            set { _margins = value; }
        }

        public Paddings Paddings
        {
            get { return _paddings; }
            set { _paddings = value; }
        }

        public Background Background
        {
            get { return _background; }
            set { _background = value; }
        }

        public bool Blank
        {
            get { return _blank; }
            set { _blank = value; }
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (Element element in _content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Page; }
        }
    }
}
