namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Space kept left and right of an element.
    /// </summary>
    public class HorizontalMargins
    {
        private float _left;
        private float _right;

        public HorizontalMargins()
        {
        }

        public HorizontalMargins(float left, float right)
        {
            _left = left;
            _right = right;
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
