using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// The four corners of a border. A corner that was never set reads as a new square corner and
    /// its Has... property stays false.
    /// </summary>
    public class Corners : SealableBase
    {
        private Corner _topLeft;
        private Corner _topRight;
        private Corner _bottomLeft;
        private Corner _bottomRight;

        public Corners()
        {
        }

        public Corners(Pen pen, float radius)
        {
            _topLeft = new Corner(pen, radius);
            _topRight = new Corner(pen, radius);
            _bottomLeft = new Corner(pen, radius);
            _bottomRight = new Corner(pen, radius);
        }

        public Corner TopLeft
        {
            get { return _topLeft ?? (_topLeft = new Corner()); }
            set { SealableBase.VerifyNotSealed(this); _topLeft = value; }
        }

        public Corner TopRight
        {
            get { return _topRight ?? (_topRight = new Corner()); }
            set { SealableBase.VerifyNotSealed(this); _topRight = value; }
        }

        public Corner BottomLeft
        {
            get { return _bottomLeft ?? (_bottomLeft = new Corner()); }
            set { SealableBase.VerifyNotSealed(this); _bottomLeft = value; }
        }

        public Corner BottomRight
        {
            get { return _bottomRight ?? (_bottomRight = new Corner()); }
            set { SealableBase.VerifyNotSealed(this); _bottomRight = value; }
        }

        public bool HasTopLeft
        {
            get { return _topLeft != null; }
        }

        public bool HasTopRight
        {
            get { return _topRight != null; }
        }

        public bool HasBottomLeft
        {
            get { return _bottomLeft != null; }
        }

        public bool HasBottomRight
        {
            get { return _bottomRight != null; }
        }

        public bool HasAll
        {
            get { return HasTopLeft && HasTopRight && HasBottomLeft && HasBottomRight; }
        }
    }
}
