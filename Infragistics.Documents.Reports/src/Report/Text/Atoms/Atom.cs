/*
 * Abstract base for text atoms: it holds a style and an optional hyperlink fixed at construction,
 * and requires each subclass to report its AtomType.
 */
using System;

using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal abstract class Atom
    {
        #region Members

        protected Style _style;
        protected Hyperlink _hyperlink;

        #endregion
        #region Constructors

        public Atom(Style style, Hyperlink hyperlink)
        {
            _style = style;
            _hyperlink = hyperlink;
        }

        #endregion
        #region Properties

        public Hyperlink Hyperlink
        {
            get
            {
                return _hyperlink;
            }
        }

        public Style Style
        {
            get
            {
                return _style;
            }
        }

        #endregion

        /// <summary>
        /// Each subclass returns a constant kind, as Target returns AtomType.Target.
        /// </summary>
        public abstract AtomType Type
        {
            get;
        }
    }
}
