using System;
using System.Drawing;

namespace ThemeBuilder.Utilities
{
    /// <summary>
    /// Hue, saturation and lightness filter applied to a style's images and colours. The HSL
    /// dialog sets the amounts; ExecuteFilter and ConvertRGB shift each colour by them, while
    /// Colored2MonoChrome and RGB2Monochrome colourize: every colour takes the set hue and
    /// saturation and keeps its own lightness.
    /// </summary>
    internal static class ImageProcessing
    {
        /// <summary>Hue shift in degrees, -180 to 180.</summary>
        internal static int Hue = 0;
        /// <summary>Saturation change in percent, -100 to 100.</summary>
        internal static int Saturation = 0;
        /// <summary>Lightness change in percent, -100 to 100.</summary>
        internal static int Lightness = 0;

        internal static Image ExecuteFilter(Image image)
        {
            return Filter(image, false);
        }

        internal static Image Colored2MonoChrome(Image image)
        {
            return Filter(image, true);
        }

        /// <summary>
        /// Returns the shifted colour as {R, G, B}.
        /// </summary>
        internal static double[] ConvertRGB(int r, int g, int b)
        {
            double h, s, l;
            RGB2HSL(r, g, b, out h, out s, out l);
            h = (h + Hue / 360.0 + 1.0) % 1.0;
            s = Clamp(s + s * Saturation / 100.0);
            l = AdjustLightness(l);
            return HSL2RGB(h, s, l);
        }

        /// <summary>
        /// Returns the colourized colour as {R, G, B}.
        /// </summary>
        internal static double[] RGB2Monochrome(int r, int g, int b)
        {
            double h, s, l;
            RGB2HSL(r, g, b, out h, out s, out l);
            h = ((Hue + 360) % 360) / 360.0;
            s = Clamp((Saturation + 100) / 200.0);
            l = AdjustLightness(l);
            return HSL2RGB(h, s, l);
        }

        private static Image Filter(Image image, bool colorize)
        {
            Bitmap source = new Bitmap(image);
            Bitmap result = new Bitmap(source.Width, source.Height);
            for (int y = 0; y < source.Height; y++)
            {
                for (int x = 0; x < source.Width; x++)
                {
                    Color c = source.GetPixel(x, y);
                    double[] rgb = colorize ? RGB2Monochrome(c.R, c.G, c.B) : ConvertRGB(c.R, c.G, c.B);
                    result.SetPixel(x, y, Color.FromArgb(c.A, (int)rgb[0], (int)rgb[1], (int)rgb[2]));
                }
            }
            source.Dispose();
            return result;
        }

        private static double AdjustLightness(double l)
        {
            return Lightness < 0 ? l * (1 + Lightness / 100.0) : l + (1 - l) * Lightness / 100.0;
        }

        private static double Clamp(double v)
        {
            return Math.Max(0, Math.Min(1, v));
        }

        private static void RGB2HSL(int r, int g, int b, out double h, out double s, out double l)
        {
            double rd = r / 255.0, gd = g / 255.0, bd = b / 255.0;
            double max = Math.Max(rd, Math.Max(gd, bd));
            double min = Math.Min(rd, Math.Min(gd, bd));
            l = (max + min) / 2;
            h = 0;
            s = 0;
            if (max == min)
                return;
            double d = max - min;
            s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
            if (max == rd)
                h = (gd - bd) / d + (gd < bd ? 6 : 0);
            else if (max == gd)
                h = (bd - rd) / d + 2;
            else
                h = (rd - gd) / d + 4;
            h /= 6;
        }

        private static double[] HSL2RGB(double h, double s, double l)
        {
            if (s == 0)
                return new double[] { Math.Round(l * 255), Math.Round(l * 255), Math.Round(l * 255) };
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            double p = 2 * l - q;
            return new double[] {
                Math.Round(Hue2RGB(p, q, h + 1.0 / 3) * 255),
                Math.Round(Hue2RGB(p, q, h) * 255),
                Math.Round(Hue2RGB(p, q, h - 1.0 / 3) * 255) };
        }

        private static double Hue2RGB(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 0.5) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}
