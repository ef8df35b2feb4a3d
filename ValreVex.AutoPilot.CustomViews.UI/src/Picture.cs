/*
 * Shows an image by hosting a WinForms PictureBox over the control and forwarding BackColor, Image
 * and SizeMode to it, and stores the image in JSON through a custom converter. The constructor
 * adds the picture box as the first child, then listens for further children and moves each one
 * into the picture box. ScaleChildrenControls later resizes those children by the viewport scaling
 * factor. Every paint and every SizeMode change runs HandleAutoSize, which keeps the picture box
 * and the control sized to each other, and the picture box's own Paint event draws the border. A
 * click on the picture box is re-raised as the control's Click.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Newtonsoft.Json;
using System.IO;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <exclude />
    public class PictureData : TransparentControlBaseData {
        /// <exclude />
        [JsonConverterAttribute(typeof(CustomImageConverter))]
        public virtual Image Image { get; set; }

        /// <exclude />
        public virtual PictureBoxSizeMode SizeMode { get; set; }
    }

    /// <summary>
    /// Picture based control designed to draw an image.
    /// </summary>
    [HideProperty("AntiAliased")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    [CategorizedToolboxItem("General")]
    [HideProperty("AutoSetProperties")]
    [ToolboxBitmap(typeof(Picture), "ToolboxIcons.Picture.ico")]
    [ToolboxName("Picture")]
    public class Picture : TransparentControlBase, INonScalingCustomViewControl {
        /// <summary>
        /// Created by the field initializer, so the forwarding properties can use it as soon as the
        /// constructor resets them.
        /// </summary>
        private PictureBox m_pictureBox = new PictureBox();

        /// <exclude />
        protected override Size DefaultSize => new Size(100, 100);

        /// <exclude />
        public override CVBorderStyle GetDefaultBorderStyle() {
            return CVBorderStyle.None;
        }

        /// <inheritdoc/>
        public override Color BackColor {
            // The background colour is stored on the picture box rather than the control, since
            // the picture box paints over the control's area.
            get => m_pictureBox.BackColor;

            set {
                m_pictureBox.BackColor = value;
                Invalidate();
            }
        }

        /// <inheritdoc/>
        public override Color GetDefaultBackColor() {
            return SystemColors.Control;
        }

        /// <inheritdoc/>
        public override void ResetBackColor() {
            BackColor = GetDefaultBackColor();
        }

        /// <inheritdoc/>
        public override bool ShouldSerializeBackColor() {
            return (BackColor != GetDefaultBackColor());
        }

        #region Image

        /// <summary>
        /// Gets or sets an <see cref="Image"/> that the <see cref="Picture"/> control contains.
        /// </summary>
        [
            Category("Appearance"),
            Description("The image displayed by the control.")
        ]
        public virtual Image Image {
            get => m_pictureBox.Image;

            set {
                // CheckImageDimensions runs before the image is assigned, including for the null
                // that ResetImage passes.
                CheckImageDimensions(value);

                // An ArgumentException from assigning the picture box image is swallowed, so the
                // setter does not throw it and still invalidates.
                try {
                    m_pictureBox.Image = value;
                } catch (ArgumentException) { }

                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="Image"/> value.
        /// </summary>
        public virtual Image GetDefaultImage() {
            return null;
        }

        /// <summary>
        /// Resets the <see cref="Image"/> property to the default value.
        /// </summary>
        public virtual void ResetImage() {
            Image = GetDefaultImage();
        }

        /// <exclude />
        public virtual bool ShouldSerializeImage() {
            // This is a reference comparison with null, so any non-null image is serialized.
            return (Image != GetDefaultImage());
        }

        #endregion

        #region SizeMode

        /// <summary>
        /// Gets or sets the <see cref="PictureBoxSizeMode"/> to shape the image within the picture box in conjunction with a <see cref="Picture"/>.
        /// </summary>
        [
            Category("Appearance"),
            Description("Determines how the image is sized inside of the control."),
            DisplayName("Size Mode")
        ]
        public virtual PictureBoxSizeMode SizeMode {
            get => m_pictureBox.SizeMode;

            set {
                m_pictureBox.SizeMode = value;
                // Switching into or out of AutoSize changes which side takes its size from the
                // other, so sizes are recomputed at once rather than on the next paint.
                HandleAutoSize();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="SizeMode"/> value.
        /// </summary>
        public virtual PictureBoxSizeMode GetDefaultSizeMode() {
            return PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        /// Resets the <see cref="SizeMode"/> property to the default value.
        /// </summary>
        public virtual void ResetSizeMode() {
            SizeMode = GetDefaultSizeMode();
        }

        /// <exclude />
        public virtual bool ShouldSerializeSizeMode() {
            return (SizeMode != GetDefaultSizeMode());
        }

        #endregion

        /// <summary>
        /// Initializes a new <see cref="Picture"/> instance.
        /// </summary>
        public Picture() {
            // Added before ControlAdded is subscribed, so this first child never reaches
            // M_pictureBox_ControlAdded and always sits at index 0.
            Controls.Add(m_pictureBox);
            m_pictureBox.Location = new Point(0, 0);
            // The initial size matches the control; HandleAutoSize later adjusts it for the border
            // and the size mode.
            m_pictureBox.Size = Size;

            m_pictureBox.Click += m_pictureBox_Click;
            m_pictureBox.Paint += pictureBox_Paint;
            ControlAdded += M_pictureBox_ControlAdded;

            // The border style is set before the resets, so the HandleAutoSize call triggered by
            // ResetSizeMode sees it.
            BorderStyle = GetDefaultBorderStyle();
            ResetBackColor();
            ResetImage();
            ResetSizeMode();
        }

        private void M_pictureBox_ControlAdded(object sender, ControlEventArgs e) {
            // With the picture box at index 0, a count of 2 means a new control has just been
            // added beside it; any other count is left alone.
            if (Controls.Count != 2) {
                return;
            }

            // Setting Parent removes the control from this control's collection, so the count
            // drops back to 1 and the next added control is moved the same way.
            Controls[1].Parent = m_pictureBox;
        }

        #region INonScalingCustomViewControl implementation

        /// <exclude />
        public void ScaleChildrenControls() {
            // Only controls inside the picture box are scaled. Each size and location is
            // multiplied by the viewport factor and truncated, e.g. factor 1.5 turns a 40x20
            // control at (10,10) into 60x30 at (15,15).
            foreach (Control item in m_pictureBox.Controls) {
                Size size = item.Size;
                Point location = item.Location;

                var scalingFactor = GetViewPortScalingFactor();
                size = new Size((int)(size.Width * scalingFactor), (int)(size.Height * scalingFactor));
                location = new Point((int)(location.X * scalingFactor), (int)(location.Y * scalingFactor));

                item.Size = size;
                item.Location = location;
            }
        }

        /// <exclude />
        protected override bool ScaleChildren => false;

        #endregion

        #region Paint Functions

        /// <exclude />
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // Re-run on every paint so the picture box follows any change to the control size or
            // border style made since the last layout.
            HandleAutoSize();
        }

        /// <exclude />
        protected override void InvalidateEx() {
            // The picture box is invalidated too, since it paints separately from the control
            // beneath it.
            m_pictureBox.Invalidate();
            base.InvalidateEx();
        }

        /// <exclude />
        protected void HandleAutoSize() {
            // In AutoSize mode the control takes the picture box's size, the reverse of the other
            // modes, and no border inset is applied.
            if (SizeMode == PictureBoxSizeMode.AutoSize) {
                Size = m_pictureBox.Size;
                return;
            }

            // Without a border, the picture box is sized to fill the control; its location is not
            // changed here.
            if (BorderStyle == CVBorderStyle.None) {
                m_pictureBox.Size = Size;
                return;
            }

            // With a border, the picture box is inset by BorderMargin on every side, e.g. a
            // 100x100 control with a margin of 2 gives a 96x96 box at (2,2).
            m_pictureBox.Location = new Point(BorderMargin, BorderMargin);
            m_pictureBox.Size = new Size(Size.Width - (BorderMargin * 2), Size.Height - (BorderMargin * 2));
            m_pictureBox.Margin = new Padding(0);
            Margin = new Padding(0);
        }

        private void m_pictureBox_Click(object sender, EventArgs e) {
            OnClick(e);
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e) {
            // The border is drawn with the picture box's graphics over its full client rectangle,
            // because the picture box sits where the control itself would draw.
            DrawBorder(new Rectangle(0, 0, m_pictureBox.Width, m_pictureBox.Height), e.Graphics);
        }

        #endregion
    }
    
    /// <summary>
    /// Stores images in JSON as Base64 text. Writing converts a Bitmap or Metafile to bytes through
    /// ImageConverter, and Json.NET writes a byte array as a Base64 string. Reading decodes that
    /// string back into an image.
    /// </summary>
    internal class CustomImageConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType == typeof(Image);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // The token is taken as a string, and Convert.FromBase64String throws on text that is
            // not valid Base64.
            var imgBase64Decoded = Convert.FromBase64String((string)reader.Value);
            var image = Image.FromStream(new MemoryStream(imgBase64Decoded) { Position = 0 });
            return (Bitmap)image;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // The exact runtime type is compared, so types derived from Bitmap or Metafile do not
            // match either check.
            if (value.GetType() == typeof(Bitmap)) {
                Bitmap bitmap = (Bitmap)value;
                ImageConverter converter = new ImageConverter();
                writer.WriteValue((byte[])converter.ConvertTo(bitmap, typeof(byte[])));
            } else if (value.GetType() == typeof(Metafile)) {
                Metafile metafile = (Metafile)value;
                ImageConverter converter = new ImageConverter();
                writer.WriteValue((byte[])converter.ConvertTo(metafile, typeof(byte[])));
            }
        }

        /// <summary>
        /// Maps a bitmap's RawFormat onto a standard ImageFormat by equality, checking nine formats
        /// in turn and returning Wmf when none match.
        /// </summary>
        public static System.Drawing.Imaging.ImageFormat GetImageFormat(Bitmap bitmap) {
            var format = bitmap.RawFormat;

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) {
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp)) {
                return System.Drawing.Imaging.ImageFormat.Bmp;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Png)) {
                return System.Drawing.Imaging.ImageFormat.Png;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Emf)) {
                return System.Drawing.Imaging.ImageFormat.Emf;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Exif)) {
                return System.Drawing.Imaging.ImageFormat.Exif;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif)) {
                return System.Drawing.Imaging.ImageFormat.Gif;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Icon)) {
                return System.Drawing.Imaging.ImageFormat.Icon;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp)) {
                return System.Drawing.Imaging.ImageFormat.MemoryBmp;
            }

            if (format.Equals(System.Drawing.Imaging.ImageFormat.Tiff)) {
                return System.Drawing.Imaging.ImageFormat.Tiff;
            }

            return System.Drawing.Imaging.ImageFormat.Wmf;
        }
    }
}
