/*
 * Holds a pen read from a metafile object record and converts it to a drawing pen. Load reads
 * style, width and colour, and GetPen scales the width with the current State at drawing time.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.WMF 
{
    class Pen : Object 
    {
        #region Fields
        Color _color;
        float _width;
        short _style;
        #endregion

        #region Constructors
        public Pen() 
        {
            _color = Colors.Black;
            _style = 0;
        }
        #endregion

        #region Methods
        public override void Load(Reader reader) 
        {
            // Width is followed by two skipped bytes, then a colour whose fourth byte ReadRGBColor
            // skips.
            _style = reader.ReadShort();
            _width = reader.ReadShort();
            reader.Stream.Position += 2;
            _color = reader.ReadRGBColor();
        }

        #endregion

        #region Overrides
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Pen;
            }
        }
        #endregion

        public Infragistics.Documents.Reports.Graphics.Pen GetPen(State state)
        {
            // If PS_NULL
            if (_style == 5)
            {
                return null;
            }

            // Width is a length, scaled without offset: 20 with ScaleX 72 and ExtentX 1440 gives 1
            // point. Results below 0.01, including zero width, are raised to 0.01.
            float width = Math.Abs((float)_width * state.ScaleX / state.ExtentX);
            if (width < 0.01)
            {
                width = 0.01f;
            }

            // Styles not listed below stay solid.
            DashStyle dashStyle = DashStyle.Solid;
            switch (_style)
            {
                    // PS_SOLID
                case 0:
                    dashStyle = DashStyle.Solid;
                    break;
                    // PS_DOT
                case 2:
                    dashStyle = DashStyle.Dot;
                    break;
                    // PS_DASH
                case 1:
                    dashStyle = DashStyle.Dash;
                    break;
                    // PS_DASHDOT
                case 3:
                    dashStyle = DashStyle.DashDot;
                    break;
                    // PS_DASHDOTDOT
                case 4:
                    dashStyle = DashStyle.DashDotDot;
                    break;
            }

            return new Infragistics.Documents.Reports.Graphics.Pen(_color,
                width, dashStyle);
        }
    }
}
