/*
 * Code-behind for the zero-offset calibration grid. On load it adds six range columns whose
 * bindings point into the view model's OffsetP and, when rough points exist, OffsetR lists. The
 * buttons log the user action through MainViewModel.WriteUserAction and hand work to
 * ZeroOffsetsViewModel. Undo, Write and Calc run inside ProgressView. Export and Import go through
 * file dialogs with errors reported by Message.Error.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Arm4.View.Classes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for ZeroOffsetsView.xaml
    /// </summary>
    public partial class ZeroOffsetsView : UserControl
    {
        private ZeroOffsetsViewModel _viewModel;

        public ZeroOffsetsView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext must already be a ZeroOffsetsViewModel when the control loads; every
            // click handler uses this cached reference.
            _viewModel = (ZeroOffsetsViewModel)DataContext;
            for (int i = 0; i < 6; i++)
            {
                var groupName = string.Format("D{0}", i);
                // With rough points each range gets a header group over two 50-wide columns, rough
                // then precise. Without them it gets one 100-wide precise column whose own header
                // carries the range label.
                if (_viewModel.WeHaveRough)
                {
                    ChannelsList.ColumnGroups.Add(new GridViewColumnGroup
                    {
                        Name = groupName,
                        Header = string.Format(Cfg.Properties.Resources.Range0, i + 1)
                    });
                    ChannelsList.Columns.Add(new GridViewDataColumn
                    {
                        DataMemberBinding = new System.Windows.Data.Binding(string.Format("OffsetR[{0}].Offset", i)),
                        Width = 50,
                        Header = Cfg.Properties.Resources.RoughPoint,
                        ColumnGroupName = groupName,
                        CellStyle = (Style)FindResource("RoughCellStyle")
                    });
                }
                ChannelsList.Columns.Add(new GridViewDataColumn
                {
                    DataMemberBinding = new System.Windows.Data.Binding(string.Format("OffsetP[{0}].Offset", i)),
                    Width = _viewModel.WeHaveRough ? 50 : 100,
                    Header = _viewModel.WeHaveRough ? Cfg.Properties.Resources.PrecisePoint : string.Format(Cfg.Properties.Resources.Range0, i + 1),
                    ColumnGroupName = groupName
                });
            }
        }

        private void ChannelsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Commits as soon as a selection cell enters edit mode, so the change applies at once
            // rather than when the cell loses focus.
            if (Equals(e.Column, SelColumn)) ((RadGridView) sender).CommitEdit();
        }

        private void CheckAll(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.ChekedAll));
            // Toggles as a group: if every channel is already selected all are cleared, otherwise
            // all are selected.
            var all = _viewModel.Channels.All(c => c.IsSelected);
            foreach (var c in _viewModel.Channels)
                c.IsSelected = !all;
        }

        private void ResetToDefaults(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Reset));
            foreach (var c in _viewModel.Channels)
                c.Reset();
        }

        private void UndoClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Undo));
            // The Undo button runs the view model's Undo through ProgressView.Execute, with the
            // UndoProgress text.
            ProgressView.Execute(Cfg.Properties.Resources.UndoProgress, _viewModel.Undo, false, false);
        }

        private void WriteClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Write));
            ProgressView.Execute(Cfg.Properties.Resources.WriteProgress, _viewModel.Write, false, false);
        }

        private void CalcClick(object sender, RoutedEventArgs e)
        {
            // Calculation needs at least one selected channel; otherwise only an error message is
            // shown and nothing is logged.
            if (_viewModel.Channels.Any(c => c.IsSelected))
            {
                MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Calculate));
                ProgressView.Execute(Cfg.Properties.Resources.CalcProgress, _viewModel.Calc,
                    false, false);
            }
            else
                Message.Error(Cfg.Properties.Resources.YouMustSelectAtLeastOneChannel);
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var dialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = Melrevio.CZGLib.Features.StringTxtFilter,
                    FileName = ExtendedPath.RemoveInvalidFileNameChars(Cfg.Properties.Resources.ZeroOffsetsSpace +
                        MainViewModel.T200Static.Connection.Description.Caption)
                })
                {
                    dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dialog) == System.Windows.Forms.DialogResult.OK)
                        _viewModel.Export(dialog.FileName);
                    else
                        return;
                }
                MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Export));
            }
            catch (Exception ex)
            {
                Message.Error(ex);
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var dialog = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = Melrevio.CZGLib.Features.StringTxtFilter
                })
                {
                    dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    // Also returns when the chosen file no longer exists, so Import only receives
                    // a path that exists at this point.
                    if (DialogService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK || !File.Exists(dialog.FileName))
                        return;
                    _viewModel.Import(dialog.FileName);
                }
                // Logged only after Import returns without an exception.
                MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,
                    Cfg.Properties.Resources.CalibrationZeroOffset, Cfg.Properties.Resources.Import));
            }
            catch (Exception ex)
            {
                Message.Error(ex);
            }
        }
    }
}
