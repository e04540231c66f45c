/*
 * Dialog window that lists switches with a checkbox column for picking which ones to reset. Its
 * size is multiplied by the user scale setting. Pressing OK asks for a password before the dialog
 * closes with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using Arm4.ViewModel;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для SwitchResetView.xaml
    /// </summary>
    public partial class SwitchResetView : Window
    {
        public SwitchResetView()
        {
            InitializeComponent();
            ClipboardRadGridViewSettings.AttachCorrectionHeaderCheckboxColumn(Switchs);
            // Scaling runs after InitializeComponent, so it multiplies the size set in XAML: at
            // scale 1.5, a width of 400 becomes 600.
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            // If the password request fails, the dialog stays open and DialogResult is left unset.
            if (!MainViewModel.T200Static.RequestCheckPassword(Cfg.Properties.Resources.SwitchReset)) return;
            DialogResult = true;
        }

        private void Switchs_OnPreparedCellForEdit(object sender, Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs e)
        {
            // The edit is committed as soon as a checkbox cell is prepared for editing, so the
            // toggled value reaches the bound item without leaving the cell.
            if (e.Column is Telerik.Windows.Controls.GridViewCheckBoxColumn)
                ((Telerik.Windows.Controls.RadGridView)sender).CommitEdit();
        }
    }
}
