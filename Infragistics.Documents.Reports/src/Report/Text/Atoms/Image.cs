/*
 * Atom that wraps a graphics image with its drawn size, its indents and its alignment. All four
 * are set once in the constructor and exposed read-only, and the atom reports AtomType.Image.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class Image : Atom
    {
        /// <summary>
        /// Fully qualified because this class's own name, Image, would otherwise hide the graphics
        /// Image type inside this namespace.
        /// </summary>
        private Infragistics.Documents.Reports.Graphics.Image _value;
        private Graphics.Size _size;
        private Infragistics.Documents.Reports.Report.Indents _indents;
        private ImageAlignment _alignment;

        public Image(Infragistics.Documents.Reports.Graphics.Image value, Graphics.Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink)
            : base(Text.DefaultStyle, hyperlink)
        {
            _value = value;
            _size = size;
            _indents = indents;
            _alignment = alignment;
        }
        public ImageAlignment Alignment
        {
            get { return _alignment; }
        }
        public Infragistics.Documents.Reports.Report.Indents Indents
        {
            get { return _indents; }
        }
        public Graphics.Size Size
        {
            get { return _size; }
        }
        public Infragistics.Documents.Reports.Graphics.Image Value
        {
            get { return _value; }
        }

        public override AtomType Type
        {
            get { return AtomType.Image; }
        }
    }
}
