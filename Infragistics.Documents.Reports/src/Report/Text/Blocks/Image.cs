/*
 * Layout unit for an image placed in a line. It keeps the graphics image, its indents and its
 * alignment, all fixed at construction, and reports UnitType.Image. Unlike the Image atom, it
 * stores no size.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Image : Unit
    {
        private Infragistics.Documents.Reports.Graphics.Image _value;
        private Infragistics.Documents.Reports.Report.Indents _indents;
        private ImageAlignment _alignment;

        public Image(Hyperlink hyperlink, Infragistics.Documents.Reports.Graphics.Image value, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment)
            : base(Text.DefaultStyle, hyperlink)
        {
            _value = value;
            _indents = indents;
            _alignment = alignment;
        }

        public override UnitType Type
        {
            get { return UnitType.Image; }
        }

        public ImageAlignment Alignment
        {
            get { return _alignment; }
        }
        public Infragistics.Documents.Reports.Report.Indents Indents
        {
            get { return _indents; }
        }
        public Infragistics.Documents.Reports.Graphics.Image Value
        {
            get { return _value; }
        }
    }
}
