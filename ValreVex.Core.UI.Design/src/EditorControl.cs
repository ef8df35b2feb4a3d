using System;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the ValreVex editor control class.
    /// </summary>
    public class EditorControl : UserControl
    {
        /// <summary>
        /// Gets or sets the control ID.
        /// </summary>
        /// <value>The control unique ID.</value>
        public Guid ControlId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValreVex.Core.UI.Design.EditorControl"/> class.
        /// </summary>
        public EditorControl()
            : base()
        {
        }
    }
}
