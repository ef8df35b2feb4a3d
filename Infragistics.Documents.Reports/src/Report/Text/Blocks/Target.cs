/*
 * A layout unit that carries a Destination. It is created with the default text style and no
 * hyperlink, and reports UnitType.Target.
 */
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    internal class Target : Unit
    {
        #region Members

        Destination _destination;

        #endregion
        #region Constructors

        public Target(Destination destination)
            : base(Text.DefaultStyle, null)
        {
            _destination = destination;
        }

        #endregion
        #region Properties

        public override UnitType Type
        {
            get
            {
                return UnitType.Target;
            }
        }

        public Destination Destination
        {
            get
            {
                return _destination;
            }
        }

        #endregion
    }
}
