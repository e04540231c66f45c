/*
 * A modal window for the outputs, bound directly to the OffMatrixPageViewModel it is given, so
 * changes made in it need no copying back.
 */
namespace Arm4.View
{
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// OffMatrixOutputsView.xaml
    /// </summary>
    public partial class OffMatrixOutputsView : Window
    {
        /// <summary>
        /// ссылка модель представления
        /// </summary>
        private OffMatrixPageViewModel ViewModel => (OffMatrixPageViewModel) this.DataContext;
        
        internal OffMatrixOutputsView(OffMatrixPageViewModel model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            // A true DialogResult is what ShowDialog hands back to the caller as acceptance.
            this.DialogResult = true;
            this.Close();
        }

    }
}
