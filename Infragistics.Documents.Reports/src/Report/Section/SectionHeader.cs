namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Content freely placed at the top of a section's pages; Height is taken from the page before the body. With Repeat set it shows on every page from its own on.
    /// </summary>
    internal class SectionHeader : Panel, ISectionHeader
    {
        private float _height;
        private bool _repeat;

        public SectionHeader(Report report)
            : base(report)
        {
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public bool Repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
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
            get { return ElementType.SectionHeader; }
        }
    }
}
