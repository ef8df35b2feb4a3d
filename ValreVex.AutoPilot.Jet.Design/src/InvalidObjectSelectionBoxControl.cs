using ValreVex.Core.UI.Design;
using System.Windows.Forms;
using System.Drawing;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Selection box drawn around elements that refer to invalid objects, using a red patterned
    /// outline.
    /// </summary>
    internal class InvalidObjectSelectionBoxControl : SelectionBoxControl
    {
        /// <summary>
        /// One brush is created once per type and shared by every instance. It is never disposed.
        /// </summary>
        private static Brush s_brush;

        /// <summary>
        /// Initializes the shared brush used to draw the box outlines.
        /// </summary>
        static InvalidObjectSelectionBoxControl()
        {
            s_brush = CreatePatternBrush(Color.Red);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidObjectSelectionBoxControl"/> class.
        /// </summary>
        /// <param name="editor">The <see cref="IEditor"/> interface callback for the <see cref="SelectionBoxControl"/>.</param>
        /// <param name="control">The <see cref="Control"/> the <see cref="SelectionBoxControl"/> belongs to.</param>
        public InvalidObjectSelectionBoxControl(IEditor editor, Control control)
            : base(editor, control)
        {
        }

        /// <summary>
        /// Creates the Pen used to draw the box outlines.
        /// </summary>
        protected override Pen CreatePen()
        {
            // Each call returns a new 7-pixel Pen that draws with the shared red pattern brush.
            return new Pen(s_brush, 7.0f);
        }
    }
}
