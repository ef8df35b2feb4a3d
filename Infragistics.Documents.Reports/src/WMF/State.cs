/*
 * Holds the drawing attributes and the logical-to-point mapping that Metafile consults for every
 * record. Metafile keeps one current instance and, on save records, pushes copies made with
 * Assign. TranslateX and TranslateY turn logical coordinates into target points. Lengths are
 * scaled by the same Scale / Extent ratio without the offset.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.WMF
{
    class State {
        #region Fields
        /// <summary>
        /// Font, brush and pen are shared references; Assign does not clone them.
        /// </summary>
        Font _font;
        Brush _brush;
        Pen _pen;
        /// <summary>
        /// Current position in logical units, translated only when it is used for drawing.
        /// </summary>
        Point _position;
        Color _textColor;
        Color _backColor;
        short _backMode;
        short _textAlignment;
        short _characterExtra;
        /// <summary>
        /// Target point onto which logical (OffsetX, OffsetY) maps.
        /// </summary>
        float _x; 
        float _y;
        float _offsetX;
        float _offsetY;
        /// <summary>
        /// Extent and scale appear only as the ratio Scale / Extent, so changing either one
        /// rescales every later coordinate and length.
        /// </summary>
        float _extentX;
        float _extentY;
        float _scaleX;
        float _scaleY;
        #endregion

        #region Constructors
        public State() 
        {
            _position = new Point();

            _textColor = Infragistics.Documents.Reports.Graphics.Colors.Black;
            _backColor = Infragistics.Documents.Reports.Graphics.Colors.White;

            // OPAQUE.
            _backMode = 2;

            // With extent and scale at 1, translation only shifts by offset and origin, and the
            // divisions start with a non-zero divisor.
            _extentX = 1;
            _extentY = 1;
            _scaleX = 1;
            _scaleY = 1;
        }
        #endregion

        #region Properties
        public Color BackColor 
        {
            get 
            {
                return _backColor;
            }
            set 
            {
                if (value == null) 
                {
                    throw new ArgumentNullException();
                }
                _backColor = value;
            }
        }
        public short BackMode 
        {
            get 
            {
                return _backMode;
            }
            set 
            {
                _backMode = value;
            }
        }
        public Brush Brush 
        {
            get 
            {
                return _brush;
            }
            set 
            {
                _brush = value;
            }
        }
        public short CharacterExtra 
        {
            get 
            {
                return _characterExtra;
            }
            set 
            {
                _characterExtra = value;
            }
        }
        public float ExtentX 
        {
            get 
            {
                return _extentX;
            }
            set 
            {
                _extentX = value;
            }
        }
        public float ExtentY 
        {
            get 
            {
                return _extentY;
            }
            set 
            {
                _extentY = value;
            }
        }
        public Font Font 
        {
            get 
            {
                return _font;
            }
            set 
            {
                _font = value;
            }
        }
        public float OffsetX 
        {
            get 
            {
                return _offsetX;
            }
            set 
            {
                _offsetX = value;
            }
        }
        public float OffsetY 
        {
            get 
            {
                return _offsetY;
            }
            set 
            {
                _offsetY = value;
            }
        }
        public Pen Pen 
        {
            get 
            {
                return _pen;
            }
            set 
            {
                _pen = value;
            }
        }
        public Point Position 
        {
            get 
            {
                return _position;
            }
            set 
            {
                if (value == null) 
                {
                    throw new ArgumentNullException();
                }
                _position = value;
            }
        }
        public float ScaleX 
        {
            get 
            {
                return _scaleX;
            }
            set 
            {
                _scaleX = value;
            }
        }
        public float ScaleY 
        {
            get 
            {
                return _scaleY;
            }
            set 
            {
                _scaleY = value;
            }
        }
        public short TextAlignment 
        {
            get 
            {
                return _textAlignment;
            }
            set 
            {
                _textAlignment = value;
            }
        }
        public Color TextColor 
        {
            get 
            {
                return _textColor;
            }
            set 
            {
                if (value == null) 
                {
                    throw new ArgumentNullException();
                }
                _textColor = value;
            }
        }
        public float X 
        {
            get 
            {
                return _x;
            }
            set 
            {
                _x = value;
            }
        }
        public float Y 
        {
            get 
            {
                return _y;
            }
            set 
            {
                _y = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies every field from state; a null argument leaves this instance unchanged. Metafile
        /// uses it to take a snapshot of the current state before pushing it.
        /// </summary>
        public void Assign(State state) {
            if (state != null) {
                _font = state.Font;
                _brush = state.Brush;
                _pen = state.Pen;
                _position = state.Position;
                _textColor = state.TextColor;
                _backColor = state.BackColor;
                _backMode = state.BackMode;
                _textAlignment = state.TextAlignment;
                _characterExtra = state.CharacterExtra;
                _x = state.X;
                _y = state.Y;
                _offsetX = state.OffsetX;
                _offsetY = state.OffsetY;
                _extentX = state.ExtentX;
                _extentY = state.ExtentY;
                _scaleX = state.ScaleX;
                _scaleY = state.ScaleY;
            }
        }
        public float TranslateX(float value)
        {
            // With X 50, OffsetX 100, ScaleX 72 and ExtentX 1440, logical 1540 becomes 50 + 1440 *
            // 72 / 1440 = 122.
            return _x + (value - _offsetX) * _scaleX / _extentX;
        }
        public float TranslateY(float value)
        {
            // Same mapping as TranslateX, using the vertical fields.
            return _y + (value - _offsetY) * _scaleY / _extentY;
        }
        #endregion
    }
}
