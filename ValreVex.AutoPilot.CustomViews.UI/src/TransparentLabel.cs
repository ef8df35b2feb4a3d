using System.Windows.Forms;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class TransparentLabel : System.Windows.Forms.Label
    {
        private float m_ScalingFactor = 1F;
        private Font m_ScaledFont;
        private Font m_ScaledFrom;
        private float m_ScaledFactor;

        public TransparentLabel()
            : base()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// Get returns a scaled Font, so a base size of 10 with a factor of 1.5 gives 15
        /// each time, without touching the stored font. The scaled Font is reused until the stored font or factor changes.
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

                Font baseFont = base.Font;
                if (m_ScaledFont == null || m_ScaledFrom != baseFont || m_ScaledFactor != m_ScalingFactor)
                {
                    m_ScaledFont = new Font(baseFont.FontFamily,
                                baseFont.Size * m_ScalingFactor,
                                baseFont.Style,
                                baseFont.Unit,
                                baseFont.GdiCharSet,
                                baseFont.GdiVerticalFont);
                    m_ScaledFrom = baseFont;
                    m_ScaledFactor = m_ScalingFactor;
                }
                return m_ScaledFont;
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
