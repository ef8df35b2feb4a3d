using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Base data holder for shape controls; every member is virtual so a derived data class can
    /// override it.
    /// </summary>
    public abstract class ShapeBaseData : TransparentControlBaseData
    {
        /// <summary>
        /// Gets or sets the fill style of the controls body.
        /// </summary>
        /// <value>The fill style of the control.</value>
        /// <returns>One of the <see cref="ShapeFillStyle"/> values.</returns>
        public virtual ShapeFillStyle FillStyle
        { get; set; }

        /// <summary>
        /// Gets or sets the color used to fill the control body.
        /// </summary>
        /// <value>The fill color of the control.</value>
        /// <returns>A <see cref="T:System.Drawing.Color" /> that represents the fill color of the control.
        /// </returns>
        public virtual Color FillColor
        { get; set; }

        /// <summary>
        /// Gets or sets the border color for the control.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Drawing.Color" /> that represents the border color of the control.</returns>
        public virtual Color BorderColor
        { get; set; }

        /// <summary>
        /// Gets or sets the size, in pixels, of the border surrounding the control's body.
        /// </summary>
        /// <returns>An integer value indicating the size of the border.</returns>
        public virtual int BorderSize
        { get; set; }

        /// <summary>
        /// Gets or sets the style of the control's body border.
        /// </summary>
        public virtual ShapeBorderStyle ShapeBorderStyle
        { get; set; }

        /// <summary>
        /// Gets or sets the opacity rate of a filled control's body.
        /// </summary>
        /// <returns>A double value specifying the opacity rate. Values can range from 0 to 1, 1 being 100% opaque and 0 being 100% transparent.</returns>
        public virtual double FillOpacity
        { get; set; }
    }
}
