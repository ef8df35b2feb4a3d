using System;
using System.Drawing;


namespace ValreVex.AutoPilot.Reports
{
    /// <summary>
    /// Stores font settings for serialization.
    /// </summary>
    [Serializable]
    public class FontSettings
    {
        /// <summary>
        /// Gets or sets the family name of the font.
        /// </summary>
        /// <value>The family name of the font.</value>
        /// 
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the size (in points) of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        /// 
        public float Size { get; set; }

        /// <summary>
        /// Gets or sets the style of the font.
        /// </summary>
        /// <value>The font style.</value>
        /// 
        public FontStyle Style { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSettings"/> class.
        /// </summary>
        /// 
        public FontSettings() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSettings"/> class.
        /// </summary>
        /// <param name="name">The family name of the font.</param>
        /// <param name="size">The em-size of the font.</param>
        /// 
        public FontSettings(string name, float size)
            : this(name, size, FontStyle.Regular) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSettings"/> class.
        /// </summary>
        /// <param name="name">The family name of the font.</param>
        /// <param name="size">The em-size of the font.</param>
        /// <param name="style">A combination of the <see cref="T:System.Drawing.FontStyle"></see> enumeration values that specify the style information of the font.</param>
        /// 
        public FontSettings(string name, float size, FontStyle style)
        {
            // No validation happens here; an empty name or non-positive size only fails later,
            // when CreateFont builds the Font.
            Name = name;
            Size = size;
            Style = style;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSettings"/> class.
        /// </summary>
        /// 
        public FontSettings(Font font)
            : this(font.Name, font.Size, font.Style) { }

        /// <summary>
        /// Creates a new <see cref="T:System.Drawing.Font"/> that has the family name, size,
        /// and style of this <see cref="FontSettings"/> object.
        /// </summary>
        /// 
        public Font CreateFont()
        {
            // Each call returns a new Font that the caller owns and must dispose. Font substitutes
            // a default family if Name is not installed, and throws for a size of zero or less.
            return new Font(Name, Size, Style);
        }


        #region -- System.Object Overrides --

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// 
        public override string ToString() { return string.Format("{0}, {1}, {2}", Name, Size, Style); }

        #endregion
    }
}
