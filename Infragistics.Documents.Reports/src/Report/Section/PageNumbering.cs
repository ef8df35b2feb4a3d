using System;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Page numbers of a section: the first number, whether it goes on from the section before,
    /// the format and template ("{0}" stands for the number), where on the page it is drawn and
    /// in which style. SkipFirst leaves the first page without a number.
    /// </summary>
    public class PageNumbering
    {
        private Style _style;
        private string _template;
        private PageNumberFormat _format;
        private PageNumberAlignment _alignment;
        private int _first;
        private bool _continue;
        private bool _skipFirst;
        private float _offsetX;
        private float _offsetY;

        public PageNumbering()
        {
            _style = Infragistics.Documents.Reports.Report.Text.Text.DefaultStyle;
            _format = PageNumberFormat.Normal;
            _alignment = new PageNumberAlignment();
            _first = 1;
        }

        public Style Style
        {
            get { return _style; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _style = value;
            }
        }

        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }

        internal string TemplateResolved
        {
            get { return _template ?? "{0}"; }
        }

        public PageNumberFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public PageNumberAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _alignment = value;
            }
        }

        public int First
        {
            get { return _first; }
            set { _first = value; }
        }

        /// <summary>
        /// Numbering goes on from the last page number of the section before.
        /// </summary>
        public bool Continue
        {
            get { return _continue; }
            set { _continue = value; }
        }

        public bool SkipFirst
        {
            get { return _skipFirst; }
            set { _skipFirst = value; }
        }

        public float OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }

        public float OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }
    }
}
