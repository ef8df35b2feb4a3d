using ValreVex.AutoPilot.CustomViews;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents a simple rectangular LED.
    /// </summary>
    [ToolboxBitmap(typeof(RectangularLed), "ToolboxIcons.RectangularLed.ico")]
    [Core.UI.Design.ToolboxName("Rectangular LED")]
    [HideProperty("BackColor")]
    public class RectangularLed : LedBase
    {
        private bool m_showReflection = false;
        private bool m_useGradient = false;

        public RectangularLed()
        {
            // Called through the virtual reset so a subclass's default applies from construction
            // on.
            ResetShowReflection();
        }

        #region " properties"

        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        /// <value></value>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(24, 24);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a reflection should be displayed 
        /// in the LED.
        /// </summary>
        /// <value><c>true</c> if the reflection should be seen; otherwise, <c>false</c>.</value>
        [Category("LED"),
        Description("Gives the LED a 3D appearance by showing a reflection in the corner."),
        DisplayName("Show Reflection")]
        public bool ShowReflection
        {
            get
            {
                return m_showReflection;
            }
            set
            {
                m_showReflection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default show reflection.
        /// </summary>
        /// <value>The default value of <see cref="ShowReflection"/>.</value>
        /// <returns>The default value for <see cref="ShowReflection" />.</returns>
        public virtual bool GetDefaultShowReflection()
        {
            return false;
        }

        /// <summary>
        /// Resets the show reflection property to its default value.
        /// </summary>
        public virtual void ResetShowReflection()
        {
            this.ShowReflection = GetDefaultShowReflection();
        }

        /// <summary>
        /// Determines whether [should serialize show reflection].
        /// </summary>
        /// <returns>True if the <see cref="ShowReflection"/> does not equal its default value.</returns>
        public virtual bool ShouldSerializeShowReflection()
        {
            // Serialized only when different from the default, so designer code leaves out default
            // values.
            return this.ShowReflection != GetDefaultShowReflection();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the LED should use a radial gradient
        /// with alpha.
        /// </summary>
        /// <value><c>true</c> if should use gradient; otherwise, <c>false</c>.</value>
        [Category("Appearance"),
        Description("Gives the LED a glowing appearance by fading the color at the edge."),
        DisplayName("Use Gradient")]
        public bool UseGradient
        {
            get
            {
                return m_useGradient;
            }
            set
            {
                m_useGradient = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default use gradient.
        /// </summary>
        /// <value>The default use gradient.</value>
        /// <returns>The default for which the gradient should be used.</returns>
        public virtual bool GetDefaultUseGradient()
        {
            return false;
        }

        /// <summary>
        /// Resets the use gradient property.
        /// </summary>
        public void ResetUseGradient()
        {
            this.UseGradient = GetDefaultUseGradient();
        }

        /// <summary>
        /// Determines whether [should serialize use gradient].
        /// </summary>
        /// <returns>True if the <see cref="UseGradient"/> does not equal its default.</returns>
        public bool ShouldSerializeUseGradient()
        {
            return this.UseGradient != GetDefaultUseGradient();
        }
        #endregion

        #region "Control Event Handlers"

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Paint order matters: fill first, then the reflection, then the border on top.
            DrawLed(e.Graphics);
            if (this.ShowReflection == true)
            {
                DrawReflection(e.Graphics);
            }

            DrawBorder(e.Graphics);
        }

        #endregion

        #region "Drawing Methods"

        /// <summary>
        /// Draws the LED.  This method paints a rectangle of the on or off color,
        /// with a glow along the edges when the gradient is used.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics" /> object on which to draw.</param>
        protected void DrawLed(Graphics g)
        {
            // determine which brushes to use based on the current status of the LED
            Color color = this.Value ? this.OnColor : this.OffColor;

            // draw a rectangle filled with this color
            int glowWidth;

            // The whole client area is filled first, and the glow strips are drawn over its edges.
            using (Brush lightBrush = new SolidBrush(AdjustColor(color)))
            {
                // basic fill rectangle
                g.FillRectangle(lightBrush, 0, 0, Width, Height);

                // glow along the edges
                glowWidth = Width > Height ? (int)(Height * 0.25) : (int)(Width * 0.25);

                if (this.UseGradient && glowWidth > 0)
                {
                    // Transparent white lets the gradient fade toward the inner fill.
                    Color lightColor = AdjustColor(Color.FromArgb(0, Color.White));
                    Color darkColor = DimColor(color, 0.75);

                    FillGradient(new Rectangle(0, 0, Width, glowWidth), darkColor, lightColor, 90, g);
                    FillGradient(new Rectangle(0, Height - glowWidth, Width, glowWidth), lightColor, darkColor, 90, g);
                    FillGradient(new Rectangle(0, 0, glowWidth, Height), darkColor, lightColor, 0, g);
                    FillGradient(new Rectangle(Width - glowWidth, 0, glowWidth, Height), lightColor, darkColor, 0, g);
                }
            }
        }

        /// <summary>
        /// Fills one edge strip with a linear gradient running from c1 to c2 at the given angle.
        /// </summary>
        private void FillGradient(Rectangle area, Color c1, Color c2, float angle, Graphics g)
        {
            // adjust the bounding rectangle
            Rectangle gradientArea = area;
            // The brush rectangle is grown by one pixel so the gradient covers the strip's edge
            // pixels, which GDI+ can otherwise tint with the wrong end color.
            gradientArea.Inflate(1, 1);

            // create gradient
            using (LinearGradientBrush brush = new LinearGradientBrush(gradientArea,
                c1, c2, angle))
            {
                // fill
                g.FillRectangle(brush, area);
            }
        }

        /// <summary>
        /// Draws a reflection in the upper left corner.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics" /> object to draw on.</param>
        protected void DrawReflection(Graphics g)
        {
            // The reflection is a two-pixel white highlight just inside the border margin.
            int x = BorderMargin + 1;
            int y = BorderMargin + 1;
            int x2 = x + 1;
            int y2 = y;

            g.DrawLine(Pens.White, x, y, x2, y2);
        }
        #endregion
    }
}
