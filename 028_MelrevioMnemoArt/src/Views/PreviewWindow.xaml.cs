/*
 * Shows an image decoded from a memory stream as the fill of a rectangle sized to that image.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Melrevio.MnemoArt.Views
{
    /// <summary>
    /// Interaction logic for PreviewWindow.xaml
    /// </summary>
    public partial class PreviewWindow : Window
    {
        public PreviewWindow()
        {
            InitializeComponent();
        }

        public void LoadImage(MemoryStream ms)
        {
            BitmapImage image = new BitmapImage();
            // Rewinds so decoding starts at the first byte, wherever the stream was left. OnLoad
            // decodes fully during EndInit, so the stream is not read afterwards.
            ms.Seek(0, SeekOrigin.Begin);
            image.BeginInit();
            image.StreamSource = ms;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            rectImage.Width = image.Width;
            rectImage.Height = image.Height;
            var br = new ImageBrush(image);
            rectImage.Fill = br;
        }
    }
}
