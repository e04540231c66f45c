using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
    /// <summary>
    /// Пользовательское изображение
    /// </summary>
    [Serializable]
    public class UserFigure : Figure, IDisposable
    {
        /// <summary>
        /// The last scaled copy is owned here and disposed on the next resize or on Dispose, so a
        /// caller must not keep it past either.
        /// </summary>
        private UserFigure _resizedFigure;
        /// <summary>
        /// Пользовательское изображение
        /// </summary>
        public Image UserImage { get; private set; }

        /// <summary>
        /// Конструктор пользовательской графики по умолчанию
        /// </summary>
        public UserFigure()
        {
            UserImage = new Bitmap(50, 80);
        }

        /// <summary>
        /// Конструктор пользовательской графики, 
        /// загрузка изображения из файла <paramref name="fileName"/>
        /// </summary>
        public UserFigure(String fileName)
        {
            // An empty or null file name gives a blank 50×80 bitmap instead of an error.
            UserImage = String.IsNullOrEmpty(fileName) ? new Bitmap(50, 80) : LoadImageFromFile(fileName);
        }

        private static Image LoadImageFromFile(String fileName)
        {
            Image originalImage;
            Bitmap currentImage;
            try
            {
                // The file is read fully into memory, so the file is not kept open once the image
                // is loaded.
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(fileName)))
                using (originalImage = Image.FromStream(stream))
                    // Copied into a new Bitmap while the stream is still open, so the result no
                    // longer depends on the stream once it is closed.
                    currentImage = new Bitmap(originalImage);
            }
            catch (Exception)
            {
                // Any read or decode failure falls back to the same blank 50×80 bitmap.
                return new Bitmap(50, 80);
            }

            return currentImage;
        }

        /// <summary>
        /// Конструктор пользовательского изображения из 
        /// существующего
        /// </summary>
        public UserFigure(Image image)
        {
            // A copy is taken, so the caller keeps ownership of the passed image.
            UserImage = new Bitmap(image);
        }

        /// <summary>
        /// Прямоугольник графики
        /// </summary>
        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                return new System.Drawing.Rectangle(0, 0, UserImage.Width, UserImage.Height);
            }
        }

        /// <summary>
        /// Рисование пользовательской графики
        /// </summary>
        public override void Paint(IFigurePainter painter)
        {
            painter.Paint(this);
        }

        /// <summary>
        /// Получить масштабированную версию пользовательской графики
        /// </summary>
        public override Figure GetResized(PointF resizeFactor)
        {
            // Casting truncates toward zero, e.g. width 50 times 0.03 gives 1.5 and then 1.
            Int32 newWidth = (Int32)(UserImage.Width * resizeFactor.X);
            Int32 newHeight = (Int32)(UserImage.Height * resizeFactor.Y);
            // A factor that shrinks a side to zero returns this figure unscaled, since a zero-size
            // Bitmap cannot be created.
            if (newWidth == 0 || newHeight == 0)
                return this;
            Bitmap resizedImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(resizedImage))
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(UserImage, new System.Drawing.Rectangle(0, 0, newWidth, newHeight));
            }

            // Disposing the previous copy invalidates any figure returned by an earlier call.
            _resizedFigure?.Dispose();
            _resizedFigure = new UserFigure(resizedImage);

            // The constructor copies the bitmap, so the temporary one can be released.
            resizedImage.Dispose();

            return _resizedFigure;
        }

        public void Dispose()
        {
            UserImage.Dispose();

            _resizedFigure?.Dispose();
        }
    }
}
