using System;
using System.Drawing;

namespace UnknownProcessor.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Mixes in amount (0..1) of other: 0 keeps the color, 1 gives other.
        /// </summary>
        public static Color Blend(this Color color, Color other, double amount)
        {
            amount = Math.Max(0, Math.Min(1, amount));
            int Mix(int a, int b) => (int)Math.Round(a + (b - a) * amount);
            return Color.FromArgb(Mix(color.A, other.A), Mix(color.R, other.R), Mix(color.G, other.G), Mix(color.B, other.B));
        }

        /// <summary>
        /// Black or white, whichever reads better on the color.
        /// </summary>
        public static Color ContrastColor(this Color color)
        {
            var luminance = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            return luminance > 0.5 ? Color.Black : Color.White;
        }
    }
}
