using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// A simple group of colors.
    /// </summary>
    public class QuadColorData : CustomViewComponentBaseData
    {
        /// <summary>
        /// The color to use for the left box.
        /// </summary>
        public Color LeftColor { get; set; }

        /// <summary>
        /// The color to use for the right box.
        /// </summary>
        public Color RightColor { get; set; }

        /// <summary>
        /// The color to use when all channels are good.
        /// </summary>
        public Color GoodColor { get; set; }

        /// <summary>
        /// The color to use when some channels are not connected.
        /// </summary>
        public Color UnconnectedColor { get; set; }

        /// <summary>
        /// The font for the caption.
        /// </summary>
        public virtual Font CaptionFont { get; set; }

        /// <summary>
        /// The font for the boxes.
        /// </summary>
        public virtual Font BoxFont { get; set; }

        /// <summary>
        /// Creates a new QuadColorData.
        /// </summary>
        public QuadColorData()
        {
        }
    }

    /// <summary>
    /// A simple group of colors.
    /// </summary>
    public abstract class QuadColor : CustomViewComponentBase,INonParentControl
    {
        // cache the system default font
        private static readonly Font s_defaultFont = new Font("Microsoft Sans Serif", 8.25f);

        private Color m_LeftColor;
        private Color m_RightColor;
        private Color m_GoodColor;
        private Color m_UnconnectedColor;

        // font
        protected System.Drawing.Font m_captionFont;
        protected System.Drawing.Font m_BoxFont;

        /// <summary>
        /// sets the component into design-time mode
        /// </summary>
        protected abstract void SetDesignMode(bool b);

        /// <summary>
        /// Resizes the fonts of the boxes.
        /// </summary>
        protected abstract void RefreshFonts();

        /// <summary>
        /// Resizes the boxes.
        /// </summary>
        protected abstract void SetBoxSizes();

        /// <summary>
        /// Formats the boxes.
        /// </summary>
        protected abstract void FormatBoxes();

        /// <summary>
        /// Creates a new QuadColorGroup.
        /// </summary>
        public QuadColor()
            : base()
        {
            // fill in defaults for colors
            ResetLeftColor();
            // Each reset goes through its property setter, so FormatBoxes runs here during
            // construction, before any parent has been assigned.
            ResetRightColor();
            ResetGoodColor();
            ResetUnconnectedColor();

            // fonts
            ResetBoxFont();
            // The font resets write the fields directly, so RefreshFonts is not called from the
            // constructor; the first font refresh happens when a parent is assigned.
            ResetCaptionFont();

            // control parent
            //
            this.ParentChanged += new System.EventHandler(this.QuadColorGroup_ParentChanged);
        }

        /// <summary>
        /// called when the control's parent changes
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event info</param>
        protected virtual void QuadColorGroup_ParentChanged(object sender, EventArgs e)
        {
            // set the design mode
            //
            SetDesignMode(this.DesignMode);

            // setup child controls
            //
            RefreshFonts();
            // Fonts are refreshed before the boxes are formatted and sized, so that the formatting
            // and sizing steps see the current font.
            FormatBoxes();
            SetBoxSizes();
            // InvalidateEx is used here, as in the other layout changes, rather than the plain
            // Invalidate used by the color setters.
            InvalidateEx();
        }

        #region properties

        /// <summary>
        /// The lefthand box color of the QuadColorGroup.
        /// </summary>
        [Category("Colors")]
        [Description("The color to use for the left box.")]
        [DisplayName("Left Color")]
        public Color LeftColor
        {
            get { return m_LeftColor; }
            set
            {
                // The field is stored before FormatBoxes runs so that the boxes are formatted with
                // the new color.
                m_LeftColor = value;
                FormatBoxes();
                Invalidate();
            }
        }
        /// <summary>
        /// gets default left color
        /// </summary>
        /// <returns>the default left color</returns>
        public virtual Color GetDefaultLeftColor() { return System.Drawing.Color.Red; }
        /// <summary>
        /// resets left color to the default
        /// </summary>
        public virtual void ResetLeftColor() { LeftColor = GetDefaultLeftColor(); }
        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeLeftColor() { return LeftColor != GetDefaultLeftColor(); }

        /// <summary>
        /// The righthand box color of the QuadColorGroup.
        /// </summary>
        [Category("Colors")]
        [Description("The color to use for the right box.")]
        [DisplayName("Right Color")]
        public Color RightColor
        {
            get { return m_RightColor; }
            set
            {
                m_RightColor = value;
                FormatBoxes();
                Invalidate();
            }
        }
        /// <summary>
        /// gets default right color
        /// </summary>
        /// <returns>the default right color</returns>
        public virtual Color GetDefaultRightColor() { return System.Drawing.Color.Yellow; }
        /// <summary>
        /// resets right color to the default
        /// </summary>
        public virtual void ResetRightColor() { RightColor = GetDefaultRightColor(); }
        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeRightColor() { return RightColor != GetDefaultRightColor(); }

        /// <summary>
        /// The color to use when all channels are connected.
        /// </summary>
        [Category("Colors")]
        [Description("The color to use for all connected.")]
        [DisplayName("All Connected Color")]
        public Color GoodColor
        {
            get { return m_GoodColor; }
            set
            {
                m_GoodColor = value;
                FormatBoxes();
                Invalidate();
            }
        }
        /// <summary>
        /// gets default color to use when all channels are connected.
        /// </summary>
        /// <returns>the default color to use when all channels are connected.</returns>
        public virtual Color GetDefaultGoodColor() { return System.Drawing.Color.Lime; }
        /// <summary>
        /// resets the color to use when all channels are connected to the default.
        /// </summary>
        public virtual void ResetGoodColor() { GoodColor = GetDefaultGoodColor(); }

        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeGoodColor() { return GoodColor != GetDefaultGoodColor(); }

        /// <summary>
        /// The color to use for disconnected sites.
        /// </summary>
        [Category("Colors")]
        [Description("The color to use for disconnected sites.")]
        [DisplayName("Disconnected Color")]
        public Color UnconnectedColor
        {
            get { return m_UnconnectedColor; }
            set
            {
                m_UnconnectedColor = value;
                FormatBoxes();
                Invalidate();
            }
        }
        /// <summary>
        /// gets default color to use for disconnected sites.
        /// </summary>
        /// <returns>the default color to use for disconnected sites.</returns>
        public virtual Color GetDefaultUnconnectedColor() { return System.Drawing.Color.Gray; }
        /// <summary>
        /// resets the color to use for disconnected sites to the default.
        /// </summary>
        public virtual void ResetUnconnectedColor() { UnconnectedColor = GetDefaultUnconnectedColor(); }

        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeUnconnectedColor() { return UnconnectedColor != GetDefaultUnconnectedColor(); }

        /// <summary>
        /// The caption font of the group.
        /// </summary>
        [Category("Appearance")]
        [Description("The font for the caption.")]
        [DisplayName("Caption Font")]
        public virtual System.Drawing.Font CaptionFont
        {
            get
            {
                // The getter returns the font passed through GetScaledFont rather than the stored
                // field itself.
                return GetScaledFont(m_captionFont);
            }
            set
            {
                // A null value is not rejected here, unlike BoxFont; whatever SetScaledFont
                // returns for null is stored.
                m_captionFont = SetScaledFont(value);
                RefreshFonts();
                InvalidateEx();
            }
        }
        /// <summary>
        /// gets default caption font
        /// </summary>
        /// <returns>the default caption font</returns>
        public virtual System.Drawing.Font GetDefaultCaptionFont() { return s_defaultFont; }
        /// <summary>
        /// resets caption font to the default
        /// </summary>
        public virtual void ResetCaptionFont() { m_captionFont = GetDefaultCaptionFont(); }
        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeCaptionFont() { return m_captionFont != GetDefaultCaptionFont(); }

        /// <summary>
        /// The font of the boxes of the group.
        /// </summary>
        [Category("Appearance")]
        [Description("The font for the boxes.")]
        [DisplayName("Box Font")]
        public virtual System.Drawing.Font BoxFont
        {
            get
            {
                return GetScaledFont(m_BoxFont);
            }
            set
            {
                // A null font is ignored, so the stored box font keeps its previous value and no
                // refresh happens.
                if (value == null)
                {
                    return;
                }
                // The value is passed through SetScaledFont before it is stored, so the getter
                // returns it scaled through GetScaledFont.
                m_BoxFont = SetScaledFont(value);
                RefreshFonts();
                InvalidateEx();
            }
        }
        /// <summary>
        /// gets default box font
        /// </summary>
        /// <returns>the default box font</returns>
        public virtual System.Drawing.Font GetDefaultBoxFont() { return s_defaultFont; }
        /// <summary>
        /// resets box font to the default
        /// </summary>
        public virtual void ResetBoxFont() { m_BoxFont = GetDefaultBoxFont(); }
        /// <summary>
        /// determines if value should be serialized
        /// </summary>
        /// <returns>true if serialization is needed, false if not</returns>
        public virtual bool ShouldSerializeBoxFont() { return m_BoxFont != GetDefaultBoxFont(); }

        public override float MyScale
        {
            get
            {
                return base.MyScale;
            }

            set
            {
                // After a scale change the fonts are refreshed first, then the boxes are formatted
                // and sized, in the same order used when the parent changes.
                base.MyScale = value;
                RefreshFonts();
                FormatBoxes();
                SetBoxSizes();
                InvalidateEx();
            }
        }

        #endregion

        /// <summary>
        /// A resize reformats and resizes the boxes but leaves the fonts alone; only a scale change
        /// or a font change calls RefreshFonts.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // reformat the controls
            FormatBoxes();
            SetBoxSizes();
            InvalidateEx();
        }

        /// <summary>
        /// Passes click events from children controls to the parent.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event info</param>
        protected void child_Click(object sender, EventArgs e)
        {
            // pass click event to our own OnClick logic
            OnClick(e);
        }

        /// <summary>
        /// Returning false keeps the base scaling from resizing the child boxes; SetBoxSizes lays
        /// them out itself.
        /// </summary>
        protected override bool ScaleChildren
        {
            get
            {
                return false;
            }
        }
    }
}
