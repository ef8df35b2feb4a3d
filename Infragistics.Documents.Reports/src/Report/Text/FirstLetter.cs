/*
 * Holds a Style and an Indents object, starting from Text.DefaultStyle and a newly created
 * Indents; each property setter replaces its value.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
    /// <summary>
    /// Style and Indents are never null: both start as defaults and both setters reject null.
    /// </summary>
    public class FirstLetter
    {
        private Style _style;
        private Infragistics.Documents.Reports.Report.Indents _indents;

        public FirstLetter()
        {
            _style = Text.DefaultStyle;
            // Each instance creates its own Indents object, whereas the style is taken from
            // Text.DefaultStyle.
            _indents = new Infragistics.Documents.Reports.Report.Indents();
        }

        public Infragistics.Documents.Reports.Report.Indents Indents
        {
            get { return _indents; }
            set
            {
                // A null throws ArgumentNullException before assignment, so the earlier indents
                // stay in place.
                if (value == null)
                    throw new ArgumentNullException();
                _indents = value;
            }
        }
        public Style Style
        {
            get { return _style; }
            set
            {
                // The same null check applies here, leaving the earlier style unchanged on
                // failure.
                if (value == null)
                    throw new ArgumentNullException();
                _style = value;
            }
        }
    }
}
