/*
 * Renders scheme elements into a white GDI+ bitmap and then converts a window of it into a 1-bit
 * WPF bitmap. Each element is placed by its rotation and position, painted through
 * GDIMnemoSchemeElementPainter, and the transform is reset before the next one. Pixels in the
 * window starting at (left, top) are thresholded on brightness and packed eight to a byte.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Linq;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    /// <summary>
    /// Предоставляет операции для отображения вида элементов схемы
    /// </summary>
    public static class MnemoSchemeBmpPainter
    {
        /// <summary>
        /// Создает растровое изображение схемы
        /// </summary>
        public static BitmapSource GetSchemeBlackAndWhiteBitmap(IEnumerable<MnemoSchemeElement> schemeElements, int left, int top, int width, int height)
        {
            // The canvas is widened by left and taller by top, so the whole window starting at
            // (left, top) lies inside it.
            using (Bitmap drawnBmp = new Bitmap(width+left, height+top))
            {
                using (var g = Graphics.FromImage(drawnBmp))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.Clear(System.Drawing.Color.White);

                    // A Graphics made from a bitmap starts at identity. This copy brings it back
                    // after each element, so placements never accumulate.
                    var matrix = g.Transform;

                    //недорисованные сегменты кнопок не отображаем и не находим в растровом месте
                    foreach (var schemeElement in schemeElements.Where(schemeElement => !(schemeElement is DialogElement)))
                    {
                        if (schemeElement.RotationAngle != 0)
                        {
                            g.TranslateTransform(-(float)schemeElement.Width / 2f, -(float)schemeElement.Height / 2f, MatrixOrder.Append);
                            g.RotateTransform((float)schemeElement.RotationAngle, MatrixOrder.Append);
                            g.TranslateTransform(schemeElement.Width / 2f, schemeElement.Height / 2f, MatrixOrder.Append);
                        }
                        g.TranslateTransform((float)schemeElement.X, (float)schemeElement.Y, MatrixOrder.Append);
                        

                        // Breaker and Truck elements are painted in state 2, and every other
                        // element in state 0.
                        schemeElement
                        .Paint(new GDIMnemoSchemeElementPainter(g), schemeElement is BreakerElement ||
                                                                    schemeElement is Truck ? 2 : 0);
                        g.Transform = matrix;

                    }

                    var bitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.BlackWhite, BitmapPalettes.BlackAndWhite);
                    // Ширина строки картинки в байтах;
                    var strideInBytes = (width * bitmap.Format.BitsPerPixel + 7) / 8;
                    var maxY = top + height;
                    var pixelsInBytes = new byte[strideInBytes * maxY];
                    int prevY = 0;
                    // Source rows top to maxY-1 become output rows 0 to height-1, because prevY
                    // starts at zero and grows by one stride per row.
                    for (int y = top; y < maxY; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // A pixel brighter than 0.6 sets its bit, filling from the most
                            // significant bit: x = 9 lands in byte 1 at bit 7 - 1 = 6. Darker
                            // pixels stay 0.
                            if (drawnBmp.GetPixel(left + x, y).GetBrightness() > 0.6)
                                pixelsInBytes[prevY + x / 8] |= (byte)(1 << 7 - x % 8);
                        }
                        prevY += strideInBytes;
                    }

                    bitmap.WritePixels(new Int32Rect(0, 0, width, height), pixelsInBytes, strideInBytes, 0);

                    return bitmap;
                }
            }
        }
    }
}
