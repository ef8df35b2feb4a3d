using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A Line shape.
    /// </summary>
    public class LineData : TransparentControlBaseData
    {
        /// <summary>
        /// Regular or diagonal line.
        /// </summary>
        public virtual LineDirection Direction { get; set; }

        /// <summary>
        /// Pen solid or dotted.
        /// </summary>
        public virtual LineStyle Style { get; set; }
 
        /// <summary>
        /// Width of the Line.
        /// </summary>
        public virtual int LineWidth { get; set; }

        /// <summary>
        /// This is the colour of the line.
        /// </summary>
        public virtual Color Color { get; set; }
    }
}
