/*
 * Converts sizes given for 96 DPI, and in two overloads for a base font size, into screen pixels,
 * and measures strings back in 96 DPI units. Scaling reads the DPI from a Graphics for the whole
 * screen and returns the value unchanged if anything throws.
 */
using System;
using System.Drawing;

namespace Melrevio.Common
{
    public static class DpiScale
    {
        public static int GetScaledSize(this int value)
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    // At 144 DPI, 100 becomes 100 * 144 / 96 = 150; the cast truncates.
                    return (int)(value * g.DpiX / 96);
                }
            }
            catch (Exception)
            {
                return value;
            }
        }

        public static int GetScaledSize(this int value, Font font)
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    // Also scales by font.Size / 8.25: at 96 DPI a 9.75 font turns 100 into 100 *
                    // 9.75 / 8.25 = 118 after truncation.
                    return (int)(value * font.Size / 8.25f * g.DpiX / 96);
                }
            }
            catch (Exception)
            {
                return value;
            }
        }

        public static int GetScaledSize(this int value, Font font, float baseFontSize)
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return (int)(value * font.Size / baseFontSize * g.DpiX / 96);
                }
            }
            catch (Exception)
            {
                return value;
            }
        }

        public static SizeF GetStringSizeWithoutScale(Graphics g, string s, Font f)
        {

            if (g == null)
            {
                // Without a Graphics, TextRenderer measures the text and one pixel is added to
                // each side; this result is not scaled back to 96 DPI.
                Size tsz = System.Windows.Forms.TextRenderer.MeasureText(s, f);
                SizeF sz = new SizeF(tsz.Width + 1, tsz.Height + 1);
                return sz;
            }

            try
            {
                SizeF sz = g.MeasureString(s, f);

                // Divides out the DPI, so a width of 150 at 120 DPI becomes 120; any exception
                // gives an empty size.
                sz.Width *= 96 / g.DpiX;
                sz.Height *= 96 / g.DpiY;
                return sz;
            }
            catch
            {
                return new SizeF(0, 0);
            }

        }
    }

}
