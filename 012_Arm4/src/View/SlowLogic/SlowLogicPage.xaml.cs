/*
 * Sets up the SlowLogicValuesList grid with interface and journal register columns from the
 * current configuration, and attaches clipboard handling once the page loads.
 */
using System.Windows;
using System.Windows.Controls;
using Arm4.View.Settings;

namespace Arm4.View.SlowLogic;

/// <summary>
/// Логика взаимодействия для SlowLogicPage.xaml
/// </summary>
public partial class SlowLogicPage : UserControl
{
    public SlowLogicPage()
    {
        InitializeComponent();

        // The columns are added after InitializeComponent because the grid field exists only once
        // the XAML has been loaded.
        RegColumn.AddRegInterfaceColumnToDataGrid(SlowLogicValuesList, MainViewModel.T200Static.Config);
        RegColumn.AddRegJournalsColumnToDataGrid(SlowLogicValuesList, MainViewModel.T200Static.Config);
    }

    private void SlowLogicPage_OnLoaded(object sender, RoutedEventArgs e)
    {
        ClipboardRadGridViewSettings.Attach(SlowLogicValuesList);
    }
}
