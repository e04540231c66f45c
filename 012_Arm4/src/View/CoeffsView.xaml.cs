/*
 * Code-behind for a WPF user control that shows a RadGridView of coefficients split into six
 * ranges and forwards its buttons to a CoeffsViewModel. Most handlers log the action through
 * MainViewModel.WriteUserAction and then run the view-model call through ProgressView.Execute;
 * export instead runs directly inside a try block. The view model is taken from DataContext only
 * when Start is clicked, so every other handler relies on StartClick having run first. InitColumns
 * builds one column group per range and binds each cell to the matching range entry of the row
 * item.
 */
using System;
using System.Globalization;
using System.Windows;
using Arm4.View.Classes;
using Cfg.Properties;
using Melrevio.CZGLib;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Binding = System.Windows.Data.Binding;
using Message = Arm4.View.Message;
using UserControl = System.Windows.Controls.UserControl;
using MessageBox = System.Windows.MessageBox;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для CoeffsView.xaml
    /// </summary>
    public partial class CoeffsView : UserControl
    {
        /// <summary>
        /// Assigned only in StartClick; handlers and InitColumns read it.
        /// </summary>
        private CoeffsViewModel _viewModel;
        public CoeffsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Derives from the GridViewCellCoreStyle resource and binds IsEnabled and Background to
        /// the row item's range entry; for example i=2, rough=false gives the paths
        /// "DiapasonsP[2].Enabled" and "DiapasonsP[2].BgBrush".
        /// </summary>
        private Style GetCellStyle(int i, bool rough)
        {
            var style = new Style(typeof(GridViewCell), (Style)FindResource("GridViewCellCoreStyle"));
            style.Setters.Add(new Setter(UIElement.IsEnabledProperty,
                new Binding(string.Format("Diapasons{0}[{1}].Enabled", rough ? "R" : "P", i))));
            style.Setters.Add(new Setter(BackgroundProperty,
                new Binding(string.Format("Diapasons{0}[{1}].BgBrush", rough ? "R" : "P", i))));
            return style;
        }

        /// <summary>
        /// Commits as soon as a checkbox cell enters edit mode, so the toggle reaches the bound Fix
        /// value without the user leaving the cell.
        /// </summary>
        private void ChannelsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (e.Column is GridViewCheckBoxColumn)
            {
                ((RadGridView)sender).CommitEdit();
            }
        }

        private void ResetToDefaults(object sender, RoutedEventArgs e)
        {
            // The prompt is prefilled with 1 in fixed-point form with four decimals, using the
            // current culture's decimal separator.
            var dialog = new RenameDialog
            {
                Value = (1).ToString("F4"),
                Title = Cfg.Properties.Resources.SetTheValueOfAllCoefficients,
                Label = { Text = Cfg.Properties.Resources.ValueLabel },
            };
            var res = DialogService.ShowDialog(dialog);
            // ShowDialog returns a nullable bool; both false and null count as cancel, and nothing
            // is logged.
            if (res != true) return;
            var val = dialog.Value;
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.CalibrationSetTheValueOfAllCoefficients,val));
            // The entered text is passed to Reset as a string; the view model does any parsing.
            ProgressView.Execute(Cfg.Properties.Resources.Processing, () => _viewModel.Reset(false, val));
        }

        private void UndoClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Undo));
            ProgressView.Execute(Cfg.Properties.Resources.Processing, _viewModel.Undo);
        }

        private void WriteClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Write));
            ProgressView.Execute(Cfg.Properties.Resources.Processing, _viewModel.Write);
        }

        private void CalcClick(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Calibration));
            ProgressView.Execute(Cfg.Properties.Resources.Processing, _viewModel.StartCalibration);
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The suggested file name joins a resource prefix with the connection caption,
                // with characters not allowed in paths stripped.
                using (var dialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = Features.StringTxtFilter,
                    FileName =
                        ExtendedPath.RemoveInvalidPathChars(Cfg.Properties.Resources.AdcCoefficientsV7 +
                                                            MainViewModel.T200Static.Connection.Description.Caption)
                })
                {
                    dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    // Cancelling returns from inside the using block, so the dialog is still
                    // disposed and no action is logged.
                    if (DialogService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK) return;
                    // Runs on the UI thread without ProgressView; any exception from the export or
                    // the dialog lands in the catch and is shown with its message, and the action
                    // is logged only after a successful export.
                    _viewModel.Export(dialog.FileName);
                }
                MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Export));
            }
            catch (Exception ex)
            {
                Message.Error(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.TheOperationCompletedWithAnError,
                    string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Export),ex.Message));
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            string fn;
            // The file name is copied to fn so the dialog can be disposed before the import
            // starts.
            using (var dialog = new System.Windows.Forms.OpenFileDialog { Filter = Features.StringTxtFilter })
            {
                dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                if (DialogService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK) return;
                fn = dialog.FileName;
            }
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.Import));
            // Exceptions from Import are not caught in this handler.
            ProgressView.Execute(Cfg.Properties.Resources.Processing, () => _viewModel.Import(fn));
        }

        private void CheckAll(object sender, RoutedEventArgs e)
        {
            MainViewModel.WriteUserAction(string.Format(CultureInfo.CurrentCulture,Cfg.Properties.Resources.AdcCalibrationCoeffs,Cfg.Properties.Resources.ChekedAll));
            ProgressView.Execute(Cfg.Properties.Resources.Processing, () => _viewModel.CheckAll());
        }

        private void StartClick(object sender, RoutedEventArgs e)
        {
            // The cast throws if DataContext holds another type.
            _viewModel = (CoeffsViewModel)DataContext;
            _viewModel.Start(MainViewModel.T200Static.Config);
            // InitColumns first removes the range groups and their columns from an earlier call,
            // then adds a full set of six range groups.
            InitColumns();
        }

        /// <summary>
        /// Reads _viewModel.WeHaveRough, so it needs the view model set by StartClick.
        /// </summary>
        public void InitColumns()
        {
            for (var i = 0; i < 6; i++)
            {
                var groupName = string.Format("D{0}", i);
                // Walks backwards so RemoveAt does not shift columns not yet checked.
                for (var c = ChannelsList.Columns.Count - 1; c >= 0; c--)
                    if (ChannelsList.Columns[c].ColumnGroupName == groupName) ChannelsList.Columns.RemoveAt(c);
                for (var g = ChannelsList.ColumnGroups.Count - 1; g >= 0; g--)
                    if (ChannelsList.ColumnGroups[g].Name == groupName) ChannelsList.ColumnGroups.RemoveAt(g);
                // Internal names run D0 to D5, while the header shows i + 1, so users see ranges 1
                // to 6.
                var cg = new GridViewColumnGroup
                {
                    Name = string.Format("D{0}", i),
                    Header = string.Format(Cfg.Properties.Resources.Range0, i + 1)
                };
                ChannelsList.ColumnGroups.Add(cg);
                // Both precise columns share this one style instance, while each rough column gets
                // its own.
                var cellStyle = GetCellStyle(i, false);
                // With rough points each group gets four columns in the order rough value, rough
                // fix, precise value, precise fix; otherwise only the two precise ones, so six
                // groups add 24 or 12 columns.
                if (_viewModel.WeHaveRough)
                {
                    ChannelsList.Columns.Add(new GridViewDataColumn()
                    {
                        DataMemberBinding = new Binding(string.Format("DiapasonsR[{0}].Coeff", i)),
                        Width = 60,
                        Header = Cfg.Properties.Resources.RoughPoint,
                        ColumnGroupName = cg.Name,
                        CellStyle = GetCellStyle(i, true)
                    });
                    // Single-click editing plus the commit in ChannelsList_OnPreparedCellForEdit
                    // lets one click toggle the flag.
                    ChannelsList.Columns.Add(new GridViewCheckBoxColumn()
                    {
                        DataMemberBinding = new Binding(string.Format("DiapasonsR[{0}].Fix", i)),
                        Width = 25,
                        AutoSelectOnEdit = true,
                        EditTriggers = GridViewEditTriggers.CheckBoxSingleClick,
                        Header = "",
                        ColumnGroupName = cg.Name,
                        CellStyle = GetCellStyle(i, true)
                    });
                }
                // Precise columns are added for every range whatever WeHaveRough is.
                ChannelsList.Columns.Add(new GridViewDataColumn()
                {
                    DataMemberBinding = new Binding(string.Format("DiapasonsP[{0}].Coeff", i)),
                    Width = 60,
                    Header = Cfg.Properties.Resources.PrecisePoint,
                    ColumnGroupName = cg.Name,
                    CellStyle = cellStyle
                });
                ChannelsList.Columns.Add(new GridViewCheckBoxColumn()
                {
                    DataMemberBinding = new Binding(string.Format("DiapasonsP[{0}].Fix", i)),
                    Width = 25,
                    AutoSelectOnEdit = true,
                    EditTriggers = GridViewEditTriggers.CheckBoxSingleClick,
                    Header = "",
                    ColumnGroupName = cg.Name,
                    CellStyle = cellStyle
                });
            }
        }
    }
}
