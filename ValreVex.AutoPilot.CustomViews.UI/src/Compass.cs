using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using ValreVex.Core.UI;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A compass showing real time bearing information.
    /// </summary>
    [ToolboxName("Compass"), CategorizedToolboxItem("Meters")]
    [ToolboxBitmap(typeof(Compass), "ToolboxIcons.Compass.ico")]
    public class Compass : CustomViewComponentBase, ISupportsMeterChannelAdaptor
    {
        /// <summary>
        /// Gets the default size of this object.
        /// </summary>
        /// <value>The default size.</value>
        protected override Size DefaultSize
        { 
            // This is the unscaled size; OnResize multiplies it by MyScale in the designer.
            get { return new Size(200,200); }
        }

        /// <summary>
        /// The default fonts are shared by every instance and are never disposed here, so they must
        /// not be disposed through a property.
        /// </summary>
        private static readonly Font s_directionLabelFont = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold);

        private static readonly Font s_bearingLabelFont = new Font("Microsoft Sans Serif", 8.25F);

        private const int CompassMargin = 2;

        /// <summary>
        /// The angles and names are matched by index, and the angles must rise in order. Both the
        /// tick loop and GetDirectionString depend on this.
        /// </summary>
        private int[] m_directionAngles = new int[] { 0, 45, 90, 135, 180, 225, 270, 315 };

        private string[] m_directionNames = new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

        /// <summary>
        /// Initializes a new instance of the <see cref="Compass"/> class.
        /// </summary>
        public Compass()
        {
            // Every property starts from its default through its setter, so scaled values are
            // stored through SetScaledValue.
            ResetTickLength();
            ResetTickOffset();
            ResetTickColor();
            ResetShowTicks();
            ResetCompassPointLabelMargin();
            ResetShowCompassPointLabels();
            ResetCompassOutlineColor();
            ResetPointerColor();
            ResetPointerSize();
            ResetDirectionLabelFont();
            ResetDirectionLabelColor();
            ResetShowDirectionLabel();
            ResetBearingLabelFont();
            ResetBearingLabelColor();
            ResetShowBearingLabel();
            ResetValue();
            ResetDecimalPlaces();
            ResetShowLabel();
            ResetLabel();
            ResetCompassFillColor();
        }

        #region Overrides

        /// <summary>
        /// Paints the control.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // "NW" is measured as the representative point name when reserving room around the
            // circle. Names are later drawn in this same Font.
            SizeF compassPointLabels = e.Graphics.MeasureString("NW", this.Font);

            // The title takes space only when it is enabled and non-empty, and the same test gates
            // both the layout and the drawing.
            SizeF nameSize = (ShowLabel && !string.IsNullOrEmpty(this.Label)) ? e.Graphics.MeasureString(this.Label, this.Font) : new SizeF(0.0f, 0.0f);

            //reduce the free space by a constant amount, and we'll treat the result as the new height and width of the compass
            float usedSpace = 0;
            if (ShowLabel && !string.IsNullOrEmpty(this.Label))
            {
                //add in some space at the top for the font plus some padding, reduce the total height of the compass
                usedSpace += nameSize.Height + CompassMargin;
            }

            float tickLimit = TickLength + TickOffset;
            // The tick reach and name reach are floored at zero so that negative settings cannot
            // enlarge the circle beyond the control.
            if (tickLimit < 0) tickLimit = 0;

            float compassPointLimit = CompassPointLabelMargin + compassPointLabels.Width;
            if (compassPointLimit < 0)
                compassPointLimit = 0;

            // The circle fits the smaller of the width and the height left after the label. That
            // half-extent is then reduced by the border, the margin, the tick reach and the widest
            // point-name reach. For example, at 200x200 with no label, 100 shrinks by
            // BorderMargin, 2, 8 and (4 + width of "NW"). Nothing clamps the result, so a very
            // small control can give a zero or negative radius.
            float radius = ((this.Width < this.Height - usedSpace) ? this.Width : this.Height - usedSpace) / 2 - BorderMargin - CompassMargin - tickLimit - compassPointLimit;
            float circleLeft = (this.Width - radius * 2) / 2;
            // The circle is centred in the height left below the label space.
            float circleTop = (this.Height - radius * 2) / 2 + usedSpace / 2;

            RectangleF circle = new RectangleF(circleLeft, circleTop, radius * 2, radius * 2);
            PointF center = new PointF(circleLeft + radius, circleTop + radius);

            // The fill is painted before the ticks, outline and pointer so that all of them are
            // drawn on top of it.
            using (Brush outline = new SolidBrush(this.CompassFillColor))
            {
                e.Graphics.FillEllipse(outline, circle);
            }

            if (ShowLabel && !string.IsNullOrEmpty(this.Label))
            {
                using (Brush shadow = new SolidBrush(this.ForeColor))
                {
                    // The title is centred horizontally and sits just inside the border, above the
                    // space reserved for it.
                    e.Graphics.DrawString(this.Label, GetScaledFont(Font), shadow, (this.Width - nameSize.Width) / 2, BorderMargin + CompassMargin);
                }
            }

            // Ticks and point names sit outside the circle, so they are drawn before the outline
            // only for stacking. They do not overlap the fill.
            DrawTicks(e.Graphics, radius, center);

            using (Pen outline = new Pen(AdjustColor(CompassOutlineColor)))
            {
                e.Graphics.DrawEllipse(outline, circle);
            }

            DrawPointer(e.Graphics, circle, radius);

            DrawValueLabels(e.Graphics, circle);

            DrawBorder(e.Graphics);
        }

        /// <summary>
        /// Draws the ticks.
        /// </summary>
        /// <param name="g">The graphics object to draw on.</param>
        /// <param name="radius">The radius from the center of the compass to the outside edge.</param>
        /// <param name="center">The center of the compass.</param>
        protected void DrawTicks(Graphics g, float radius, PointF center)
        {
            float tickAfterOffset = radius + TickLength + TickOffset;
            float textAfterTick = tickAfterOffset + this.CompassPointLabelMargin;
            using (Pen line = new Pen(AdjustColor(TickColor)))
            {
                using (Brush textBrush = new SolidBrush(AdjustColor(this.ForeColor)))
                {
                    for (int i = 0; i < m_directionAngles.Length; i++)
                    {
                        // Tick angles are compass degrees, converted to screen radians with north
                        // at the top.
                        float currentRadians = GetAdjustedRadians(m_directionAngles[i]);

                        //first ticks
                        if (this.ShowTicks == true)
                        {
                            // A tick runs radially from radius + TickOffset out to radius +
                            // TickOffset + TickLength. A negative offset starts the tick inside
                            // the circle.
                            float start_x = (float)(Math.Cos(currentRadians) * (radius + this.TickOffset) + center.X);
                            float start_y = (float)(Math.Sin(currentRadians) * (radius + this.TickOffset) + center.Y);
                            float end_x = (float)(Math.Cos(currentRadians) * (tickAfterOffset) + center.X);
                            float end_y = (float)(Math.Sin(currentRadians) * (tickAfterOffset) + center.Y);

                            g.DrawLine(line, start_x, start_y, end_x, end_y);
                        }

                        //compass point labels need additional measurements
                        if (this.ShowCompassPointLabels == true)
                        {
                            string directionName = m_directionNames[i];
                            SizeF directionNameSize = g.MeasureString(directionName, this.Font);
                            // The label's centre is pushed out by half its larger side. This keeps
                            // the whole text box beyond the tick end whatever the angle. Without
                            // it, the E and W names would overlap the ticks.
                            float pointOffset = directionNameSize.Width > directionNameSize.Height ? directionNameSize.Width : directionNameSize.Height;
                            float namePoint_x = (float)(Math.Cos(currentRadians) * (textAfterTick + (pointOffset / 2)) + center.X);
                            float namePoint_y = (float)(Math.Sin(currentRadians) * (textAfterTick + (pointOffset / 2)) + center.Y);
                            //adjust for text size
                            namePoint_x -= directionNameSize.Width / 2;
                            // DrawString positions text by its top-left corner. Shifting back by
                            // half the size centres the text on the computed point.
                            namePoint_y -= directionNameSize.Height / 2;

                            g.DrawString(directionName, this.Font, textBrush, namePoint_x, namePoint_y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the pointer.
        /// </summary>
        /// <param name="g">The graphics object to draw on.</param>
        /// <param name="circle">Gets the circle.</param>
        /// <param name="radius">Gets the radius.</param>
        protected void DrawPointer(Graphics g, RectangleF circle, float radius)
        {
            float pointerSize = this.PointerSize;
            //compute the apex of the pointer by moving up the radius
            //compute the other points to be half the pointer size away along horizontal and vertical

            float horizontal = pointerSize / 2.0f;
            // This holds the square of the full pointer size and is used as the hypotenuse. With
            // the half-width as one leg, the remaining leg gives an equilateral triangle of side
            // PointerSize. For example, size 12 gives horizontal 6 and vertical sqrt(144 - 36) ≈
            // 10.39.
            float horizontalSquared = pointerSize * pointerSize;
            float horizontalSquaredHalf = horizontal * horizontal;

            //pythagorean distance
            float vertical = (float)Math.Sqrt(horizontalSquared - horizontalSquaredHalf);           

            // With no adaptor the pointer is always drawn at Value. With an adaptor it is drawn
            // only while that adaptor is online.
            bool pointerIsVisible = true;
            //if there is no channel adaptor, then there can be no data
            //if the channel adaptor is present, it needs to be online to have a Value to display
            if(this.ChannelAdaptor != null)
                pointerIsVisible = this.ChannelAdaptor.IsOnline;

            // The return comes before any transform is applied, so no transform is left on the
            // Graphics when the pointer is hidden.
            if (pointerIsVisible == false)
                return;

            PointF[] triangle = new PointF[3];
            // The apex sits on the circle edge straight up from the centre. With a rotation of 0
            // the pointer therefore shows north.
            triangle[0] = new PointF(0, -radius);
            triangle[1] = new PointF(triangle[0].X - horizontal, triangle[0].Y + vertical);
            triangle[2] = new PointF(triangle[0].X + horizontal, triangle[0].Y + vertical);

            g.TranslateTransform(circle.X + radius, circle.Y + radius);
            // GDI+ rotates in degrees, and with the y axis pointing down a positive angle turns
            // clockwise. So a Value of 90 swings the apex to the right, matching compass bearings.
            g.RotateTransform(this.Value);

            using (Brush pointer = new SolidBrush(AdjustColor(this.PointerColor)))
            {
                g.FillPolygon(pointer, triangle);
            }
            // This clears every transform on the Graphics, not just the ones applied here. The
            // value labels and border drawn after this rely on identity coordinates.
            g.ResetTransform();
        }

        /// <summary>
        /// Draws the value labels.
        /// </summary>
        /// <param name="g">The graphics object to draw on.</param>
        /// <param name="circle">The bounds containing the circle the compass is drawn in.</param>
        protected void DrawValueLabels(Graphics g, RectangleF circle)
        {
            // When both labels are off there is nothing to measure or draw, so the method leaves
            // early.
            if (this.ShowDirectionLabel == false && this.ShowBearingLabel == false)
            {
                return;
            }

            // This builds a numeric format of "0" followed by DecimalPlaces zeros after a point.
            // For example, 2 gives "0.00", and 123.456 then shows as "123.46°". Zero or a negative
            // count gives "0", which rounds to a whole degree.
            StringBuilder decimils = new StringBuilder("0");
            if (this.DecimalPlaces > 0)
            {
                //add the decimal point
                decimils.Append(".");
                for (int i = 0; i < this.DecimalPlaces; i++)
                {
                    decimils.Append("0");
                }
            }

            string directionText = GetDirectionString();
            string bearingText = this.Value.ToString(decimils.ToString()) + "°";
            //if there is a non-null adaptor that reports offline, then there is no data
            if (this.ChannelAdaptor != null)
            {
                // "No Data" replaces the number only when an adaptor exists and is offline. With
                // no adaptor the raw Value is still shown.
                if (this.ChannelAdaptor.IsOnline == false)
                {
                    bearingText = NoData;
                }
            }
            // A hidden label measures as zero, so the remaining label is centred alone. When the
            // direction label is hidden, the bearing label takes the top slot.
            SizeF directionTextSize = this.ShowDirectionLabel ? g.MeasureString(directionText, this.DirectionLabelFont) : new SizeF(0.0f, 0.0f);
            SizeF bearingTextSize = this.ShowBearingLabel ? g.MeasureString(bearingText, this.BearingLabelFont) : new SizeF(0.0f, 0.0f);
            
            // The block is as wide as the wider label and as tall as both together. It is centred
            // within the circle's bounds.
            float labelWidth = (directionTextSize.Width > bearingTextSize.Width) ? directionTextSize.Width : bearingTextSize.Width;
            float labelHeight = directionTextSize.Height + bearingTextSize.Height;
            float labelLeft = circle.Left + (circle.Width - labelWidth) / 2;
            float labelTop = circle.Top + (circle.Height - labelHeight) / 2;

            // Unlike the bearing label, the direction label needs an online adaptor. With no
            // adaptor its space is still reserved, but nothing is drawn there.
            if (this.ShowDirectionLabel && this.ChannelAdaptor != null && this.ChannelAdaptor.IsOnline)
            {
                float left = labelLeft + ((labelWidth - directionTextSize.Width) / 2);
                float top = labelTop;
                using (Brush directionBrush = new SolidBrush(this.DirectionLabelColor))
                {
                    g.DrawString(directionText, GetScaledFont(this.DirectionLabelFont), directionBrush, left, top);
                }
            }
            if (this.ShowBearingLabel)
            {
                float left = labelLeft + ((labelWidth - bearingTextSize.Width) / 2);
                // The bearing label sits directly under the direction label's measured height,
                // even when the direction text was skipped because the adaptor is offline.
                float top = labelTop + directionTextSize.Height;
                using (Brush bearingBrush = new SolidBrush(this.BearingLabelColor))
                {
                    g.DrawString(bearingText, GetScaledFont(this.BearingLabelFont), bearingBrush, left, top);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // In the designer the control always snaps back to its default size times the scale.
            // This makes it non-resizable there, and the base Resize handling is skipped.
            if (this.DesignMode)
            {
                this.Size = new Size((int)((float)this.DefaultSize.Width * this.MyScale), (int)((float)this.DefaultSize.Height * this.MyScale));
                return;
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Override to set default BackColor.
        /// </summary>
        /// <returns>The default BackColor of this object, do not use SystemColors</returns>
        public override Color GetDefaultBackColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Override to set the default ForeColor.
        /// </summary>
        /// <returns>The default ForeColor of this object, do not use SystemColors</returns>
        public override Color GetDefaultForeColor()
        {
            return Color.Black;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Length in pixels of the tick marks.
        /// </summary>
        /// <value>The length of the tick.</value>
        [Category("Tick Marks"), DisplayName("Tick Length"), Description("Length in pixels of the tick marks.")]
        public int TickLength
        {
            get { return GetScaledValue(m_tickLength); }
            set { m_tickLength = SetScaledValue(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default tick length.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDefaultTickLength()
        {
            return 8;
        }

        /// <summary>
        /// Resets the TickLength property to its default value.
        /// </summary>
        public void ResetTickLength()
        {
            this.TickLength = GetDefaultTickLength();
        }

        private int m_tickLength;

        /// <summary>
        /// Called to determine if the TickLength property should be serialized.
        /// </summary>
        /// <returns>True if the TickLength property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeTickLength()
        {
            // This is the designer serialization pattern. A property is written only when its
            // current value differs from its default, and ShouldSerialize and Reset are found by
            // name.
            return (this.TickLength == this.GetDefaultTickLength()) ? false : true;
        }

        /// <summary>
        /// Offest in pixels of the tick marks from the edge of the compass circle.
        /// </summary>
        /// <value>The tick offset.</value>
        [Category("Tick Marks"), DisplayName("Tick Offset"), Description("Offest in pixels of the tick marks from the edge of the compass circle.")]
        public int TickOffset
        {
            get { return GetScaledValue(m_tickOffset); }
            set { m_tickOffset = SetScaledValue(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default tick offset.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDefaultTickOffset()
        {
            return 0;
        }

        /// <summary>
        /// Resets the TickOffset property to its default value.
        /// </summary>
        public void ResetTickOffset()
        {
            this.TickOffset = GetDefaultTickOffset();
        }

        private int m_tickOffset;

        /// <summary>
        /// Called to determine if the TickOffset property should be serialized.
        /// </summary>
        /// <returns>True if the TickOffset property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeTickOffset()
        {
            return (this.TickOffset == this.GetDefaultTickOffset()) ? false : true;
        }

        /// <summary>
        /// Color of the tick marks.
        /// </summary>
        /// <value>The color of the tick.</value>
        [Category("Tick Marks"), DisplayName("Tick Color"), Description("Color of the tick marks.")]
        public Color TickColor
        {
            get { return m_tickColor; }
            set { m_tickColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default color of the tick.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultTickColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the TickColor property to its default value.
        /// </summary>
        public void ResetTickColor()
        {
            this.TickColor = GetDefaultTickColor();
        }

        private Color m_tickColor;

        /// <summary>
        /// Called to determine if the TickColor property should be serialized.
        /// </summary>
        /// <returns>True if the TickColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeTickColor()
        {
            return (this.TickColor == this.GetDefaultTickColor()) ? false : true;
        }

        /// <summary>
        /// Draws tick marks around the edge of the compass when true.
        /// </summary>
        /// <value><c>true</c> if [show ticks]; otherwise, <c>false</c>.</value>
        [Category("Tick Marks"), DisplayName("Show Ticks"), Description("Draws tick marks around the edge of the compass when true.")]
        public bool ShowTicks
        {
            get { return m_showTicks; }
            set { m_showTicks = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default show ticks.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultShowTicks()
        {
            return true;
        }

        /// <summary>
        /// Resets the ShowTicks property to its default value.
        /// </summary>
        public void ResetShowTicks()
        {
            this.ShowTicks = GetDefaultShowTicks();
        }

        private bool m_showTicks;

        /// <summary>
        /// Called to determine if the ShowTicks property should be serialized.
        /// </summary>
        /// <returns>True if the ShowTicks property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeShowTicks()
        {
            return (this.ShowTicks == GetDefaultShowTicks()) ? false : true;
        }

        /// <summary>
        /// Margin between compass point labels and the compass edge or tick marks.
        /// </summary>
        /// <value>The compass point label margin.</value>
        [Category("Labels"), DisplayName("Compass Point Label Margin"), Description("Margin between compass point labels and the compass edge or tick marks.")]
        public int CompassPointLabelMargin
        {
            get { return GetScaledValue(m_compassPointLabelMargin); }
            set { m_compassPointLabelMargin = SetScaledValue(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default compass point label margin.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDefaultCompassPointLabelMargin()
        {
            return 4;
        }

        /// <summary>
        /// Resets the CompassPointLabelMargin property to its default value.
        /// </summary>
        public void ResetCompassPointLabelMargin()
        {
            this.CompassPointLabelMargin = GetDefaultCompassPointLabelMargin();
        }

        int m_compassPointLabelMargin;
        /// <summary>
        /// Called to determine if the CompassPointLabelMargin property should be serialized.
        /// </summary>
        /// <returns>True if the CompassPointLabelMargin property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeCompassPointLabelMargin()
        {
            return (this.CompassPointLabelMargin == GetDefaultCompassPointLabelMargin()) ? false : true;
        }

        /// <summary>
        /// Shows compass point labels when true.
        /// </summary>
        /// <value><c>true</c> if [show compass point labels]; otherwise, <c>false</c>.</value>
        [Category("Labels"), DisplayName("Show Compass Point Labels"), Description("Shows compass point labels when true.")]
        public bool ShowCompassPointLabels
        {
            get { return m_showCompassPointLabels; }
            set { m_showCompassPointLabels = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default show compass point labels.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultShowCompassPointLabels()
        {
            return true;
        }

        /// <summary>
        /// Resets the ShowCompassPointLabels property to its default value.
        /// </summary>
        public void ResetShowCompassPointLabels()
        {
            this.ShowCompassPointLabels = GetDefaultShowCompassPointLabels();
        }

        private bool m_showCompassPointLabels;

        /// <summary>
        /// Called to determine if the ShowCompassPointLabels property should be serialized.
        /// </summary>
        /// <returns>True if the ShowCompassPointLabels property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeShowCompassPointLabels()
        {
            return (this.ShowCompassPointLabels == GetDefaultShowCompassPointLabels()) ? false : true;
        }

        /// <summary>
        /// Color of the compass circle outline.
        /// </summary>
        /// <value>The color of the compass outline.</value>
        [Category("Appearance"), DisplayName("Compass Outline Color"), Description("Color of the compass circle outline.")]
        public Color CompassOutlineColor
        {
            get { return m_compassOutlineColor; }
            // Unlike the other appearance setters, this one does not call Invalidate, so a change
            // shows on the next repaint.
            set { m_compassOutlineColor = value; }
        }

        /// <summary>
        /// Gets the default color of the compass outline.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultCompassOutlineColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the CompassOutlineColor property to its default value.
        /// </summary>
        public void ResetCompassOutlineColor()
        {
            this.CompassOutlineColor = GetDefaultCompassOutlineColor();
        }

        private Color m_compassOutlineColor;

        /// <summary>
        /// Called to determine if the CompassOutlineColor property should be serialized.
        /// </summary>
        /// <returns>True if the CompassOutlineColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeCompassOutlineColor()
        {
            return (this.CompassOutlineColor == GetDefaultCompassOutlineColor()) ? false : true;
        }

        /// <summary>
        /// Color of the compass circle.
        /// </summary>
        /// <value>The color of the compass fill.</value>
        [Category("Appearance"), DisplayName("Compass Fill Color"), Description("Color of the compass circle.")]
        public Color CompassFillColor
        {
            get { return m_compassFillColor; }
            set { m_compassFillColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default color of the compass fill.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultCompassFillColor()
        {
            return Color.Gainsboro;
        }

        /// <summary>
        /// Resets the CompassFillColor property to its default value.
        /// </summary>
        public void ResetCompassFillColor()
        {
            this.CompassFillColor = GetDefaultCompassFillColor();
        }

        private Color m_compassFillColor;

        /// <summary>
        /// Called to determine if the CompassFillColor property should be serialized.
        /// </summary>
        /// <returns>True if the CompassFillColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeCompassFillColor()
        {
            return (this.CompassFillColor == GetDefaultCompassFillColor()) ? false : true;
        }

        /// <summary>
        /// Color of the direction pointer.
        /// </summary>
        /// <value>The color of the pointer.</value>
        [Category("Appearance"), DisplayName("Pointer Color"), Description("Color of the direction pointer.")]
        public Color PointerColor
        {
            get { return m_pointerColor; }
            set { m_pointerColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default color of the pointer.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultPointerColor()
        {
            return Color.Blue;
        }

        /// <summary>
        /// Resets the PointerColor property to its default value.
        /// </summary>
        public void ResetPointerColor()
        {
            this.PointerColor = GetDefaultPointerColor();
        }

        private Color m_pointerColor;

        /// <summary>
        /// Called to determine if the PointerColor property should be serialized.
        /// </summary>
        /// <returns>True if the PointerColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializePointerColor()
        {
            return (this.PointerColor == GetDefaultPointerColor()) ? false : true;
        }

        /// <summary>
        /// Size in pixels of the direction pointer.
        /// </summary>
        /// <value>The size of the pointer.</value>
        [Category("Appearance"), DisplayName("Pointer Size"), Description("Size in pixels of the direction pointer.")]
        public int PointerSize
        {
            get { return GetScaledValue(m_pointerSize); }
            set { m_pointerSize = SetScaledValue(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default size of the pointer.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDefaultPointerSize()
        {
            return 12;
        }

        /// <summary>
        /// Resets the PointerSize property to its default value.
        /// </summary>
        public void ResetPointerSize()
        {
            this.PointerSize = GetDefaultPointerSize();
        }

        private int m_pointerSize;

        /// <summary>
        /// Called to determine if the PointerSize property should be serialized.
        /// </summary>
        /// <returns>True if the PointerSize property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializePointerSize()
        {
            return (this.PointerSize == GetDefaultPointerSize()) ? false : true;
        }

        /// <summary>
        /// Font used for the direction label.
        /// </summary>
        /// <value>The direction label font.</value>
        [Category("Labels"), DisplayName("Direction Label Font"), Description("Font used for the direction label.")]
        public Font DirectionLabelFont
        {
            get { return GetScaledFont(m_directionLabelFont); }
            set { m_directionLabelFont = SetScaledFont(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default direction label font.
        /// </summary>
        /// <returns></returns>
        public virtual Font GetDefaultDirectionLabelFont()
        {
            return s_directionLabelFont;
        }

        /// <summary>
        /// Resets the DirectionLabelFont property to its default value.
        /// </summary>
        public void ResetDirectionLabelFont()
        {
            this.DirectionLabelFont = GetDefaultDirectionLabelFont();
        }

        private Font m_directionLabelFont;

        /// <summary>
        /// Called to determine if the DirectionLabelFont property should be serialized.
        /// </summary>
        /// <returns>True if the DirectionLabelFont property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeDirectionLabelFont()
        {
            // The getter returns a scaled font, so this comparison depends on how GetScaledFont
            // returns the font relative to the shared default instance.
            return (this.DirectionLabelFont == GetDefaultDirectionLabelFont()) ? false : true;
        }

        /// <summary>
        /// Color of the direction label.
        /// </summary>
        /// <value>The color of the direction label.</value>
        [Category("Labels"), DisplayName("Direction Label Color"), Description("Color of the direction label.")]
        public Color DirectionLabelColor
        {
            get { return m_directionLabelColor; }
            set { m_directionLabelColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default color of the direction label.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultDirectionLabelColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the DirectionLabelColor property to its default value.
        /// </summary>
        public void ResetDirectionLabelColor()
        {
            this.DirectionLabelColor = GetDefaultDirectionLabelColor();
        }

        private Color m_directionLabelColor;

        /// <summary>
        /// Called to determine if the DirectionLabelColor property should be serialized.
        /// </summary>
        /// <returns>True if the DirectionLabelColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeDirectionLabelColor()
        {
            return (this.DirectionLabelColor == GetDefaultDirectionLabelColor()) ? false : true;
        }

        /// <summary>
        /// Shows a label indicating the direction of the compass.
        /// </summary>
        /// <value><c>true</c> if [show direction label]; otherwise, <c>false</c>.</value>
        [Category("Labels"), DisplayName("Show Direction Label"), Description("Shows a label indicating the direction of the compass.")]
        public bool ShowDirectionLabel
        {
            get { return m_showDirectionLabel; }
            set { m_showDirectionLabel = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default show direction label.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultShowDirectionLabel()
        {
            return true;
        }

        /// <summary>
        /// Resets the ShowDirectionLabel property to its default value.
        /// </summary>
        public void ResetShowDirectionLabel()
        {
            this.ShowDirectionLabel = GetDefaultShowDirectionLabel();
        }

        private bool m_showDirectionLabel;

        /// <summary>
        /// Called to determine if the ShowDirectionLabel property should be serialized.
        /// </summary>
        /// <returns>True if the ShowDirectionLabel property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeShowDirectionLabel()
        {
            return (this.ShowDirectionLabel == GetDefaultShowDirectionLabel()) ? false : true;
        }

        /// <summary>
        /// Font used for the bearing label.
        /// </summary>
        /// <value>The bearing label font.</value>
        [Category("Labels"), DisplayName("Bearing Label Font"), Description("Font used for the bearing label.")]
        public Font BearingLabelFont
        {
            get { return GetScaledFont(m_bearingLabelFont); }
            set { m_bearingLabelFont = SetScaledFont(value); Invalidate(); }
        }

        /// <summary>
        /// Gets the default bearing label font.
        /// </summary>
        /// <returns></returns>
        public virtual Font GetDefaultBearingLabelFont()
        {
            return s_bearingLabelFont;
        }

        /// <summary>
        /// Resets the BearingLabelFont property to its default value.
        /// </summary>
        public void ResetBearingLabelFont()
        {
            this.BearingLabelFont = GetDefaultBearingLabelFont();
        }

        private Font m_bearingLabelFont;

        /// <summary>
        /// Called to determine if the BearingLabelFont property should be serialized.
        /// </summary>
        /// <returns>True if the BearingLabelFont property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeBearingLabelFont()
        {
            return (this.BearingLabelFont == GetDefaultBearingLabelFont()) ? false : true;
        }

        /// <summary>
        /// Color of the bearing label.
        /// </summary>
        /// <value>The color of the bearing label.</value>
        [Category("Labels"), DisplayName("Bearing Label Color"), Description("Color of the bearing label.")]
        public Color BearingLabelColor
        {
            get { return m_bearingLabelColor; }
            set { m_bearingLabelColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default color of the bearing label.
        /// </summary>
        /// <returns></returns>
        public virtual Color GetDefaultBearingLabelColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the BearingLabelColor property to its default value.
        /// </summary>
        public void ResetBearingLabelColor()
        {
            this.BearingLabelColor = GetDefaultBearingLabelColor();
        }

        private Color m_bearingLabelColor;

        /// <summary>
        /// Called to determine if the BearingLabelColor property should be serialized.
        /// </summary>
        /// <returns>True if the BearingLabelColor property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeBearingLabelColor()
        {
            return (this.BearingLabelColor == GetDefaultBearingLabelColor()) ? false : true;
        }

        /// <summary>
        /// Shows a label indicating the bearing (in degrees) of the compass.
        /// </summary>
        /// <value><c>true</c> if [show bearing label]; otherwise, <c>false</c>.</value>
        [Category("Labels"), DisplayName("Show Bearing Label"), Description("Shows a label indicating the bearing (in degrees) of the compass.")]
        public bool ShowBearingLabel
        {
            get { return m_showBearingLabel; }
            set { m_showBearingLabel = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default show bearing label.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultShowBearingLabel()
        {
            return true;
        }

        /// <summary>
        /// Resets the ShowBearingLabel property to its default value.
        /// </summary>
        public void ResetShowBearingLabel()
        {
            this.ShowBearingLabel = GetDefaultShowBearingLabel();
        }

        private bool m_showBearingLabel;

        /// <summary>
        /// Called to determine if the ShowBearingLabel property should be serialized.
        /// </summary>
        /// <returns>True if the ShowBearingLabel property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeShowBearingLabel()
        {
            return (this.ShowBearingLabel == GetDefaultShowBearingLabel()) ? false : true;
        }

        /// <summary>
        /// Current value displayed by the control.
        /// </summary>
        /// <value>The value.</value>
        [Category("Meter"), Description("Current value displayed by the control.")]
        public virtual float Value
        {
            get { return m_value; }
            // C# float remainder keeps the sign of the dividend. So 370 becomes 10 and 360 becomes
            // 0, but -30 stays -30. Negative bearings therefore survive and are drawn and
            // formatted as negative.
            set { m_value = value % 360.0f; Invalidate(); }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <returns></returns>
        public virtual float GetDefaultValue()
        {
            return 0.0f;
        }

        /// <summary>
        /// Resets the Value property to its default value.
        /// </summary>
        public void ResetValue()
        {
            this.Value = GetDefaultValue();
        }

        private float m_value;

        /// <summary>
        /// Called to determine if the Value property should be serialized.  Returns false since it should not be included at runtime.
        /// </summary>
        /// <returns>False.</returns>
        public bool ShouldSerializeValue()
        {
            // The bearing is live data, so it is never written into designer code.
            return false;
        }

        /// <summary>
        /// Channel label describing this compass.  This is read-only if the Automatically Set Related Properties is true.
        /// </summary>
        /// <value>The label.</value>
        [Category("Labels"), DisplayName("Compass Label"), Description("Channel label describing this compass.  This is read-only if the Automatically Set Related Properties is true.")]
        [ReadOnly(false)]
        public virtual string Label
        {
            get { return m_label; }
            set
            {
                m_label = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default label.
        /// </summary>
        /// <returns></returns>
        public virtual string GetDefaultLabel()
        {
            return "";
        }

        /// <summary>
        /// Resets the Label property to its default value.
        /// </summary>
        public void ResetLabel()
        {
            this.Label = GetDefaultLabel();
        }

        private string m_label;

        /// <summary>
        /// Called to determine if the Label property should be serialized.
        /// </summary>
        /// <returns>True if the Label property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeLabel()
        {
            // The label is compared with the empty default, so only a non-empty label is
            // persisted.
            return this.Label != GetDefaultLabel();
        }

        /// <summary>
        /// Show the label for this compass when true.
        /// </summary>
        /// <value><c>true</c> if [show label]; otherwise, <c>false</c>.</value>
        [Category("Labels"), DisplayName("Show Compass Label"), Description("Shows the label for this compass when true.")]
        public virtual bool ShowLabel
        {
            get { return m_showLabel; }
            set { m_showLabel = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default show label.
        /// </summary>
        /// <returns></returns>
        public virtual bool GetDefaultShowLabel()
        {
            return true;
        }

        /// <summary>
        /// Resets the ShowLabel property to its default value.
        /// </summary>
        public void ResetShowLabel()
        {
            this.ShowLabel = GetDefaultShowLabel();
        }

        private bool m_showLabel;

        /// <summary>
        /// Called to determine if the ShowLabel property should be serialized.
        /// </summary>
        /// <returns>True if the ShowLabel property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeShowLabel()
        {
            return (this.ShowLabel == GetDefaultShowLabel()) ? false : true;
        }

        /// <summary>
        /// Number of decimal places shown for the bearing.
        /// </summary>
        /// <value>The decimal places.</value>
        [Category("Meter"), DisplayName("Decimal Places"), Description("Number of decimal places shown for the bearing.")]
        public virtual int DecimalPlaces
        {
            get { return m_decimalPlaces; }
            // Values of zero or less show whole degrees and no decimal point.
            set { m_decimalPlaces = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default decimal places.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDefaultDecimalPlaces()
        {
            return 1;
        }

        /// <summary>
        /// Resets the DecimalPlaces property to its default value.
        /// </summary>
        public void ResetDecimalPlaces()
        {
            this.DecimalPlaces = GetDefaultDecimalPlaces();
        }

        private int m_decimalPlaces;

        /// <summary>
        /// Called to determine if the DecimalPlaces property should be serialized.
        /// </summary>
        /// <returns>True if the DecimalPlaces property value has changed from its default value, otherwise false.</returns>
        public bool ShouldSerializeDecimalPlaces()
        {
            return (this.DecimalPlaces == GetDefaultDecimalPlaces()) ? false : true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsConnected
        {
            get
            {
                // The control counts as connected only when the base agrees and an adaptor is
                // present and online.
                return base.IsConnected 
                    && this.ChannelAdaptor != null
                    && this.ChannelAdaptor.IsOnline;
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Gets the adjusted radians for a compass direction's actual angle
        /// </summary>
        /// <param name="degrees">The degrees.</param>
        /// <returns></returns>
        protected static float GetAdjustedRadians(float degrees)
        {
            // Zero radians points along +x, which is east. Subtracting 90 turns compass 0 (north)
            // to the top of the circle. Because screen y grows downward, increasing bearings then
            // run clockwise.
            degrees = degrees - 90.0f;
            // The conversion is delegated so that every meter shares one degrees-to-radians rule.
            return AngularMeter.ConvertToRadians(degrees);
        }

        private string GetDirectionString()
        {
            string direction = "";
            for (int i = 0; i < m_directionAngles.Length; i++)
            {
                // Each entry owns the arc from its own angle up to the next entry's angle, and the
                // last entry's arc ends at 360. Within an arc, a value below the midpoint takes
                // this entry's name and a value at or above it takes the next name. For example,
                // 30 lies in the 0–45 arc with midpoint 22.5, so it reads "NE". Likewise, 340 lies
                // in the 315–360 arc with midpoint 337.5, so it wraps round to "N".
                float currentDegrees = i < m_directionAngles.Length - 1 ? m_directionAngles[i + 1] : 360.0f;
                float segmentSize = (currentDegrees - m_directionAngles[i]) / 2 + m_directionAngles[i];
                // Negative values are below 45 and below 22.5, so they always read "N". The empty
                // result is returned only when no arc matches, which needs a value of 360 or more.
                if (this.Value < currentDegrees)
                {
                    if (this.Value < segmentSize)
                    {
                        direction = m_directionNames[i];
                    }
                    else
                    {
                        // The last arc has no next entry, so a value of 337.5 or more falls back
                        // to the first name and reads as north.
                        direction = i < m_directionNames.Length - 1 ? m_directionNames[i + 1] : m_directionNames[0];
                    }
                    break;
                }
            }
            return direction;
        }
        #endregion

        #region Adaptor properties and logic
        //virtual properties for adapter support
        /// <summary>
        /// Assigns a specific meter to this control.
        /// </summary>
        /// <value>The channel adaptor.</value>
        [Category("Meter"), DisplayName("Channel Adaptor"), DefaultValue((String)null), Description("Assigns a specific meter to this control.")]
        public virtual MeterChannelAdaptor ChannelAdaptor
        {
            get
            {
                return m_adaptor;
            }
            set
            {
                // The handlers are detached from the old adaptor before the swap. Otherwise it
                // would keep driving this control, and re-assigning the same adaptor would attach
                // duplicate handlers.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= new EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged -= new EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged -= new EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged -= new EventHandler(m_adaptor_SourceAppearanceChanged);
                }
                m_adaptor = value;
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += new EventHandler(m_adaptor_BindingChanged);
                    m_adaptor.DataChanged += new EventHandler(m_adaptor_DataChanged);
                    m_adaptor.ConnectionStateChanged += new EventHandler(m_adaptor_ConnectionStateChanged);
                    m_adaptor.SourceAppearanceChanged += new EventHandler(m_adaptor_SourceAppearanceChanged);
                }
                // Resolving and repainting happen even when the new adaptor is null, so the label
                // is recomputed and the view is redrawn without data.
                ResolveAdaptor();
                this.InvalidateEx();
            }
        }

        /// <summary>
        /// Set to true to automatically assign parameters from the channel adaptor to the related properties.
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatically set related properties]; otherwise, <c>false</c>.
        /// </value>
        [Category("Meter"), DisplayName("Automatically Set Related Properties"), DefaultValue(false), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties.")]
        public bool AutomaticallySetRelatedProperties
        {
            get
            {
                // With no adaptor the setting always reads false. Setting it does nothing, because
                // the flag is stored on the adaptor.
                if (m_adaptor != null)
                    return m_adaptor.AutoSetProperties;
                return false;
            }
            set
            {
                if (m_adaptor != null)
                {
                    m_adaptor.AutoSetProperties = value;
                    ResolveAdaptor();
                    this.InvalidateEx();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.ComponentModel.ISupportInitialize.EndInit" /> event.
        /// </summary>
        protected override void OnEndInit()
        {
            float scale = this.MyScale;
            // Resolution runs only after the base EndInit, so the adaptor sees the finished
            // control.
            base.OnEndInit();
            ResolveAdaptor();
        }

        /// <summary>
        /// Scales the control according to the specified values.
        /// </summary>
        /// <param name="factor">The height and width ratio by which to scale the control.</param>
        /// <param name="specified">A bitwise combination of the <see cref="T:System.Windows.Forms.BoundsSpecified" /> values.</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The factor is read before the base call, and the raw unscaled fields are multiplied
            // by it. The results then pass back through the scaling setters.
            float factorWidth = factor.Width;
            base.ScaleControl(factor, specified);
            // The integer cast truncates, so repeated scaling can drift. For example, 12 × 1.25 =
            // 15, but 15 × 0.8 = 12 only because the product is exact.
            this.PointerSize = (int)(m_pointerSize * factorWidth);
            this.CompassPointLabelMargin = (int)(m_compassPointLabelMargin * factorWidth);
            this.TickLength = (int)(m_tickLength * factorWidth);
            this.TickOffset = (int)(m_tickOffset * factorWidth);
            // The fonts are rescaled with the inverse factor passed to the base helper, unlike the
            // pixel sizes above, which use the factor directly.
            this.DirectionLabelFont = base.GetScaledFont(true, m_directionLabelFont, 1/factorWidth);
            this.BearingLabelFont = base.GetScaledFont(true, m_bearingLabelFont, 1 / factorWidth);
        }

        /// <summary>
        /// Resolves the adaptor.
        /// </summary>
        protected virtual void ResolveAdaptor()
        {
            // Resolving is skipped while the control is still initializing. OnEndInit calls it
            // again once all designer-set properties are in place.
            if (m_adaptor != null && !this.IsInitializing)
            {
                m_adaptor.Resolve(this);
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!this.IsInitializing)
                SetAutomaticProperties(false);
        }

        /// <summary>
        /// Handles the DataChanged event of the m_adaptor_ control.
        /// Update the value text with the new value, and update the display value.
        /// </summary>
        protected virtual void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            // This check comes before any Invoke, because marshalling onto a disposed control
            // throws.
            if (this.IsDisposed || this.Disposing)
                return;

            // Adaptor events may arrive on another thread. The call is re-posted to the UI thread
            // with BeginInvoke and the current invocation returns, so the handling below always
            // runs on the control's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.m_adaptor_DataChanged), new object[] { sender, e });
                return;
            }

            // If there is a form, and the form is closed, do not call any of the methods.
            if (this.IsHandleCreated && this.FindForm() != null && this.FindForm().IsHandleCreated)
            {
                if (m_adaptor != null)
                    this.Value = m_adaptor.Value;
            }
            else
            {
                // Writing the field directly skips the setter. The value is stored without the
                // modulo-360 wrap and without a repaint.
                if (m_adaptor != null)
                    m_value = m_adaptor.Value;
            }
        }

        /// <summary>
        /// Handles the ConnectionStateChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.m_adaptor_ConnectionStateChanged), new object[] { sender, e });
                return;
            }

            // Losing the connection snaps the bearing back to 0 before listeners hear of the state
            // change.
            if(m_adaptor != null && m_adaptor.IsConnected == false)
            {
                this.Value = 0;
            }
            this.OnConnectionStateChanged();
        }

        /// <summary>
        /// Handles the BindingChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            // A binding change needs full resolution, because the adaptor may now point at a
            // different channel.
            ResolveAdaptor();
        }

        /// <summary>
        /// Handles the SourceAppearanceChanged event of the m_adaptor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            // A change in the source's appearance re-applies only the automatic properties,
            // without resolving the adaptor again.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }

        /// <summary>
        /// Sets the automatic properties.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        protected override void SetAutomaticProperties(bool b)
        {
            base.SetAutomaticProperties(b);
            //defaults
            if (this.ChannelAdaptor != null)
            {
                // The label is filled from the meter name. Whether it is applied depends on
                // AutomaticallySetRelatedProperties.
                SetAutomaticProperty("Label", this.ChannelAdaptor.MeterName, this.AutomaticallySetRelatedProperties);
            }
            else
            {
                // With no adaptor, null is offered for the label; OnPaint treats it as empty.
                SetAutomaticProperty("Label", null, this.AutomaticallySetRelatedProperties);
            }
        }

        private MeterChannelAdaptor m_adaptor;
        #endregion
    }
}
