/*
 * Main window code-behind: it creates the view model, links the editor to the toolbox and shows a
 * scheme preview on a hyperlink click.
 */
namespace Melrevio.MnemoArt.Views
{
    using System.Windows;

    using Melrevio.MnemoArt.ViewModels;

    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView
    {
        public MainView()
        {
            this.InitializeComponent();
            this.DataContext = new MainViewModel();
            // This must follow InitializeComponent, which creates both named controls.
            this.mnemoSchemeEditor.MnemoSchemeToolBox = this.mnemoSchemeToolBox;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Each click renders a fresh preview bitmap and replaces the image source.
            this.previewImage.Source = this.mnemoSchemeEditor.GetMnemoSchemePreviewBitmap();
        }
    }
}
