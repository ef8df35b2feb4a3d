/*
 * Enlarges the site-status control: its default size becomes 192 by 64, and the caption and box
 * fonts use the inherited font family at 20 points.
 */
#region Using directives

using ValreVex.AutoPilot.CustomViews;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

#endregion

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents the alarm count for one site.
    /// </summary>
    [ToolboxBitmap(typeof(QuadColorSiteLarge), "ToolboxIcons.QuadColorSite.ico")]
    [Core.UI.Design.ToolboxName("Summary Site Status (Large)")]
    [Core.UI.Design.CategorizedToolboxItem("Specialized")]
    public class QuadColorSiteLarge : QuadColorSite
    {
        /// <summary>
        /// The base constructor reads this when it sets Size, so the override applies before this
        /// constructor body runs.
        /// </summary>
        protected override int DEFAULT_WIDTH
        {
            get
            {
                return 192;
            }
        }

        protected override int DEFAULT_HEIGHT
        {
            get
            {
                return 64;
            }
        }

        public QuadColorSiteLarge()
            : base()
        {

            // The fonts are replaced only after the base constructor has finished.
            this.CaptionFont = new Font(this.Font.FontFamily, 20);
            this.BoxFont = new Font(this.Font.FontFamily, 20);
        }
    }
}
