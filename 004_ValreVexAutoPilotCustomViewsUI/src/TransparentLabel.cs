using System.Windows.Forms;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class TransparentLabel : System.Windows.Forms.Label
    {
        private float m_ScalingFactor = 1F;

        public TransparentLabel()
            : base()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// Every get returns a new scaled Font, so a base size of 10 with a factor of 1.5 gives 15
        /// each time, without touching the stored font.
        /// </summary>
        public override Font Font
        {
            get
            {
                //If the parent is a transparent label, the font size runs away so lets not do it in design mode.
                if (this.Parent is Label && (this.Parent as Label).MyDesignMode)
                {
                    return base.Font;
                }

                return new Font(base.Font.FontFamily,
                            base.Font.Size * m_ScalingFactor,
                            base.Font.Style,
                            base.Font.Unit,
                            base.Font.GdiCharSet,
                            base.Font.GdiVerticalFont);
            }
            set
            {
                base.Font = value;
            }
        }
        internal void SetScalingFactor(float scalingFactor)
        {
            // No Invalidate follows, so the new size shows on the next repaint.
            m_ScalingFactor = scalingFactor;
        }
    }
}
