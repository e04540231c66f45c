/*
 * Dialog for editing incoming GOOSE input names. It builds its view model from the current config
 * and reports OK or cancel through DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Arm4.View
{
    public partial class InGooseEditBlockCircuitsDialog : Window
    {
        public InGooseEditBlockCircuitsDialogViewModel ViewModel;

        public InGooseEditBlockCircuitsDialog()
        {
            InitializeComponent();
            // Both dimensions are scaled, so a width of 400 at scale 1.25 becomes 500.
            this.Width = this.Width * BaseUserSettings.Instance.MainScale;
            this.Height = this.Height * BaseUserSettings.Instance.MainScale;

            ViewModel = new InGooseEditBlockCircuitsDialogViewModel(MainViewModel.T200Static.Config);
            DataContext = ViewModel;

            ClipboardRadGridViewSettings.Attach(CircuitsGrid);
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
