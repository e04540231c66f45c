/*
 * Wraps the given pattern settings in an auto-union settings view model, which becomes the
 * dialog's data context. The OK button closes the dialog with a true result, and disposing the
 * view disposes that view model.
 */
namespace HealthMonitor.View.AutoUnionOscills
{
    using System;
    using System.Windows;
    using ViewModel;
    using AutoUnionOscilCore.Model;

    /// <summary>
    /// Логика взаимодействия для AutoUnionOscillSettingsView.xaml
    /// </summary>
    public partial class AutoUnionOscillSettingsView : IDisposable
    {
        public AutoUnionSettingsViewModel ViewModel;
        public AutoUnionOscillSettingsView(PatternSettings viewModel)
        {
            InitializeComponent();
            ViewModel = new AutoUnionSettingsViewModel(viewModel);
            DataContext = ViewModel;
        }
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Closing with true is what lets the caller in MainViewModel store the patterns
            // rebuilt by UpdatePatterns.
            DialogResult = true;
        }
        public new void Dispose()
        {
            ViewModel.Dispose();
        }
    }
}
