using ValreVex.AutoPilot.CustomViews;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents a round LED.
    /// </summary>
    [ToolboxBitmap(typeof(RoundLed), "ToolboxIcons.RoundLed.ico")]
    [Core.UI.Design.ToolboxName("Round LED")]
    public class RoundLed : LedBase
    {
        private bool m_showReflection = false;

        public RoundLed()
        {
            // The round LED shows its reflection by default, unlike the rectangular LED.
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
        /// Gets or sets if the LED indicator should be drawn as a 3D LED
        /// </summary>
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
        /// <value>The default show reflection.</value>
        /// <returns>The default value of <see cref="ShowReflection"/>.</returns>
        public virtual bool GetDefaultShowReflection()
        {
            return true;
        }

        /// <summary>
        /// Resets the show reflection property.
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
            return this.ShowReflection != GetDefaultShowReflection();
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

            DrawLed(e.Graphics);
            if (this.ShowReflection == true)
            {
                // The reflection is drawn after the fill and before the border, so the border
                // stays on top.
                DrawReflection(new Rectangle(0, 0, Width, Height),
                    e.Graphics);
            }

            // Two pixels are taken off the width and height so the border outline fits inside the
            // client area; the fill below uses the same reduced size.
            DrawRoundBorder(new Rectangle(0, 0, Width - 2, Height - 2),
                this.BorderStyle, e.Graphics);
        }

        #endregion

        #region "Drawing Methods"

        /// <summary>
        /// Draws the LED.  This method paints a circle of the on or off color.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics" /> object on which to draw.</param>
        protected void DrawLed(Graphics g)
        {
            // determine which brushes to use based on the current status of the LED
            Color color = this.Value ? this.OnColor : this.OffColor;

            using (SolidBrush lightBrush = new SolidBrush(AdjustColor(color)))
            {
                g.FillEllipse(lightBrush, 0, 0, this.Width - 2, this.Height - 2);
            }
        }

        #endregion
    }
}
