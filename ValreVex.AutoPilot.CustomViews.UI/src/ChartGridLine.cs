using System.ComponentModel;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A line which can be used to divide up the chart image data.  These are drawn in the background of the 
    /// chart, usually appearing behind everything, when <see cref="Visible"/> returns true.
    /// </summary>
    [TypeConverter(typeof(ChartGridLineConverter))]
    public class ChartGridLine
    {
        #region Private Fields

        private bool m_visible;
        private Color m_color;
        private LineStyle m_style;

        #endregion

        #region Public Properties

        /// <summary>
        /// When true, this grid line appears on the chart.
        /// </summary>
        [Description("When true, this grid line appears on the chart.")]
        public bool Visible
        {
            get
            {
                return m_visible;
            }

            set
            {
                m_visible = value;
            }
        }
        /// <summary>
        /// Both the constructor and ResetVisible use this default, so overriding it changes what a
        /// new grid line shows.
        /// </summary>
        public virtual bool GetDefaultVisible()
        {
            return true;
        }
        /// <summary>
        /// There is no ShouldSerializeVisible, so the designer treats Visible as always needing to
        /// be written out.
        /// </summary>
        public virtual void ResetVisible()
        {
            Visible = GetDefaultVisible();
        }

        /// <summary>
        /// Color of the grid line.
        /// </summary>
        [Description("Color of the grid line.")]
        public Color Color
        {
            get
            {
                return m_color;
            }

            set
            {
                m_color = value;
            }
        }
        public virtual Color GetDefaultColor()
        {
            return Color.Silver;
        }
        public virtual void ResetColor()
        {
            Color = GetDefaultColor();
        }
        /// <summary>
        /// The designer only writes Color when it differs from the default, for example any color
        /// other than Silver.
        /// </summary>
        public virtual bool ShouldSerializeColor()
        {
            return Color != GetDefaultColor();
        }

        /// <summary>
        /// Style used to draw the grid line.
        /// </summary>
        [Description("Style used to draw the grid line.")]
        public LineStyle Style
        {
            get
            {
                return m_style;
            }

            set
            {
                m_style = value;
            }
        }
        public virtual LineStyle GetDefaultStyle()
        {
            return LineStyle.Dot;
        }
        public virtual void ResetStyle()
        {
            Style = GetDefaultStyle();
        }
        /// <summary>
        /// The designer only writes Style when it differs from the default, for example anything
        /// other than Dot.
        /// </summary>
        public virtual bool ShouldSerializeStyle()
        {
            return !(Style == GetDefaultStyle());
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a default instance of <see cref="ChartGridLine"/>
        /// </summary>
        public ChartGridLine()
        {
            // Calling the virtual Reset methods here means a subclass's defaults apply even before
            // its own constructor runs.
            ResetColor();
            ResetStyle();
            ResetVisible();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ChartGridLine"/> using the specified values
        /// </summary>
        /// <param name="color"><see cref="Color"/> of the grid line.</param>
        /// <param name="style">A <see cref="LineStyle"/> Style used to draw the grid line.</param>
        /// <param name="visible">When true, shows the grid line.</param>
        public ChartGridLine(Color color, LineStyle style, bool visible)
            :this()
        {
            // The chained default constructor runs first, so these values overwrite the defaults
            // it set.
            Color = color;
            Style = style;
            Visible = visible;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a fixed caption so the collapsed property grid row shows a label instead of the
        /// type name.
        /// </summary>
        public override string ToString()
        {
            return "Grid Line Settings";
        }

        #endregion
    }
}
