/*
 * Code-behind for the registrator group grid: once the XAML is built it adds per-interface and
 * per-journal columns to CalcValuesList from the current config, and it attaches clipboard
 * settings when the view has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for RegistratorGroupView.xaml
    /// </summary>
    public partial class RegistratorGroupView
    {
        public RegistratorGroupView()
        {
            InitializeComponent();
            // This has to run after InitializeComponent, because that call assigns the
            // CalcValuesList field.
            RegColumn.AddRegInterfaceColumnToDataGrid(CalcValuesList, MainViewModel.T200Static.Config);
            RegColumn.AddRegJournalsColumnToDataGrid(CalcValuesList, MainViewModel.T200Static.Config);
        }
        
        private void RegistratorGroupView_OnLoaded(object sender, RoutedEventArgs e)
        {
            ClipboardRadGridViewSettings.Attach(CalcValuesList);
        }
    }
}
