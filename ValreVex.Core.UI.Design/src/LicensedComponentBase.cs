using System.ComponentModel;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the ValreVex component base class.
    /// </summary>
    [LicenseProvider(typeof(AutoPilotComponentLicenseProvider))]
    public class LicensedComponentBase : Control
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensedComponentBase"/> class.
        /// </summary>
        /// <exception cref="LicenseException">Occurs when the component is not licensed.</exception>
        public LicensedComponentBase()
            : base()
        {
            // Validates the base type, not the derived one, so every subclass shares this single
            // check. A failure throws before construction completes.
            LicenseManager.Validate(typeof(LicensedComponentBase));
        }
    }
}
