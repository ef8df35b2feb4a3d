using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Base for shape controls. Subclasses supply DrawShape, DrawFill and DrawBorder, and OnPaint
    /// calls them in that order. Each appearance property follows the designer pattern of
    /// GetDefaultX, ResetX and ShouldSerializeX, so only values that differ from the default are
    /// written out.
    /// </summary>
    [CategorizedToolboxItem("Shapes")]
    [HidePropertyAttribute("BorderStyle")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    public abstract class ShapeBase : TransparentControlBase
    {
        private ShapeFillStyle m_fillStyle;
        private Color m_fillColor;
        private Color m_borderColor;
        private int m_borderSize;
        private ShapeBorderStyle m_shapeBorderStyle;
        private double m_fillOpacity;

        /// <summary>
        /// Draws the shape.
        /// </summary>
        /// <param name="g"></param>
        protected abstract void DrawShape(Graphics g);

        /// <summary>
        /// Fills in the shape.
        /// </summary>
        /// <param name="g"></param>
        protected abstract void DrawFill(Graphics g);

        /// <summary>
        /// For shape control, the default border type is "No Border".
        /// </summary>
        /// <returns>The default border type for the shape controls.</returns>
        public override CVBorderStyle GetDefaultBorderStyle()
        {
            return CVBorderStyle.None;
        }

        /// <summary>
        /// The default back color is the system color, Control.
        /// </summary>
        /// <returns></returns>
        public override Color GetDefaultBackColor()
        {
            return SystemColors.Control;
        }

        /// <summary>
        /// The default size of the shape is 100 x 100.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, 100);
            }
        }

        /// <summary>
        /// Gets or sets the style in which the interior of the shape is drawn.
        /// </summary>
        /// <value>The style in which the interior of the shape is drawn.</value>
        [Category("Fill"), Description("Determines the way in which the interior of the shape is filled."), DisplayName("Fill Style")]
        public virtual ShapeFillStyle FillStyle
        {
            get
            {
                return m_fillStyle;
            }
            set
            {
                m_fillStyle = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Default for FillStyle. With None, GetFillBrush returns null and no interior is drawn.
        /// </summary>
        public virtual ShapeFillStyle GetDefaultFillStyle()
        {
            return ShapeFillStyle.None;
        }

        public virtual void ResetFillStyle()
        {
            FillStyle = GetDefaultFillStyle();
        }

        /// <summary>
        /// False when the value equals the default, so the designer leaves it out and the
        /// constructor's reset restores it.
        /// </summary>
        public virtual bool ShouldSerializeFillStyle()
        {
            return !FillStyle.Equals(GetDefaultFillStyle());
        }

        /// <summary>
        /// Gets or sets the color used to fill the interior of the shape.
        /// </summary>
        /// <value>The color used to fill the interior of the shape.</value>
        [Category("Fill"), Description("The color used to fill the interior of the shape."), DisplayName("Fill Color")]
        public virtual Color FillColor
        {
            get
            {
                return m_fillColor;
            }
            set
            {
                m_fillColor = value;
                InvalidateEx();
            }
        }

        public virtual Color GetDefaultFillColor()
        {
            return Color.Black;
        }

        public virtual void ResetFillColor()
        {
            FillColor = GetDefaultFillColor();
        }

        public virtual bool ShouldSerializeFillColor()
        {
            return !FillColor.Equals(GetDefaultFillColor());
        }

        /// <summary>
        /// Gets or sets the color used to draw the border of the shape.
        /// </summary>
        /// <value>The color used to draw the border of the shape.</value>
        [Category("Border"), Description("The color used to draw the border of the shape."), DisplayName("Border Color")]
        public virtual Color BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
                InvalidateEx();
            }
        }

        public virtual Color GetDefaultBorderColor()
        {
            return Color.Black;
        }

        public virtual void ResetBorderColor()
        {
            BorderColor = GetDefaultBorderColor();
        }

        public virtual bool ShouldSerializeBorderColor()
        {
            return !BorderColor.Equals(GetDefaultBorderColor());
        }

        /// <summary>
        /// Gets or sets the size (in pixels) of the border draw around the shape.
        /// </summary>
        /// <value>The size (in pixels) of the border draw around the shape.</value>
        [Category("Border"), Description("The size (in pixels) of the border draw around the shape."), DisplayName("Border Size")]
        public virtual int BorderSize
        {
            get
            {
                return m_borderSize;
            }
            set
            {
                m_borderSize = value;
                InvalidateEx();
            }
        }

        public virtual int GetDefaultBorderSize()
        {
            return 1;
        }

        public virtual void ResetBorderSize()
        {
            BorderSize = GetDefaultBorderSize();
        }

        public virtual bool ShouldSerializeBorderSize()
        {
            return !BorderSize.Equals(GetDefaultBorderSize());
        }

        /// <summary>
        /// Gets or sets the style in which the border of the shape is drawn.
        /// </summary>
        /// <value>The style in which the border of the shape is drawn.</value>
        [Category("Border"), Description("The style in which the border of the shape is drawn."), DisplayName("Border Style")]
        public virtual ShapeBorderStyle ShapeBorderStyle
        {
            get
            {
                return m_shapeBorderStyle;
            }
            set
            {
                m_shapeBorderStyle = value;
                InvalidateEx();
            }
        }

        public virtual ShapeBorderStyle GetDefaultShapeBorderStyle()
        {
            return ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.Solid;
        }

        public virtual void ResetShapeBorderStyle()
        {
            this.ShapeBorderStyle = GetDefaultShapeBorderStyle();
        }

        public virtual bool ShouldSerializeShapeBorderStyle()
        {
            return !ShapeBorderStyle.Equals(GetDefaultShapeBorderStyle());
        }

        /// <summary>
        /// The opacity (0.0 to 1.0)
        /// </summary>
        /// <value>The opacity</value>
        [Category("Fill"), Description("The opacity (0.0 to 1.0) of the fill color."), DisplayName("Fill Opacity")]
        public virtual double FillOpacity
        {
            get
            {
                return m_fillOpacity;
            }
            // Clamps into the range 0.0 to 1.0, e.g. 1.5 becomes 1.0 and -0.2 becomes 0.0. This
            // keeps the alpha in GetFillBrush between 0 and 255.
            set
            {
                if (value > 1.0)
                    value = 1.0;

                if (value < 0.0)
                    value = 0.0;

                m_fillOpacity = value;

                InvalidateEx();
            }
        }

        public virtual double GetDefaultFillOpacity()
        {
            return 1.0;
        }

        public virtual void ResetFillOpacity()
        {
            FillOpacity = GetDefaultFillOpacity();
        }

        public virtual bool ShouldSerializeGetFillOpacity()
        {
            return !FillOpacity.Equals(GetDefaultFillOpacity());
        }

        /// <summary>
        /// Every reset goes through its property setter, so each one also calls InvalidateEx. The
        /// GetDefault methods are virtual and run here, before a derived constructor body, so an
        /// override must not rely on state set there.
        /// </summary>
        protected ShapeBase()
        {
            ResetFillStyle();
            ResetFillColor();
            ResetBorderColor();
            ResetBorderSize();
            ResetShapeBorderStyle();
            ResetFillOpacity();
        }

        /// <summary>
        /// On the paint event, first draws the shape, then draws the fill, then draws the border.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The fill is painted over the background, and the border comes last so it stays
            // visible on top of the fill.
            base.OnPaint(e);
            DrawShape(e.Graphics);
            DrawFill(e.Graphics);
            DrawBorder(e.Graphics);
        }

        /// <summary>
        /// Creates a brush that is used to shade the interior of the shape.
        /// </summary>
        /// <returns>The brush used to shade the interior of the shape.</returns>
        protected Brush GetFillBrush()
        {
            // Returns null for None. Otherwise the caller owns the new brush and must dispose it.
            // A FillStyle not listed below also yields null.
            if (FillStyle == ShapeFillStyle.None)
                return null;

            Brush returnValue = null;
            // The alpha is truncated: opacity 0.5 gives (int)127.5 = 127, and 1.0 gives 255.
            Color filled = Color.FromArgb((int)(255.0 * FillOpacity), FillColor);
            switch (FillStyle)
            {
                case ShapeFillStyle.Solid:
                    returnValue = new SolidBrush(filled);
                    break;
                case ShapeFillStyle.HorizontalLine:
                    // Hatch lines use the fill colour with opacity, and the gaps between them use
                    // the control's BackColor.
                    returnValue = new HatchBrush(HatchStyle.Horizontal, filled, BackColor);
                    break;
                case ShapeFillStyle.VerticalLine:
                    returnValue = new HatchBrush(HatchStyle.Vertical, filled, BackColor);
                    break;
                case ShapeFillStyle.DownwardDiagonal:
                    returnValue = new HatchBrush(HatchStyle.BackwardDiagonal, filled, BackColor);
                    break;
                case ShapeFillStyle.UpwardDiagonal:
                    returnValue = new HatchBrush(HatchStyle.ForwardDiagonal, filled, BackColor);
                    break;
                case ShapeFillStyle.Cross:
                    returnValue = new HatchBrush(HatchStyle.Cross, filled, BackColor);
                    break;
                case ShapeFillStyle.DiagonalCross:
                    returnValue = new HatchBrush(HatchStyle.DiagonalCross, filled, BackColor);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a pen that is used to draw the border of the shape.
        /// </summary>
        /// <returns>The pen used to draw the border of the shape.</returns>
        protected Pen GetBorderPen()
        {
            // Returns null for None. Otherwise the caller owns the pen and must dispose it. The
            // pen width is BorderSize in pixels.
            if (this.ShapeBorderStyle == ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.None)
                return null;

            Pen returnValue = new Pen(BorderColor, this.BorderSize);

            // A new Pen is already solid, so a style not listed here draws solid.
            switch (this.ShapeBorderStyle)
            {
                case ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.Solid:
                    returnValue.DashStyle = DashStyle.Solid;
                    break;
                case ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.Dash:
                    returnValue.DashStyle = DashStyle.Dash;
                    break;
                case ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.Dot:
                    returnValue.DashStyle = DashStyle.Dot;
                    break;
                case ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.DashDot:
                    returnValue.DashStyle = DashStyle.DashDot;
                    break;
                case ValreVex.AutoPilot.CustomViews.UI.ShapeBorderStyle.DashDotDot:
                    returnValue.DashStyle = DashStyle.DashDotDot;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Insets by half the border so a pen centred on the edge stays inside the control. For
        /// example, 100 x 100 with BorderSize 4 gives (2, 2, 96, 96), and the stroke then covers 0
        /// to 4 and 96 to 100. An odd size such as 3 rounds down to an inset of 1.
        /// </summary>
        protected virtual Rectangle GetDimensions()
        {
            return new Rectangle(BorderSize / 2, BorderSize / 2, Width - BorderSize, Height - BorderSize);
        }
    }
}
