/*
 * Gives custom view controls a transparent background by default and sets each paint's smoothing
 * mode from AntiAliased. Subclasses do the drawing themselves after calling this base paint.
 */
using ValreVex.AutoPilot.CustomViews;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class TransparentControlBaseData : CustomViewComponentBaseData 
    {

    }

    public abstract class TransparentControlBase : CustomViewComponentBase
    {
        public const int WS_EX_TRANSPARENT = 0x20;
        protected TransparentControlBase()
            : base()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public override Color GetDefaultBackColor()
        {
            // The style is turned back on before returning Transparent because a control without
            // it rejects a transparent BackColor.
            if (!GetStyle(ControlStyles.SupportsTransparentBackColor))
            {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Only the smoothing mode is set here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.AntiAliased)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            else
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            }
        }

    }
}
