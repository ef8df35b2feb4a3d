using System;
using System.ComponentModel;
using System.Drawing;

namespace ValreVex.Core.UI.Design
{
    /// <summary>
    /// Defines the ValreVex editor grid settings class.
    /// </summary>
    public sealed class EditorGridSettings
 
    {
        /// <summary>
        /// Every property setter repaints this surface, so it must be non-null before any setter
        /// runs.
        /// </summary>
        private SurfaceControl m_surfaceControl;
        private Color m_backColor = SystemColors.Control;
        private Color m_foreColor = Color.Black;
        private Size m_gridSize = new Size(8, 8);
        private bool m_visible = true;
        
        /// <summary>
        /// Gets or sets the background color of the grid.
        /// </summary>
        /// <value>The background color of the grid.</value>
        [DefaultValue(typeof(SystemColors), "Control")]
        public Color BackColor
        {
            get
            {
                return m_backColor;
            }
            set
            {
                m_backColor = value;
                ResetData();
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the grid.
        /// </summary>
        /// <value>The foreground color of the grid.</value>
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColor
        {
            get
            {
                return m_foreColor;
            }
            set
            {
                m_foreColor = value;
                ResetData();
            }
        }

        /// <summary>
        /// Gets or sets the grid size.
        /// </summary>
        /// <value>The size of the grid.</value>
        [DefaultValue(typeof(Size), "8, 8")]
        public Size GridSize
        {
            get
            {
                return m_gridSize;
            }
            set
            {
                // Each side is clamped to at least 1, so SnapTo never divides by zero and
                // CreateBrush never builds an empty bitmap. For example, 0 x 5 becomes 1 x 5.
                m_gridSize = new Size(Math.Max(1, value.Width), Math.Max(1, value.Height));
                ResetData();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the grid is visible.
        /// </summary>
        /// <value><c>true</c> if the grid is visible; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
                ResetData();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether controls should snap to the grid.
        /// </summary>
        /// <value><c>true</c> if controls are snapped to the grid; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        public bool IsSnapToEnabled { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorGridSettings"/> class.
        /// </summary>
        /// <param name="surfaceControl">The surface control that needs to be repainted when the grid settings change.</param>
        public EditorGridSettings(SurfaceControl surfaceControl)
        {
            // The auto-property would otherwise default to false; it is set here to match its
            // DefaultValue attribute.
            IsSnapToEnabled = true;
            m_surfaceControl = surfaceControl;
        }

        /// <summary>
        /// Snaps the specified point to the snap grid point it is nearest to.
        /// </summary>
        /// <param name="p">A <see cref="Point"/> that represents the control position.</param>
        /// <returns>A <see cref="Point"/> that represents the new header location.</returns>
        public Point SnapTo(Point p)
        {
            if (!IsSnapToEnabled)
            {
                return p;
            }

            // Rounds to the nearest multiple of the cell size. Math.Round uses banker's rounding,
            // so on an 8 x 8 grid (13, 20) becomes (16, 16): 13 / 8 = 1.625 rounds to 2, and 20 /
            // 8 = 2.5 rounds to the even 2.
            return new Point(((int)(Math.Round((double)p.X / (double)m_gridSize.Width))) * m_gridSize.Width, ((int)(Math.Round((double)p.Y / (double)m_gridSize.Height))) * m_gridSize.Height);
        }

        /// <summary>
        /// Snaps the specified rectangle to the snap grid point it is nearest to.
        /// </summary>
        /// <param name="r">A <see cref="Rectangle"/> that represents the control bounds.</param>
        /// <returns>A <see cref="Rectangle"/> that represents the new header bounds.</returns>
        public Rectangle SnapTo(Rectangle r)
        {
            if (!IsSnapToEnabled)
            {
                return r;
            }

            // Both corners snap independently, so width and height can change and may reach zero.
            // On an 8 x 8 grid, (1, 1, 2, 2) snaps to (0, 0, 0, 0).
            Point p1 = SnapTo(r.Location);
            Point p2 = SnapTo(new Point(r.Right, r.Bottom));

            return new Rectangle(p1, new Size(p2.X - p1.X, p2.Y - p1.Y));
        }

        private void ResetData()
        {
            m_surfaceControl.Invalidate();
        }

        /// <summary>
        /// Creates a <see cref="Brush"/> that can be used to paint this grid.
        /// </summary>
        /// <returns>A <see cref="Brush"/> that can be used to paint this grid.</returns>
        public Brush CreateBrush()
        {
            // The brush tiles one grid cell: the background colour with a single foreground pixel
            // at the top-left, which gives one dot per grid point. The brush is not kept here, so
            // the caller disposes it.
            using (Bitmap bitmap = new Bitmap(GridSize.Width, GridSize.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(m_backColor);
                }

                if (Visible)
                {
                    bitmap.SetPixel(0, 0, m_foreColor);
                }

                return new TextureBrush(bitmap);
            }
        }
    }
}
