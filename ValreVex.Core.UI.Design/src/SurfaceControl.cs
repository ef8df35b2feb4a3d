using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// This is the control that is dropped onto the editor surface and has controls added to it.
    /// </summary>
    public class SurfaceControl : ContainerControl
    {
        #region Private Properties
        #endregion

        #region Public Properties
        public EditorGridSettings EditorGrid { get; private set; }
        #endregion

        #region CTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceControl" /> class.
        /// </summary>
        public SurfaceControl()
        {
            DoubleBuffered = true;
            this.EditorGrid = new EditorGridSettings(this);
        }
        #endregion

        /// <summary>
        /// Paints the grid brush over the invalidated clip rectangle only, then runs the base
        /// painting. A new brush is created and disposed on every paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush brush = this.EditorGrid.CreateBrush())
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty so nothing is erased before OnPaint draws the grid. With DoubleBuffered set,
        /// the grid fill is the only background drawing.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }

}
