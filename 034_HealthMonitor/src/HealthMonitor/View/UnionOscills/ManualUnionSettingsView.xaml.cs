/*
 * Uses the caller's view model instance as both its public ViewModel and its data context, so the
 * caller reads results such as DlgResult from it.
 */
namespace HealthMonitor.View.UnionOscills
{
    using System.Windows;
    using ViewModel;

    /// <summary>
    /// Логика взаимодействия для ManualUnionSettingsView.xaml
    /// </summary>
    public partial class ManualUnionSettingsView
    {
        public ManualUnionComtradeOscillsViewModel ViewModel;
        public ManualUnionSettingsView(ManualUnionComtradeOscillsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = ViewModel = viewModel;
        }
    }
}
