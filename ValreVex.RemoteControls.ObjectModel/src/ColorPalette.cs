using System.Drawing;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The colour table a unit indexes with one stored byte (ARC Plus colour parameters, ARC Solo
    /// channel colours over Redis). The sources hold no table of their own: this one is the sixteen
    /// standard named colours in their usual order, which holds the channel colours the code
    /// uses by default (red, yellow, lime).
    /// </summary>
    public static class ColorPalette
    {
        /// <summary>
        /// The colours by index. An index past the end throws.
        /// </summary>
        public static readonly Color[] Colors =
        {
            Color.Black, Color.Maroon, Color.Green, Color.Olive,
            Color.Navy, Color.Purple, Color.Teal, Color.Silver,
            Color.Gray, Color.Red, Color.Lime, Color.Yellow,
            Color.Blue, Color.Fuchsia, Color.Aqua, Color.White
        };

        /// <summary>
        /// The index of the colour in the table; a colour the table lacks gets the nearest one's.
        /// </summary>
        public static byte FindColorIndex(Color color)
        {
            return FindClosestColorIndex(color);
        }

        /// <summary>
        /// The index of the table colour nearest to the given one by red, green and blue (alpha is
        /// not stored); the lower index wins a tie.
        /// </summary>
        public static byte FindClosestColorIndex(Color color)
        {
            int best = 0;
            int bestDistance = int.MaxValue;
            for (int i = 0; i < Colors.Length; i++)
            {
                int r = Colors[i].R - color.R;
                int g = Colors[i].G - color.G;
                int b = Colors[i].B - color.B;
                int distance = r * r + g * g + b * b;
                if (distance < bestDistance)
                {
                    best = i;
                    bestDistance = distance;
                }
            }
            return (byte)best;
        }
    }
}
