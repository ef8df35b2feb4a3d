/*
 * Holds one font definition read from a metafile record and turns it into a drawing font. Load
 * fills the height, angle, style flags, charset and name from the stream. Metafile later calls
 * GetFont with the current State, so the point size follows the mapping in effect when the text is
 * drawn.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.WMF 
{
    class Font : Object 
    {
        #region Fields
        /// <summary>
        /// Name bytes collected by Load, at most 32 of them.
        /// </summary>
        CharBuffer _name;
        short _height;
        FontStyle _style;
        byte _charset;
        float _angle;
        #endregion

        #region Constructors
        public Font() 
        {
            _name = new CharBuffer(35);
            _style = FontStyle.Regular;
        }
        #endregion

        #region Properties
        public float Angle
        {
            get
            {
                return _angle;
            }
        }
        public byte Charset
        {
            get
            {
                return _charset;
            }
        }

        #endregion

        #region Methods
        public Infragistics.Documents.Reports.Graphics.Font GetFont(State state, IFontMapper fontMapper)
        {
            string fontName = _name.ToString().Trim();
            if (fontMapper != null)
            {
                fontName = fontMapper.MapFont(fontName);
            }

            // An empty mapped name, or either of the two names below, falls back to Arial.
            if (string.IsNullOrEmpty(fontName) || 
                fontName == "Symbol" ||
                fontName == "System"
                )
            {
                fontName = "Arial";
            }

            // Height is a length, so it is scaled without any offset: height 240 with ScaleY 72
            // and ExtentY 1440 gives 12 points. A zero result falls back to 12.
            float size = Math.Abs(_height * state.ScaleY / state.ExtentY);
            if (size <= 0)
            {
                size = 12;
            }
            
            return new Infragistics.Documents.Reports.Graphics.Font(fontName, size, _style);
        }
        public override void Load(Reader reader) 
        {
            _height = Math.Abs(reader.ReadShort());
            reader.Stream.Position += 2;
            // The stored value is divided by ten, and DrawText rotates the text by the result.
            _angle = reader.ReadShort() / 10.0f;
            reader.Stream.Position += 2;
            _style = FontStyle.Regular;
            // A value of 600 or more sets bold. Each of the next three bytes adds italic,
            // underline or strikeout when it is non-zero.
            if (reader.ReadShort() >= 600) 
            {
                _style |= FontStyle.Bold;
            }
            if (reader.ReadByte() > 0) 
            {
                _style |= FontStyle.Italic;
            }
            if (reader.ReadByte() > 0) 
            {
                _style |= FontStyle.Underline;
            }
            if (reader.ReadByte() > 0) 
            {
                _style |= FontStyle.Strikeout;
            }
            _charset = (byte)reader.ReadByte();
            reader.Stream.Position += 4;
            _name.Clear();
            // Reads up to 32 bytes and stops at the first zero byte or at end of stream. Each byte
            // becomes one char with no charset decoding.
            for (int i = 0; i < 32; i++) 
            {
                int temp = reader.ReadByte();
                if (temp <= 0) 
                {
                    return;
                }
                _name.Add((char)temp);
            }
        }
        #endregion

        #region Overrides
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Font;
            }
        }
        #endregion
    }
}
