/*
 * Code-behind for the protection on/off grid. PList gets multiple-row editing at construction, and
 * clipboard support on load when the DataContext reports HasClipboard.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Представление включения и отключения защит.
    /// </summary>
    public partial class ProtectsOnOffView : UserControl
    {
        public ProtectsOnOffView()
        {
            InitializeComponent();
            MultipleEdit.Attach(PList);
        }

        private void ProtectsOnOffView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PageViewModelBase;
            // A DataContext that is not a PageViewModelBase leaves clipboard support off.
            if (viewModel != null && viewModel.HasClipboard) ClipboardRadGridViewSettings.Attach(PList);
        }
    }
}
