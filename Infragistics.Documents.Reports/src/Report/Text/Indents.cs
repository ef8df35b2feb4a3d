namespace Infragistics.Documents.Reports.Report.Text
{
    public class Indents
    {
        private float _first;
        private float _left;
        private float _right;

        /// <summary>
        /// All three indents are left at 0.
        /// </summary>
        public Indents()
        {
        }

        /// <summary>
        /// One value for first, left and right alike. For example, Indents(5) gives 5, 5, 5.
        /// </summary>
        public Indents(float value)
        {
            _first = value;
            _left  = value;
            _right = value;
        }

        public Indents(float first, float left, float right)
        {
            _first = first;
            _left  = left;
            _right = right;
        }

        public float First
        {
            get { return _first; }
            set { _first = value; }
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
    }
}
