namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Space kept free on the four sides of an image, a first letter or a TOC/index level.
    /// </summary>
    public class Indents
    {
        private float _left;
        private float _right;
        private float _top;
        private float _bottom;

        public Indents()
        {
        }

        public Indents(float left, float right, float top, float bottom)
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
