/*
 * Code-behind for the analog inputs grid. It makes a row the view model's base vector on
 * right-click or when that row's toggle button is checked, and turns TextBlock cells into plain
 * text during export. It also exports the grid to Excel, with or without the user Z data depending
 * on a check box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Arm4.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for AnalogInputsPage.xaml
    /// </summary>
    public partial class AnalogInputsPage : UserControl
    {
        /// <summary>
        /// Casts DataContext on every call, so it throws InvalidCastException if the page is bound
        /// to any other type.
        /// </summary>
        private AnalogInputsPageViewModel ViewModel { get { return (AnalogInputsPageViewModel)DataContext; } }

        public AnalogInputsPage()
        {
            InitializeComponent();
        }

        private void SignalsList_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stops unless the click selected a row; the selected AnalogInputViewModel then
            // becomes the base vector.
            if (!ControlUtils.SelectOnClick(e)) return;
            AnalogInputViewModel row;
            if ((row = SignalsList.SelectedItem as AnalogInputViewModel) != null)
                ViewModel.BaseVector = row;
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            AnalogInputViewModel row;
            // The row comes from the toggle button's own DataContext, not from the grid selection.
            if ((row = (sender as Control).DataContext as AnalogInputViewModel) != null)
                ViewModel.BaseVector = row;
        }

        /// <summary>
        /// Event handler to allow solutions about color for export 
        /// </summary>
        private void SignalsList_OnElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
        {
            // Only values of exact type TextBlock are replaced, so the document gets their text
            // instead of the control object.
            if (e.Value != null && e.Value.GetType() == typeof(TextBlock))
                e.Value = (e.Value as TextBlock).Text;
        }

        /// <summary>
        /// Export exel with or without Z
        /// </summary>
        private void ExportExcelClick(object sender, RoutedEventArgs e)
        {
            // Switching on the nullable IsChecked: false exports the grid alone, true also passes
            // the user Z items, and an indeterminate box exports nothing. Both exports exclude the
            // color column and are queued at ContextIdle priority, after pending dispatcher work.
            const bool one = true;
            switch (ZCheckBox.IsChecked)
            {
                case false:
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        /*Call if false - Z is not visible*/
                        var op = new GridViewDocumentExportOptions
                        {
                            ExcludedColumns = { ColorColumn },
                            ShowColumnHeaders = true,
                            AutoFitColumnsWidth = true
                        };
                        UtilityExports.ExportGridViewDataToExcel(SignalsList, op);
                    }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    break;
                case one:
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        /*Call if true - Z is visible*/
                        var op = new GridViewDocumentExportOptions
                        {
                            ExcludedColumns = { ColorColumn },
                            ShowColumnHeaders = true,
                            AutoFitColumnsWidth = true
                        };
                        UtilityExports.MultiExportToExcel(SignalsList, ViewModel.UserZ.UserZItemsInfo, op);
                    }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    break;
            }
        }
    }
}
