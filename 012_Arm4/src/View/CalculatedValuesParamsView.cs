/*
 * Code-behind that gives CalcValuesList multi-cell editing and double parsing at construction.
 * Clipboard handling is added on Loaded, only when the DataContext is a PageViewModelBase whose
 * HasClipboard is true.
 */
using System.Windows;
using System.Windows.Controls;
using Arm4.ViewModel;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for CalculatedValuesParamsView.xaml
    /// </summary>
    public partial class CalculatedValuesParamsView
    {
        public CalculatedValuesParamsView()
        {
            InitializeComponent();

            MultipleEdit.Attach(CalcValuesList);	    	
            ParseDoubleRadGridViewEdit.Attach(CalcValuesList);
        }

        private void CalculatedValuesParamsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is PageViewModelBase param && param.HasClipboard)
                ClipboardRadGridViewSettings.Attach(CalcValuesList);
        }
    }
}
