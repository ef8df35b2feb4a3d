using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.WMF
{
    /// <summary>
    /// A logical brush read from a brush-creation record: style, colour and hatch.
    /// </summary>
    class Brush : Object
    {
        short _style;
        Color _color;
        short _hatch;

        public Brush()
        {
            // The default brush of a device context is solid white.
            _color = Colors.White;
            _style = 0;
        }

        public override void Load(Reader reader)
        {
            _style = reader.ReadShort();
            // Pattern brushes (BS_PATTERN 3, BS_DIBPATTERN 5) carry a bitmap, not a colour: their
            // colour stays the default.
            if (_style == 0 || _style == 2)
            {
                _color = reader.ReadRGBColor();
                _hatch = reader.ReadShort();
            }
        }

        public override ObjectType Type
        {
            get { return ObjectType.Brush; }
        }

        public Infragistics.Documents.Reports.Graphics.Brush GetBrush(State state)
        {
            switch (_style)
            {
                // BS_NULL
                case 1:
                    return null;
                // BS_HATCHED
                case 2:
                    HatchStyle hatch;
                    switch (_hatch)
                    {
                        case 0: hatch = HatchStyle.Horizontal; break;
                        case 1: hatch = HatchStyle.Vertical; break;
                        case 2: hatch = HatchStyle.ForwardDiagonal; break;
                        case 3: hatch = HatchStyle.BackwardDiagonal; break;
                        case 4: hatch = HatchStyle.Cross; break;
                        default: hatch = HatchStyle.DiagonalCross; break;
                    }
                    return new HatchBrush(hatch, _color, state.BackColor);
                default:
                    return new SolidColorBrush(_color);
            }
        }
    }
}
