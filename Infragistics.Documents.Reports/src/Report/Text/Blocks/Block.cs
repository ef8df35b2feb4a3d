/*
 * A mutable measured box holding width, height and ascent, which MixedWord.Brick extends. Ascent
 * is stored separately, and nothing here keeps it within Height.
 */
namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Block
    {
        #region Members

        protected float _width;
        protected float _height;
        protected float _ascent;

        #endregion
        #region Properties

        public float Ascent
        {
            get
            {
                return _ascent;
            }
            set
            {
                _ascent = value;
            }
        }

        public float Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        public float Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        #endregion
    }
}
