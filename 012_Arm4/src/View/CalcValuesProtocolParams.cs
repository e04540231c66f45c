/*
 * Code-behind for a grid of calculated values. The constructor attaches multi-cell editing and
 * double parsing to CalcValuesList. Clipboard support is attached on Loaded, once the DataContext
 * can be checked, and only for a PageViewModelBase whose HasClipboard is true.
 */
using Arm4.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for CalcValuesProtocolParams.xaml
    /// </summary>
    public partial class CalcValuesProtocolParams : UserControl
    {
        public CalcValuesProtocolParams()
        {
            InitializeComponent();
            MultipleEdit.Attach(CalcValuesList);
            ParseDoubleRadGridViewEdit.Attach(CalcValuesList);
        }

        private void CalcValuesProtocolParams_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PageViewModelBase param && param.HasClipboard)
                ClipboardRadGridViewSettings.Attach(CalcValuesList);
        }
    }
}
