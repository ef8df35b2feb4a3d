using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// One rounded corner of a border: the pen it is drawn with and its radius.
    /// </summary>
    public class Corner
    {
        private Pen _pen;
        private float _radius;

        public Corner()
        {
        }

        public Corner(Pen pen, float radius)
        {
            _pen = pen;
            _radius = radius;
        }

        public Pen Pen
        {
            get { return _pen; }
            set { _pen = value; }
        }

        public float Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
    }
}
