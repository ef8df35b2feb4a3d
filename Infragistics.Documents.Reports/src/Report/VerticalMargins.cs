namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Space kept above and below an element.
    /// </summary>
    public class VerticalMargins
    {
        private float _top;
        private float _bottom;

        public VerticalMargins()
        {
        }

        public VerticalMargins(float top, float bottom)
        {
            _top = top;
            _bottom = bottom;
        }

        public float Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public float Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }
    }
}
