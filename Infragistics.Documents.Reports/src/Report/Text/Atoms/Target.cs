/*
 * An atom that carries a ReportTarget value rather than text. It is built with the default text
 * style and no hyperlink.
 */
using System;

using Infragistics.Documents.Reports.Report.Targets;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    internal class Target : Atom
    {
        #region Members

        ReportTarget _value;

        #endregion
        #region Constructors

        /// <summary>
        /// The value is stored as given; null is not rejected.
        /// </summary>
        public Target(ReportTarget value)
            : base(Text.DefaultStyle, null)
        {
            _value = value;
        }

        #endregion
        #region Properties

        public override AtomType Type
        {
            get
            {
                return AtomType.Target;
            }
        }

        public ReportTarget Value
        {
            get
            {
                return _value;
            }
        }

        #endregion
    }
}
