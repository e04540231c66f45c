/*
 * Builds a WPF dialog in code whose grid lists the view model's ParamsModel rows. The name column
 * is read-only, and the value column is editable and checked through the row's data-error
 * reporting. Rows cannot be added or removed. OK is also the default button for Enter; it sets
 * DialogResult to true, which closes a window shown with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melrevio.CZGWpfPresentation.ViewModels.Protocols;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Dialog that edits the address-type parameters of a variable: one row per parameter, its
    /// name and value; OK closes it with true.
    /// </summary>
    public class ProtocolParamsEditor : Window
    {
        public ProtocolParamsEditor(IProtocolParamsViewModel viewModel)
        {
            Title = Properties.Resources.ProtocolParamsEditorTitle;
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DataContext = viewModel;

            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false, ItemsSource = viewModel.ParamsModel };
            grid.Columns.Add(new DataGridTextColumn { Binding = new Binding("Name"), IsReadOnly = true });
            // ValidatesOnDataErrors shows the errors the row object reports for Value, and the
            // star width gives this column the remaining space.
            grid.Columns.Add(new DataGridTextColumn { Binding = new Binding("Value") { ValidatesOnDataErrors = true }, Width = new DataGridLength(1, DataGridLengthUnitType.Star) });

            var ok = new Button { Content = Properties.Resources.ProtocolParamsEditor_OK, IsDefault = true, Width = 80, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (sender, e) => DialogResult = true;

            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(grid);
            Content = panel;
        }
    }
}
