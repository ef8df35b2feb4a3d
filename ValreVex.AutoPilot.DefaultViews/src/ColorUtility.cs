using System.Drawing;

namespace ValreVex.Core.UI
{
    /// <summary>
    /// Colour helpers for text drawn on coloured backgrounds.
    /// </summary>
    public static class ColorUtility
    {
        /// <summary>
        /// Black for a light background, white for a dark one, so text reads on it. The
        /// brightness weighs red, green and blue by 0.299, 0.587 and 0.114.
        /// </summary>
        public static Color GetForegroundColor(Color backgroundColor)
        {
            double brightness = (0.299 * backgroundColor.R) + (0.587 * backgroundColor.G) + (0.114 * backgroundColor.B);
            return brightness >= 128 ? Color.Black : Color.White;
        }
    }
}
