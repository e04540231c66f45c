/*
 * Code-behind for the data set emulation page. It attaches CollapseMenu and MultipleEdit to the
 * signal grid and forwards each button click to the view model. The view model is cast from
 * DataContext, so DataContext must hold a DataSetEmulationViewModel before any handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для DataSetEmulationView.xaml
    /// </summary>
    public partial class DataSetEmulationView
    {
        private DataSetEmulationViewModel ViewModel { get { return (DataSetEmulationViewModel)DataContext; } }
        public DataSetEmulationView()
        {
            InitializeComponent();
            CollapseMenu.Attach(SignalsList);
            MultipleEdit.Attach(SignalsList);
        }

        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Check-box cells are committed as soon as they enter edit mode, so a toggled value
            // reaches the bound row without a separate commit step.
            if (e.Column is GridViewCheckBoxColumn)
                ((RadGridView)sender).CommitEdit();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // Two buttons share this handler: SetBtn sets every enabled signal, and any other
            // sender clears them.
            ViewModel.Reset(sender == SetBtn);
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Start();
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Stop();
        }

        private void ButtonOffEmulation_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.OffEmulation();
        }
    }
}
