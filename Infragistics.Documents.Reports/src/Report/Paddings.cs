namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Space between an element's borders and its content on the left, right, top and bottom.
    /// </summary>
    public class Paddings
    {
        private float _left;
        private float _right;
        private float _top;
        private float _bottom;

        public Paddings()
        {
        }

        public Paddings(float left, float right, float top, float bottom)
        {
            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        public float Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public float Right
        {
            get { return _right; }
            set { _right = value; }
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
