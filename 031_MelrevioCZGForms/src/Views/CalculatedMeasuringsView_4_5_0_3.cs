/*
 * Edits a configuration's list of calculated measurings through three controls: a main grid with
 * one row per measuring, a side grid with the numeric settings of the current row, and a numeric
 * box for the calculation interval. Each edit goes to a view-model change method, a view-model
 * command, or ExecuteCommand. OnUpdatingView then rebuilds the main grid from the view model and
 * reapplies per-cell read-only rules, which depend on unit type, license and configuration
 * version; it also restores the selection, current cell and scroll position. Scroll indices saved
 * during cell validation are used by the next rebuild, and rows saved by Copy are used by Paste.
 * OnInitalizing must run first, because it gives the view model its configuration and command
 * manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CzgServices.Utils;
using Action = Crad.Windows.Forms.Actions.Action;
using CalcMeasFuncTypes = Melrevio.CZGLib.LZG2.CalcMeasuring.CalcMeasFuncTypes;
using CalculatedMeasuringItem = Melrevio.CZGForms.ViewModels.CalculatedMeasuringsViewModel.CalculatedMeasuringItem;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;
using LZGConfig = Melrevio.CZGLib.LZG.LZGConfig;
using LzgLimitRange = Melrevio.CZGLib.LZG2.LzgLimitRange;

namespace Melrevio.CZGForms.Views
{
    public partial class CalculatedMeasuringsView_4_5_0_3 : CzgDocumentView2, ICalculatedMeasuringsView, IView
    {
        /// <summary>
        /// Created in the constructor with this view as its owner. Between OnInitalizing and
        /// OnUninitalizing it holds the configuration and command manager. It supplies the grid
        /// rows, the current selection and every change command used below.
        /// </summary>
        private readonly CalculatedMeasuringsViewModel _viewModel;
        /// <summary>
        /// Set only by the Copy menu: the measurings of whole selected rows, in ascending row
        /// order. While it holds any items, Paste inserts copies of them instead of clipboard text.
        /// A Copy with no whole rows selected replaces it with an empty list, so Paste falls back
        /// to clipboard text.
        /// </summary>
        private List<CalculatedMeasuring> calcMeasurings;

        /// <summary>
        /// Row positions in the side parameter grid. The same values are the keys of paramNames,
        /// the cases in that grid's validating and end-edit switches, and the targets of the
        /// visibility rules in UpdateCalcMeasParams. Keep all of these in step when rows are added
        /// or reordered.
        /// </summary>
        private const int channelNameIndex = 0;
        private const int smoothCoefIndex = 1;
        private const int maxValueIndex = 2;
        private const int deadBandIndex = 3;
        private const int deadBandAbsoluteIndex = 4;

        /// <summary>
        /// Scroll position saved when a main-grid cell is validated, so the rebuild that follows
        /// the commit can scroll back to it. -1 means nothing is pending, and OnUpdatingView resets
        /// each field to -1 once it has used it.
        /// </summary>
        private int scrollRowIndex = -1;
        private int scrollColumnIndex = -1;

        /// <summary>
        /// Each entry pairs a parameter-grid row index with the label shown in column 0 of that
        /// row. UpdateCalcMeasParams sorts the list by key before writing labels, so the order of
        /// entries here does not matter.
        /// </summary>
        private List<KeyValuePair<int, string>> paramNames = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(channelNameIndex, Properties.Resources.ChanellName),
            new KeyValuePair<int, string>(smoothCoefIndex, Properties.Resources.SmoothCoeff),
            new KeyValuePair<int, string>(maxValueIndex, Properties.Resources.MaxValue),
            new KeyValuePair<int, string>(deadBandIndex, Properties.Resources.DeadBand),
            new KeyValuePair<int, string>(deadBandAbsoluteIndex, Properties.Resources.DeadBandAbsolute)
        };

        public CalculatedMeasuringsView_4_5_0_3()
        {
            // The designed columns must exist before they are bound below and before the view
            // model is given this view.
            InitializeComponent();
            _viewModel = new CalculatedMeasuringsViewModel(this);
            // Each column binds to the CalculatedMeasuringItem member named by its lambda. A
            // member that is renamed therefore takes its binding with it, which a literal string
            // would not.
            clmnNumber.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.Number);
            clmnMeasuringName.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.Name);
            clmnMeasuringFormula.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.SmartFormula);
            clmnMeasuringFormat.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.OutputSimpleFormat);
            clmnMeasuringUnit.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.MeasuringUnit);
            // The combo value is the LZGUnit itself, so it matches the item's MeasuringUnit, while
            // the list shows the unit name. The list of units is supplied later, in OnInitalizing.
            clmnMeasuringUnit.ValueMember = StaticReflection.GetMemberName<KeyValuePair<LZGUnit, string>>(e => e.Key);
            clmnMeasuringUnit.DisplayMember = StaticReflection.GetMemberName<KeyValuePair<LZGUnit, string>>(e => e.Value);
            clmnIsNominal.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.IsNominal);
            clmnSmoothCoeff.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.SmoothCoeff);
            clmnIsVisible.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.IsVisible);
            clmnFPResult.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.PushToFP);
            clmnOscillography.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.Oscillography);
            clmnFormula.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.BtnFormulaText);
            clmnBtnFormat.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.BtnFormatText);
            clmnBtnEdIzm.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.BtnEdIzmText);
            clmnEnableInFree.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.EnableInFree);
            clmnRangeLimitsEnable.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.RangeLimitsEnable);
            clmnRangeLimits.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.RangeLimits);
            clmnRangeLimitsBtn.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.RangeLimitsBtn);
            // Without this, binding a list of items would add an extra column for every public
            // item property next to the designed columns.
            dtGrdVwCalculatedMeasurings.AutoGenerateColumns = false;
            // Double buffering reduces repaint flicker, which matters here because the whole grid
            // is rebound on every view update.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwCalculatedMeasurings, true);
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // Drops rows bound to an earlier configuration before the view model is given the new
            // one. The next OnUpdatingView rebinds the grid.
            dtGrdVwCalculatedMeasurings.DataSource = null;
            // These three columns are bound here rather than in the constructor, so their bindings
            // are set again each time a configuration is attached.
            clmnMaxValue.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.MaxValue);
            clmnDeadBand.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.DeadBandPercent);
            clmnDbAbsolute.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringItem>(e => e.DeadBandAbsolute);
            // The nominal flag column is shown only for configuration versions up to and including
            // 4.5.0.8.
            clmnIsNominal.Visible = CZGConfig.CzgVersion <= (CZGVersion)"4.5.0.8";
            _viewModel.CzgConfig = CZGConfig;
            _viewModel.CommandManager = CzgCommandManager;
            // Units are sorted by name with the culture-aware string comparison that
            // string.CompareTo uses.
            List<LZGUnit> units = ((LZGConfig)CZGConfig.LZGConfig).UnitList.ToList();
            units.Sort((a, b) => a.Name.CompareTo(b.Name));
            // A unit with an empty name is listed as a single space, so that entry still has
            // display text in the drop-down.
            clmnMeasuringUnit.DataSource = units
                .Select(item => new KeyValuePair<LZGUnit, string>(item, item.Name == "" ? " " : item.Name))
                .ToList();
        }

        protected override void OnUninitalizing()
        {
            // The view model is detached before the base class tears down, which mirrors the order
            // used in OnInitalizing.
            _viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;
            base.OnUninitalizing();
        }

        protected override void OnUpdatingView()
        {
            // The current cell is recorded before rebinding, because replacing the DataSource
            // replaces every row. With no current cell, both indices fall back to 0, and the
            // restore step further down is skipped.
            bool hasCurrentCell = dtGrdVwCalculatedMeasurings.CurrentCell != null;
            dtGrdVwCalculatedMeasurings.Enabled = !IsUpdating;
            int currentRowIndex = hasCurrentCell ? dtGrdVwCalculatedMeasurings.CurrentCell.RowIndex : 0;
            int currentColumnIndex = hasCurrentCell ? dtGrdVwCalculatedMeasurings.CurrentCell.ColumnIndex : 0;
            base.OnUpdatingView();
            _viewModel.Update();
            // The selection is read after the view model refreshes but before the rows are
            // replaced, so it can be written back once the new rows exist.
            IList<CalculatedMeasuring> selectedMeasurings = _viewModel.SelectedCalculatedMeasurings;
            // Cancelling and then ending the edit takes the cell out of edit mode without
            // committing what was typed, before its row is discarded.
            if (dtGrdVwCalculatedMeasurings.IsCurrentCellInEditMode)
            {
                dtGrdVwCalculatedMeasurings.CancelEdit();
                dtGrdVwCalculatedMeasurings.EndEdit();
            }
            int firstDisplayedRowIndex = scrollRowIndex;
            // The grid receives a snapshot list. Row i matches item i of CalculatedMeasuringItems
            // and measuring i of CZGConfig.CalculatedMeasuringList, and the rest of this class
            // depends on that index match.
            dtGrdVwCalculatedMeasurings.DataSource = _viewModel.CalculatedMeasuringItems.ToList();

            for (int rowIndex = 0; rowIndex < dtGrdVwCalculatedMeasurings.RowCount; rowIndex++)
            {
                CalculatedMeasuringItem item = _viewModel.CalculatedMeasuringItems[rowIndex];
                LZGUnit unit = item.MeasuringUnit;
                // Rows whose item has no unit keep their previous read-only flags.
                if (unit == null)
                    continue;

                // Only the columns from the output format column to the last column are
                // recalculated here; name, unit, formula and the columns before them are handled
                // elsewhere. For a Discrete unit, the editable cells are FP result, oscillography,
                // enable-in-free and the range-limits button. Relative, State and Code units also
                // make the range-limits flag editable. Any other unit makes the format, smoothing,
                // max, dead-band and visible columns editable, together with the range-limits
                // flag, and locks the flag columns after it.
                for (int columnIndex = clmnMeasuringFormat.Index; columnIndex < dtGrdVwCalculatedMeasurings.ColumnCount; columnIndex++)
                {
                    bool readOnly = true;
                    switch (unit.Unit)
                    {
                        case Unit.Discrete:
                            if (columnIndex >= clmnFPResult.Index && columnIndex != clmnRangeLimits.Index && columnIndex != clmnRangeLimitsEnable.Index)
                                readOnly = false;
                            break;
                        case Unit.Relative:
                        case Unit.State:
                        case Unit.Code:
                            if (columnIndex >= clmnFPResult.Index && columnIndex != clmnRangeLimits.Index && columnIndex != clmnMeasuringUnit.Index)
                                readOnly = false;
                            break;
                        default:
                            if (columnIndex < clmnFPResult.Index || columnIndex == clmnRangeLimitsEnable.Index)
                                readOnly = false;
                            break;
                    }
                    // Visible, enable-in-free and the range-limits button are editable for every
                    // unit; later steps in this method may lock them again.
                    if (columnIndex == clmnIsVisible.Index || columnIndex == clmnEnableInFree.Index || columnIndex == clmnRangeLimitsBtn.Index)
                        readOnly = false;
                    // A cell is written only when its flag actually changes, which avoids
                    // redundant property sets across every row and column.
                    if (dtGrdVwCalculatedMeasurings[columnIndex, rowIndex].ReadOnly != readOnly)
                        dtGrdVwCalculatedMeasurings[columnIndex, rowIndex].ReadOnly = readOnly;
                }
                // The oscillography cell follows the measuring's own ChangeOscillographyEnabled
                // flag, regardless of the unit rule above.
                dtGrdVwCalculatedMeasurings[clmnOscillography.Index, rowIndex].ReadOnly = !item.CalculatedMeasuring.ChangeOscillographyEnabled;
            }

            // Column-level license restrictions are applied after the per-cell rules, so they take
            // precedence.
            ApplyLicensePermissions();

            // The previous current cell is restored only when a cell validation left a saved
            // scroll row, a cell was current before, and its row still exists after the rebind.
            if (firstDisplayedRowIndex >= 0 && hasCurrentCell && currentRowIndex < dtGrdVwCalculatedMeasurings.RowCount)
            {
                dtGrdVwCalculatedMeasurings[currentColumnIndex, currentRowIndex].Selected = true;
                dtGrdVwCalculatedMeasurings.CurrentCell = dtGrdVwCalculatedMeasurings[currentColumnIndex, currentRowIndex];
                dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex;
            }

            // The saved selection is written back to the view model, because the rebind and the
            // row selection below can change it.
            _viewModel.SelectedCalculatedMeasurings = selectedMeasurings;
            foreach (CalculatedMeasuring measuring in CZGConfig.CalculatedMeasuringList)
            {
                int measuringIndex = measuring.Index;
                dtGrdVwCalculatedMeasurings.Rows[measuringIndex].Selected = selectedMeasurings.Contains(measuring);
                // Any unit other than Discrete, State, Code or Relative has its FP result cell
                // forced to false. For example, an analog measuring whose cell still reads true is
                // switched off here.
                if (!new[] { Unit.Discrete, Unit.State, Unit.Code, Unit.Relative }.Contains(measuring.MeasuringUnit.Unit)
                    && (bool)dtGrdVwCalculatedMeasurings.Rows[measuringIndex].Cells[clmnFPResult.Index].Value)
                    dtGrdVwCalculatedMeasurings.Rows[measuringIndex].Cells[clmnFPResult.Index].Value = false;

                // In the free generator version, a measuring not enabled for free use has its
                // name, unit, nominal flag, formula and format cells locked.
                if (IsFreeGeneratorVersion && !measuring.EnableInFree)
                {
                    dtGrdVwCalculatedMeasurings[clmnMeasuringFormat.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnIsVisible.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnMeasuringFormula.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnBtnFormat.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnFormula.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnMeasuringUnit.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnIsNominal.Index, measuringIndex].ReadOnly = true;
                    dtGrdVwCalculatedMeasurings[clmnMeasuringName.Index, measuringIndex].ReadOnly = true;
                }
                // The range-limits button is locked for every measuring when running as the free
                // generator version, even though the unit rules above left it editable.
                dtGrdVwCalculatedMeasurings[clmnRangeLimitsBtn.Index, measuringIndex].ReadOnly = IsFreeGeneratorVersion;
            }

            // The pending scroll row is used only while it is smaller than the number of visible
            // rows.
            if (scrollRowIndex >= 0 && scrollRowIndex < dtGrdVwCalculatedMeasurings.Rows.Cast<DataGridViewRow>().Count(x => x.Visible))
            {
                dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex = dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex;
                // The grid scrolls horizontally back to the column of the previously current cell.
                dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingColumnIndex = currentColumnIndex;
                scrollRowIndex = -1;
            }
            // A saved scroll column is applied after the step above, so when both are present it
            // decides the final horizontal position.
            if (scrollColumnIndex >= 0)
            {
                dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingColumnIndex = scrollColumnIndex;
                scrollColumnIndex = -1;
            }

            UpdateCalcMeasuringSettings();

            clmnEnableInFree.Visible = CZGConfig.CzgVersion > (CZGVersion)"4.5.0.3"
                && (IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion || IsFreeGeneratorVersion);
            clmnRangeLimits.Visible = clmnRangeLimitsBtn.Visible = clmnRangeLimitsEnable.Visible = CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.4";

            if (CZGConfig.CzgVersion < (CZGVersion)"4.5.0.6")
            {
                splitContainer.Panel2.Visible = false;
                splitContainer.Panel1.Dock = DockStyle.Fill;
            }
            else
            {
                clmnSmoothCoeff.Visible = clmnDeadBand.Visible = clmnMaxValue.Visible = clmnDbAbsolute.Visible = false;
            }
            // With no rows, the parameter panel is collapsed entirely.
            splitContainer.Panel2Collapsed = dtGrdVwCalculatedMeasurings.Rows.Count == 0;

            if (dtGrdVwCalculatedMeasurings.CurrentRow != null)
                UpdateCalcMeasParams(CZGConfig.CalculatedMeasuringList[dtGrdVwCalculatedMeasurings.CurrentRow.Index]);
            // Called with no argument, so every row's formula is checked again after the rebuild.
            ValidateFormula();
        }

        /// <summary>
        /// Required by the view interface. The body is empty; rows are refreshed through
        /// OnUpdatingView.
        /// </summary>
        public void RequestUpdateCalculatedMeasuringView(int index)
        {
        }

        /// <summary>
        /// Parses each formula against the configuration with CalcMeasServices.GetDetailedFormula
        /// and sets or clears the cell's ErrorText, which the grid shows as an error icon. An index
        /// above zero limits the check to that single row, for example 3 checks only row 3; any
        /// other value checks rows 0 to Count-1.
        /// </summary>
        private void ValidateFormula(int index = -1)
        {
            int formulaColumnIndex = clmnMeasuringFormula.Index;
            int startRow = index > 0 ? index : 0;
            int endRow = index > 0 ? index + 1 : dtGrdVwCalculatedMeasurings.Rows.Count;
            for (int rowIndex = startRow; rowIndex < endRow; rowIndex++)
            {
                // A null cell value is checked as an empty formula.
                string formula = (string)dtGrdVwCalculatedMeasurings[formulaColumnIndex, rowIndex].Value ?? string.Empty;
                // The function list and the detailed formula are filled by the call, but only its
                // success flag is used here.
                List<KeyValuePair<CalcMeasFuncTypes, string>> functions = new List<KeyValuePair<CalcMeasFuncTypes, string>>();
                string detailedFormula;
                if (!CalcMeasServices.GetDetailedFormula(_viewModel.CzgConfig, formula, out detailedFormula, functions, 0))
                    dtGrdVwCalculatedMeasurings[formulaColumnIndex, rowIndex].ErrorText = Properties.Resources.CalculatedMeasuringsView_4_5_0_3_ValidateFormula_IncorrectFormula;
                else
                    dtGrdVwCalculatedMeasurings[formulaColumnIndex, rowIndex].ErrorText = string.Empty;
            }
        }

        private void actAddCalculatedMeasuring_Execute(object sender, EventArgs e)
        {
            // If the side grid is still in edit mode, the edit is validated and committed first.
            // Its end-edit handler then writes the value to the measuring of the current row
            // before the insert changes the rows and selection.
            if (dtGrdViewParams.IsCurrentCellInEditMode)
            {
                Validate();
                dtGrdViewParams.EndEdit();
            }
            _viewModel.InsertCalculatedMeasuringCommand.Execute();
        }

        /// <summary>
        /// Wired to the remove action. It runs the action's Update handler to refresh Enabled and
        /// cancels the execute when the command is not available, so a stale enabled state cannot
        /// trigger a remove.
        /// </summary>
        private void action_BeforeExecute(object sender, CancelEventArgs e)
        {
            Action action = (Action)sender;
            action.DoUpdate();
            if (!action.Enabled)
                e.Cancel = true;
        }

        private void actRemoveCalculatedMeasurings_Update(object sender, EventArgs e)
        {
            Action action = (Action)sender;
            // Enabled mirrors the view-model command, which decides whether there is anything to
            // remove.
            action.Enabled = _viewModel.RemoveSelectedCalculatedMeasuringsCommand.Enabled;
        }

        private void actRemoveCalculatedMeasurings_Execute(object sender, EventArgs e)
        {
            // Pending side-grid edits are committed before removal, for the same reason as when
            // adding.
            if (dtGrdViewParams.IsCurrentCellInEditMode)
            {
                Validate();
                dtGrdViewParams.EndEdit();
            }
            _viewModel.RemoveSelectedCalculatedMeasuringsCommand.Execute();
        }

        private void dtGrdVwCalculatedMeasurings_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored while updating, so the rebinding in OnUpdatingView does not overwrite the
            // selection it saved and writes back itself.
            if (IsUpdating)
                return;
            // Only whole selected rows count. Each row index is mapped to the measuring at the
            // same position in the configuration list, so selecting only cells gives an empty
            // array.
            _viewModel.SelectedCalculatedMeasurings = dtGrdVwCalculatedMeasurings.SelectedRows
                .Cast<DataGridViewRow>()
                .Select(item => item.Index)
                .Select(item => CZGConfig.CalculatedMeasuringList[item])
                .ToArray();
        }

        private void actMoveMeasuringsUp_Update(object sender, EventArgs e)
        {
            Action action = (Action)sender;
            // Enabled mirrors the view-model move-up command, for example false when the first row
            // is selected.
            action.Enabled = _viewModel.MoveSelectedMeasuringsUp.Enabled;
        }

        private void actMoveMeasuringsUp_Execute(object sender, EventArgs e)
        {
            if (dtGrdViewParams.IsCurrentCellInEditMode)
            {
                Validate();
                dtGrdViewParams.EndEdit();
            }
            // Pending side-grid edits are committed before the rows are reordered.
            _viewModel.MoveSelectedMeasuringsUp.Execute();
        }

        private void actMoveMeasuringDown_Update(object sender, EventArgs e)
        {
            Action action = (Action)sender;
            // Enabled mirrors the view-model move-down command.
            action.Enabled = _viewModel.MoveSelectedMeasuringsDown.Enabled;
        }

        private void actMoveMeasuringDown_Execute(object sender, EventArgs e)
        {
            if (dtGrdViewParams.IsCurrentCellInEditMode)
            {
                Validate();
                dtGrdViewParams.EndEdit();
            }
            // Pending side-grid edits are committed before the rows are reordered.
            _viewModel.MoveSelectedMeasuringsDown.Execute();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The help files are looked for in a Help folder next to the running assembly.
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The language parameter "ru" selects the Russian page; any other language selects the
            // page ending in En.
            string helpPath = ResourceHelper.GetParameter(CommonParamType.Language).ToString() == "ru"
                ? directory + "\\Help\\Functions in smart formulas.htm"
                : directory + "\\Help\\Functions in smart formulasEn.htm";
            if (File.Exists(helpPath))
            {
                // The path is turned into a file URI and opened with the shell's default handler.
                // A missing file shows an error that names the path it looked for.
                helpPath = "file://" + helpPath;
                System.Diagnostics.Process.Start(helpPath);
            }
            else
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_Main_FileNotFound, new[] { helpPath });
        }

        private void dtGrdVwCalculatedMeasurings_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Skipped during updates, so programmatic rebinding does not trigger validation
            // messages.
            if (IsUpdating)
                return;

            // An invalid formula is marked with error text but not cancelled, so it is still
            // committed and stays flagged.
            if (e.ColumnIndex == clmnMeasuringFormula.Index)
            {
                string detailedFormula;
                List<KeyValuePair<CalcMeasFuncTypes, string>> functions = new List<KeyValuePair<CalcMeasFuncTypes, string>>();
                if (!CalcMeasServices.GetDetailedFormula(_viewModel.CzgConfig, e.FormattedValue.ToString(), out detailedFormula, functions, 0))
                    dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex].ErrorText = Properties.Resources.CalculatedMeasuringsView_4_5_0_3_ValidateFormula_IncorrectFormula;
                else
                    dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
            }
            else if (e.ColumnIndex == clmnSmoothCoeff.Index)
            {
                // A failed numeric check calls CancelEdit, which puts back the cell's previous
                // value. e.Cancel is not set, so focus can still leave the cell.
                if (!CalcMeasCheckers.CheckSmoothCoef4503(e.FormattedValue.ToString()))
                    dtGrdVwCalculatedMeasurings.CancelEdit();
            }
            else if (e.ColumnIndex == clmnMaxValue.Index)
            {
                if (!CalcMeasCheckers.CheckMaxValue(e.FormattedValue.ToString()))
                    dtGrdVwCalculatedMeasurings.CancelEdit();
            }
            else if (e.ColumnIndex == clmnDeadBand.Index)
            {
                if (!CalcMeasCheckers.CheckDeadBand(e.FormattedValue.ToString()))
                    dtGrdVwCalculatedMeasurings.CancelEdit();
            }
            else if (e.ColumnIndex == clmnDbAbsolute.Index)
            {
                if (!CalcMeasCheckers.CheckDeadBandAbsolute(e.FormattedValue.ToString()))
                    dtGrdVwCalculatedMeasurings.CancelEdit();
            }
            else if (e.ColumnIndex == clmnMeasuringName.Index)
            {
                int position;
                // The check returns the zero-based position of the first character that is not
                // allowed. The message shows it one-based, so position 4 is reported as character
                // 5.
                if (!Melrevio.Common.Common.CalcMeasCharsIsEnabled((string)e.FormattedValue, out position))
                {
                    dtGrdVwCalculatedMeasurings.CancelEdit();
                    Melrevio.Common.Common.ShowError(string.Format(Properties.Resources.CalculatedMeasuringsView_4_5_0_3_IncorrectSimbolInName, position + 1));
                }
            }
            // The scroll position is saved here so that the rebuild following this commit can
            // scroll back to it.
            scrollRowIndex = dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingRowIndex;
            scrollColumnIndex = dtGrdVwCalculatedMeasurings.FirstDisplayedScrollingColumnIndex;
            // Settings may be written only when this validation was not cancelled.
            CanWriteSettings = !e.Cancel;
        }

        private void dtGrdVwCalculatedMeasurings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == clmnMeasuringFormula.Index)
            {
                // Formulas are stored without outer spaces, so "  a+b " becomes "a+b".
                e.Value = ((string)e.Value ?? string.Empty).Trim();
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == clmnSmoothCoeff.Index || e.ColumnIndex == clmnDeadBand.Index)
            {
                double value;
                // Smoothing and percent dead-band are stored as double. If parsing fails,
                // ParsingApplied stays false and the grid falls back to its own conversion, which
                // can end in the DataError handler below.
                if (DataParser.TryParseDouble((e.Value ?? string.Empty).ToString(), out value))
                {
                    e.Value = value;
                    e.ParsingApplied = true;
                }
            }
            else if (e.ColumnIndex == clmnDbAbsolute.Index || e.ColumnIndex == clmnMaxValue.Index)
            {
                double value;
                if (DataParser.TryParseDouble((e.Value ?? string.Empty).ToString(), out value))
                {
                    // Absolute dead-band and max value are parsed as double and then narrowed to
                    // float, the type these columns store.
                    e.Value = (float)value;
                    e.ParsingApplied = true;
                }
            }
        }

        private void tlStrMenuItemCopy_Click(object sender, EventArgs e)
        {
            // The indices of whole selected rows, used below as the rows to copy.
            List<int> selectedRows = dtGrdVwCalculatedMeasurings.SelectedRows.OfType<DataGridViewRow>().Select(x => x.Index).ToList();
            int columnCount = 0;
            int columnIndex = -1;
            // Counts how often the column index changes while walking SelectedCells, so a
            // selection that stays within one column gives exactly 1.
            foreach (DataGridViewCell cell in dtGrdVwCalculatedMeasurings.SelectedCells)
            {
                if (columnIndex != cell.ColumnIndex)
                {
                    columnIndex = cell.ColumnIndex;
                    columnCount++;
                }
            }
            // Cell text goes to the clipboard only when no whole rows are selected and the
            // selection covers a single name, formula or format column.
            if (!selectedRows.Any() && columnCount == 1
                && (columnIndex == clmnMeasuringName.Index || columnIndex == clmnMeasuringFormula.Index || columnIndex == clmnMeasuringFormat.Index))
                ClipboardToDataGridViewInserter.CopyCellsToClipBoard(dtGrdVwCalculatedMeasurings);
            // Rows are sorted so that copied measurings keep their order in the list, whatever
            // order they were selected in.
            selectedRows.Sort();
            calcMeasurings = selectedRows.Select(x => CZGConfig.CalculatedMeasuringList[x]).ToList();
        }

        protected override void ApplyLicensePermissions()
        {
            // In the ARM modes only the listed columns stay visible, names become read-only with a
            // grey background, and the toolbar and help button are hidden.
            if (IsInArmOrArmLAPNU)
            {
                DataGridViewColumn[] visibleColumns =
                {
                    clmnNumber, clmnMeasuringName, clmnMaxValue, clmnDeadBand, clmnDbAbsolute,
                    clmnRangeLimitsEnable, clmnRangeLimits, clmnRangeLimitsBtn, clmnOscillography
                };
                clmnMeasuringName.ReadOnly = true;
                clmnMeasuringName.DefaultCellStyle.BackColor = SystemColors.Control;
                toolStrip1.Visible = buttonHelp.Visible = false;
                for (int i = 0; i < dtGrdVwCalculatedMeasurings.ColumnCount; i++)
                {
                    DataGridViewColumn column = dtGrdVwCalculatedMeasurings.Columns[i];
                    column.Visible = column.In(visibleColumns);
                }
            }
            else
            {
                // UpdateCalcMeasuringSettings runs later in OnUpdatingView and sets this Enabled
                // flag again.
                udCalcMeasuringInterval.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
                actPasteCalcMeas.Visible = actPasteCalcMeas.Enabled = toolStrip1.Enabled = toolStrip1.Visible =
                    IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeBCGeneratorVersion;
                // Licenses outside All, Pro, FreeBCInt and FreeRPAInt get read-only FP result and
                // smoothing columns. Their dialog-button columns are shown only for versions above
                // 4.5.0.3.
                if (!new[] { CzgGeneratorLicense.All, CzgGeneratorLicense.Pro, CzgGeneratorLicense.FreeBCInt, CzgGeneratorLicense.FreeRPAInt }.Contains(License))
                {
                    clmnFPResult.ReadOnly = clmnSmoothCoeff.ReadOnly = true;
                    clmnFPResult.DefaultCellStyle.BackColor = SystemColors.Control;
                    clmnBtnEdIzm.Visible = clmnBtnFormat.Visible = clmnFormula.Visible = CZGConfig.CzgVersion > (CZGVersion)"4.5.0.3";
                }
            }
            // This and the following lines run in both modes. The paste assignment at the end
            // replaces the paste visibility set in the non-ARM branch.
            clmnEnableInFree.Visible = IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion || IsFreeGeneratorVersion;
            clmnEnableInFree.ReadOnly = !IsAllGeneratorVersion && !IsFullGeneratorVersion && !IsProGeneratorVersion;
            actPasteCalcMeas.Visible = actPasteCalcMeas.Enabled =
                new[] { CzgGeneratorLicense.All, CzgGeneratorLicense.Full, CzgGeneratorLicense.Pro, CzgGeneratorLicense.FreeBCInt }.Contains(License);
        }

        private void dtGrdVwCalculatedMeasurings_KeyUp(object sender, KeyEventArgs e)
        {
            // Space toggles a checkbox cell at or after the FP result column when the cell is
            // editable and not a button. The visible column lies before FP result, so it is not
            // toggled here.
            DataGridViewCell cell = dtGrdVwCalculatedMeasurings.CurrentCell;
            if (cell == null || cell.ColumnIndex < clmnFPResult.Index || e.KeyCode != Keys.Space || cell.ReadOnly || cell is DataGridViewButtonCell)
                return;
            cell.Value = !(bool)cell.Value;
            // The toggled value is committed at once instead of waiting for the cell to lose
            // focus.
            dtGrdVwCalculatedMeasurings.EndEdit();
        }

        /// <summary>
        /// Format errors in the percent dead-band, absolute dead-band and max value columns undo
        /// the edit and show a message. Other data errors get no message from this handler.
        /// </summary>
        private void dtGrdVwCalculatedMeasurings_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex == clmnDeadBand.Index && e.Exception is FormatException)
            {
                dtGrdVwCalculatedMeasurings.CancelEdit();
                Melrevio.Common.Common.ShowError(Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Percentage_Deadband_Value_should_be_non_negative_floating_point_number);
            }
            else if (e.ColumnIndex == clmnDbAbsolute.Index && e.Exception is FormatException)
            {
                dtGrdVwCalculatedMeasurings.CancelEdit();
                MessageBox.Show(Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number);
            }
            else if (e.ColumnIndex == clmnMaxValue.Index && e.Exception is FormatException)
            {
                dtGrdVwCalculatedMeasurings.CancelEdit();
                Melrevio.Common.Common.ShowError(Properties.Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_The_maximum_value_should_be_non_negative_floating_point_number);
            }
        }

        private void udCalcMeasuringInterval_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown upDown = (NumericUpDown)sender;
            // Snaps the value to Minimum plus a whole number of steps. With Minimum 100 and
            // Increment 50, 175 gives 75 / 50 = 1.5, and Math.Round on decimal rounds half to
            // even, giving 2 and so 200. The reassignment raises ValueChanged again with an
            // aligned value, which then reaches the else branch.
            if ((upDown.Value - upDown.Minimum) % upDown.Increment != decimal.Zero)
                upDown.Value = Math.Round((upDown.Value - upDown.Minimum) / upDown.Increment) * upDown.Increment + upDown.Minimum;
            else
                ChangeCalcMeasuringInterval((int)upDown.Value);
        }

        private void ChangeCalcMeasuringInterval(int newValue)
        {
            // An unchanged value creates no command. UpdateCalcMeasuringSettings writes the stored
            // value back into the box, and without this check that would issue a new command on
            // every view update.
            if (newValue == CZGConfig.Soft.CalcMeasurands)
                return;
            // The setting is changed inside a named command run through ExecuteCommand, rather
            // than written directly.
            ExecuteCommand(Properties.Resources.TerminalSettingsView2_CalcMeasurandsEditing).Action(() =>
            {
                CZGConfig.Soft.CalcMeasurands = newValue;
            });
        }

        private void udCalcMeasuringInterval_Validating(object sender, CancelEventArgs e)
        {
            NumericUpDown upDown = (NumericUpDown)sender;
            // Text containing a minus sign, or blank text, is replaced with the current valid
            // Value before the control accepts it.
            if (upDown.Text.IndexOf('-') >= 0 || string.IsNullOrEmpty(upDown.Text.Trim()))
                upDown.Text = upDown.Value.ToString();
        }

        private void udCalcMeasuringInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Replacing the character with '\0' drops the key, so a minus sign can never be typed.
            if (e.KeyChar == '-')
                e.KeyChar = '\0';
        }

        private void UpdateCalcMeasuringSettings()
        {
            // The box is editable only under the listed licenses and only when the limits list has
            // a range entry for this setting.
            bool enabled = IsFullGeneratorVersion || IsAllGeneratorVersion || IsFreeBCIntGeneratorVersion || IsFreeRPAIntGeneratorVersion;
            LzgLimitRange limitRange = CZGConfig.LZGConfig.LimitsList["Soft_CalcMeasurands_0"] as LzgLimitRange;
            udCalcMeasuringInterval.Enabled = enabled && limitRange != null;
            if (limitRange == null)
                return;
            dtGrdVwCalculatedMeasurings.Enabled = !IsUpdating;
            // The bounds and step come from the configuration limits. Value is set last, after the
            // range is in place; NumericUpDown throws if Value lies outside Minimum to Maximum.
            udCalcMeasuringInterval.Minimum = (int)limitRange.Min;
            udCalcMeasuringInterval.Maximum = (int)limitRange.Max;
            udCalcMeasuringInterval.Increment = (int)limitRange.Step;
            udCalcMeasuringInterval.Value = CZGConfig.Soft.CalcMeasurands;
        }

        private void dtGrdVwCalculatedMeasurings_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks and row indices outside the configuration list are ignored.
            if (IsUpdating || CZGConfig?.CalculatedMeasuringList == null || e.RowIndex < 0
                || e.RowIndex >= CZGConfig.CalculatedMeasuringList.Count)
                return;

            CalculatedMeasuring measuring = CZGConfig.CalculatedMeasuringList[e.RowIndex];
            // The range-limits dialog opens only when range limits are enabled, the unit is not
            // Discrete, and the button cell is editable. If the sender is not a grid, the cell is
            // treated as read-only.
            if (e.ColumnIndex == clmnRangeLimitsBtn.Index && measuring.RangeLimitsEnabled && measuring.MeasuringUnit.Unit != Unit.Discrete)
            {
                if ((sender as DataGridView)?[e.ColumnIndex, e.RowIndex].ReadOnly ?? true)
                    return;
                using (RangeLimitsForm form = new RangeLimitsForm())
                {
                    form.Font = Font;
                    // The dialog edits a copy of the six limits; the measuring changes only
                    // through the view model, and only after OK.
                    form.RangeLimits = new RangeLimitsItem
                    {
                        RangeLimit1 = measuring.RangeLimit1,
                        RangeLimit2 = measuring.RangeLimit2,
                        RangeLimit3 = measuring.RangeLimit3,
                        RangeLimit4 = measuring.RangeLimit4,
                        RangeLimit5 = measuring.RangeLimit5,
                        RangeLimit6 = measuring.RangeLimit6
                    };
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.ChangeCalculatedMeasuringRangeLimits(measuring, form.RangeLimits);
                        dtGrdVwCalculatedMeasurings.EndEdit();
                        dtGrdVwCalculatedMeasurings.Refresh();
                    }
                }
            }

            // In the free generator version, a measuring not enabled for free use stops here,
            // before the formula, format and unit dialogs. The range-limits dialog above has
            // already been handled by then.
            if (IsFreeGeneratorVersion && !measuring.EnableInFree)
                return;

            if (e.ColumnIndex == clmnFormula.Index)
            {
                using (FormulaEditorForm editor = new FormulaEditorForm(CZGConfig, measuring))
                {
                    if (editor.ShowDialog() == DialogResult.OK)
                    {
                        string formula = editor.Formula;
                        _viewModel.ChangeCalculatedMeasuringSmartFormula(measuring, formula);
                        // Only the edited row's formula is checked again.
                        ValidateFormula(e.RowIndex);
                        dtGrdVwCalculatedMeasurings.EndEdit();
                        dtGrdVwCalculatedMeasurings.Refresh();
                    }
                }
            }
            else if (e.ColumnIndex == clmnBtnFormat.Index)
            {
                if ((sender as DataGridView)[e.ColumnIndex, e.RowIndex].ReadOnly)
                    return;
                using (OutputFormatDialog dialog = new OutputFormatDialog(_viewModel.isConfig4509_5002))
                {
                    // The stored format is converted with false for the dialog and back with true
                    // before it is saved.
                    dialog.OutputFormat = Formatter.OutputFormat(measuring.OutputFormat, false);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.ChangeCalculatedMeasuringOutputFormat(measuring, Formatter.OutputFormat(dialog.OutputFormat, true));
                        dtGrdVwCalculatedMeasurings.Refresh();
                    }
                }
            }
            else if (e.ColumnIndex == clmnBtnEdIzm.Index)
            {
                using (UnitDialog dialog = new UnitDialog(CZGConfig.LZGConfig))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.ChangeCalculatedMeasuringUnit(measuring, dialog.CurrentUnit);
                        dtGrdVwCalculatedMeasurings.Refresh();
                        // Changing the unit changes which cells are editable, so the whole view is
                        // rebuilt rather than just repainted.
                        OnUpdatingView();
                    }
                }
            }

            // When the side grid is hidden because the selection spans several rows, the clicked
            // row re-evaluates whether it can be shown.
            if (!dtGrdViewParams.Visible)
                UpdateCalcMeasParams(measuring);
        }

        private void dtGrdVwCalculatedMeasurings_CurrentCellChanged(object sender, EventArgs e)
        {
            // Nothing happens with no current row, during updates, or when the row lies outside 0
            // to Count-1 of the configuration list.
            if (dtGrdVwCalculatedMeasurings.CurrentRow == null || IsUpdating || CZGConfig?.CalculatedMeasuringList == null
                || dtGrdVwCalculatedMeasurings.CurrentRow.Index.NotInRange(0, CZGConfig.CalculatedMeasuringList.Count - 1))
                return;
            UpdateCalcMeasParams(CZGConfig.CalculatedMeasuringList[dtGrdVwCalculatedMeasurings.CurrentRow.Index]);
        }

        private void UpdateCalcMeasParams(CalculatedMeasuring cm)
        {
            // The side grid is shown only while the selection stays within one row; several rows
            // have no single set of values to display.
            dtGrdViewParams.Visible = !CheckDgvCalculatedMeasuringsRowMultiselect();
            if (!dtGrdViewParams.Visible)
                return;
            dtGrdViewParams.Enabled = !IsUpdating;
            // A pending edit is dropped without committing, so the old row's typed text is not
            // shown for the new row.
            if (dtGrdViewParams.IsCurrentCellInEditMode)
            {
                dtGrdViewParams.CancelEdit();
                dtGrdViewParams.EndEdit();
            }
            // The row count is set only when it differs, keeping one row per entry of paramNames.
            if (dtGrdViewParams.RowCount != paramNames.Count)
                dtGrdViewParams.RowCount = paramNames.Count;
            paramNames.Sort((x, y) => x.Key.CompareTo(y.Key));
            for (int i = 0; i < paramNames.Count; i++)
                dtGrdViewParams[0, i].Value = paramNames[i].Value;

            dtGrdViewParams.Rows[channelNameIndex].Visible = CZGConfig.Client.IsRAS && CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.6";
            dtGrdViewParams[1, channelNameIndex].Value = cm.OscillChannelName;
            // The four numeric rows are hidden for Discrete units, matching the locked columns in
            // the main grid.
            dtGrdViewParams.Rows[smoothCoefIndex].Visible = dtGrdViewParams.Rows[maxValueIndex].Visible =
                dtGrdViewParams.Rows[deadBandIndex].Visible = dtGrdViewParams.Rows[deadBandAbsoluteIndex].Visible =
                cm.MeasuringUnit.Unit != Unit.Discrete;
            dtGrdViewParams[1, smoothCoefIndex].Value = cm.SmoothCoeff;
            dtGrdViewParams[1, maxValueIndex].Value = cm.MaxValue;
            // The dead-band values come from the view-model item, matched by reference, rather
            // than from the measuring itself. If no item matches, these two cells keep their
            // previous values.
            CalculatedMeasuringItem item = _viewModel.CalculatedMeasuringItems.FirstOrDefault(x => object.ReferenceEquals(x.CalculatedMeasuring, cm));
            if (item != null)
            {
                dtGrdViewParams[1, deadBandIndex].Value = item.DeadBandPercent;
                dtGrdViewParams[1, deadBandAbsoluteIndex].Value = item.DeadBandAbsolute;
            }
            Melrevio.Common.Common.SetCellBackColor(dtGrdViewParams);
        }

        /// <summary>
        /// Sets or clears one flag column over many rows. The current cell must exist, because it
        /// picks the column and is restored at the end. For example, Set All on FP result with rows
        /// 0 to 4, where rows 1 and 3 are read-only and row 2 is already true, changes only rows 0
        /// and 4.
        /// </summary>
        private void ChangeCalcMeasureAllParameters(bool value, selectOption option, string commandName)
        {
            List<CalculatedMeasuring> changedMeasurings = new List<CalculatedMeasuring>();
            int selectedColumnIndex = dtGrdVwCalculatedMeasurings.CurrentCell.ColumnIndex;
            int selectedRowIndex = dtGrdVwCalculatedMeasurings.CurrentCell.RowIndex;
            DataGridViewColumn column = dtGrdVwCalculatedMeasurings.Columns[selectedColumnIndex];
            string columnName = column.Name;

            // With All, every row whose cell in the current column is editable is a candidate.
            // Otherwise the rows of the selected cells are used, and the Where index refers to the
            // same position in SelectedCells. Candidates are ordered by list index.
            List<CalculatedMeasuring> candidates = option == selectOption.All
                ? dtGrdVwCalculatedMeasurings.Rows.Cast<DataGridViewRow>()
                    .Select(item => item.Index)
                    .Select(item => CZGConfig.CalculatedMeasuringList[item])
                    .Where((cm, i) => !dtGrdVwCalculatedMeasurings.Rows[i].Cells[selectedColumnIndex].ReadOnly)
                    .OrderBy(cm => cm.Index)
                    .ToList()
                : dtGrdVwCalculatedMeasurings.SelectedCells.Cast<DataGridViewCell>()
                    .Select(item => item.RowIndex)
                    .Select(item => CZGConfig.CalculatedMeasuringList[item])
                    .Where((cm, i) => !dtGrdVwCalculatedMeasurings.SelectedCells[i].ReadOnly)
                    .OrderBy(cm => cm.Index)
                    .ToList();

            foreach (CalculatedMeasuring measuring in candidates)
            {
                // Only measurings whose flag differs from the new value are changed; the column is
                // matched by its designer name.
                if ((columnName == "clmnIsVisible" && value != measuring.IsVisible)
                    || (columnName == "clmnFPResult" && value != measuring.PushToFP)
                    || (columnName == "clmnOscillography" && value != measuring.Oscillography)
                    || (columnName == "clmnEnableInFree" && value != measuring.EnableInFree)
                    || (columnName == "clmnRangeLimitsEnable" && value != measuring.RangeLimitsEnabled))
                    changedMeasurings.Add(measuring);
            }
            // When nothing would change, no command is created.
            if (changedMeasurings.Count == 0)
                return;

            // All changes go to the view model in one call, under the given command name.
            _viewModel.ChangeCalculatedMeasuringParams(changedMeasurings, value, commandName, column);
            dtGrdVwCalculatedMeasurings.EndEdit();
            dtGrdVwCalculatedMeasurings.Refresh();
            // The commit and refresh can move the current cell, so it and its selection are put
            // back.
            dtGrdVwCalculatedMeasurings.CurrentCell = dtGrdVwCalculatedMeasurings[selectedColumnIndex, selectedRowIndex];
            dtGrdVwCalculatedMeasurings.Rows[selectedRowIndex].Cells[selectedColumnIndex].Selected = true;
        }

        private bool CheckDgvCalculatedMeasuringsRowMultiselect()
        {
            // Returns true only when the selected cells span at least two rows. A single cell, or
            // several cells within one row, gives false.
            if (dtGrdVwCalculatedMeasurings.SelectedCells.Count > 1)
            {
                int rowIndex = dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>().First().RowIndex;
                if (dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>().Any(cell => rowIndex != cell.RowIndex))
                    return true;
            }
            return false;
        }

        private void dtGrdViewParams_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the value column is checked.
            if (IsUpdating || e.ColumnIndex != 1)
                return;
            switch (e.RowIndex)
            {
                case channelNameIndex:
                    // A channel name longer than the configured maximum is rejected with a message
                    // stating the limit.
                    if (e.FormattedValue.ToString().Length > Properties.Settings.Default.MaxOscillNameLength)
                    {
                        dtGrdViewParams.CancelEdit();
                        Melrevio.Common.Common.ShowError(string.Format(Melrevio.Common.Properties.Resources.MaxNameLengthExceed, Properties.Settings.Default.MaxOscillNameLength));
                    }
                    break;
                case smoothCoefIndex:
                    // The numeric rows use the same checks as the matching main-grid columns, and
                    // a failure restores the previous value.
                    if (!CalcMeasCheckers.CheckSmoothCoef4503(e.FormattedValue.ToString()))
                        dtGrdViewParams.CancelEdit();
                    break;
                case maxValueIndex:
                    if (!CalcMeasCheckers.CheckMaxValue(e.FormattedValue.ToString()))
                        dtGrdViewParams.CancelEdit();
                    break;
                case deadBandIndex:
                    if (!CalcMeasCheckers.CheckDeadBand(e.FormattedValue.ToString()))
                        dtGrdViewParams.CancelEdit();
                    break;
                case deadBandAbsoluteIndex:
                    if (!CalcMeasCheckers.CheckDeadBandAbsolute(e.FormattedValue.ToString()))
                        dtGrdViewParams.CancelEdit();
                    break;
            }
        }

        private void dtGrdViewParams_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex != 1)
                return;
            // Smoothing and percent dead-band are parsed to double; max value and absolute
            // dead-band are parsed straight to float. When parsing fails, the raw value is left as
            // it is.
            if (e.RowIndex == smoothCoefIndex || e.RowIndex == deadBandIndex)
            {
                double value;
                if (DataParser.TryParseDouble((e.Value ?? string.Empty).ToString(), out value))
                {
                    e.Value = value;
                    e.ParsingApplied = true;
                }
            }
            else if (e.RowIndex == maxValueIndex || e.RowIndex == deadBandAbsoluteIndex)
            {
                float value;
                if (DataParser.TryParseFloat((e.Value ?? string.Empty).ToString(), out value))
                {
                    e.Value = value;
                    e.ParsingApplied = true;
                }
            }
        }

        private void dtGrdViewParams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The edit applies to the measuring of the main grid's current row, and nothing
            // happens when that row is missing or out of range.
            if (e.ColumnIndex != 1 || CZGConfig == null || CZGConfig.CalculatedMeasuringList == null
                || dtGrdVwCalculatedMeasurings.CurrentRow == null
                || dtGrdVwCalculatedMeasurings.CurrentRow.Index >= CZGConfig.CalculatedMeasuringList.Count)
                return;

            CalculatedMeasuring measuring = CZGConfig.CalculatedMeasuringList[dtGrdVwCalculatedMeasurings.CurrentRow.Index];
            object value = dtGrdViewParams[1, e.RowIndex].Value;
            switch (e.RowIndex)
            {
                case channelNameIndex:
                    // A null value is treated as an empty name, and spaces are trimmed before
                    // storing.
                    string channelName = value != null ? value.ToString().Trim() : string.Empty;
                    _viewModel.ChangeCalculatedMeasuringChannelName(measuring, channelName);
                    // After the change, a non-empty channel name triggers a warning when the
                    // measuring's Name is longer than the signal-designation limit.
                    if (!string.IsNullOrEmpty(channelName) && measuring.Name.Length > Properties.Settings.Default.MaxSignalDesignationLength)
                        Melrevio.Common.Common.ShowError(string.Format(Properties.Resources.CalculatedMeasuringsView_NameCalculatedValueExceedsLength, Properties.Settings.Default.MaxSignalDesignationLength));
                    break;
                case smoothCoefIndex:
                    // The stored value is parsed again from its string form, so values parsed
                    // earlier as double or float go through the same text route.
                    _viewModel.ChangeCalculatedMeasuringSmoothCoeff(measuring, DataParser.ParseDouble(value.ToString()));
                    break;
                case maxValueIndex:
                    _viewModel.ChangeCalculatedMeasuringMaxValue(measuring, DataParser.ParseFloat(value.ToString()));
                    break;
                case deadBandIndex:
                    _viewModel.ChangeCalculatedMeasuringDeadBandPercent(measuring, DataParser.ParseDouble(value.ToString()));
                    break;
                case deadBandAbsoluteIndex:
                    _viewModel.ChangeCalculatedMeasuringDeadBandAbsolute(measuring, DataParser.ParseFloat(value.ToString()));
                    break;
            }
            // The side grid is refilled so that derived values, such as the dead-band pair, show
            // what the view model stored.
            UpdateCalcMeasParams(measuring);
        }

        private void dtGrdVwCalculatedMeasurings_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Every press starts with the context menu attached, because the rules below may have
            // detached it on an earlier click.
            if (dtGrdVwCalculatedMeasurings.ContextMenuStrip == null)
                dtGrdVwCalculatedMeasurings.ContextMenuStrip = contextMenuCalculatedMeasurings;

            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking a column header never opens the menu.
                if (e.RowIndex == -1)
                {
                    dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
                    return;
                }
                List<int> selectedColumns = dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>()
                    .Select(x => x.ColumnIndex)
                    .Distinct()
                    .ToList();
                int selectedRowCount = CountSelectedRowDataGridView(dtGrdVwCalculatedMeasurings);
                // On a row header: with no whole rows selected, the current cell is cleared and
                // that row is selected. With exactly one, selection moves to the clicked row. With
                // two or more, the selection is left unchanged, and the menu is dropped if the
                // clicked row is not part of it.
                if (e.ColumnIndex == -1)
                {
                    switch (selectedRowCount)
                    {
                        case 0:
                            dtGrdVwCalculatedMeasurings.CurrentCell = null;
                            dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected = true;
                            break;
                        case 1:
                            foreach (DataGridViewRow row in dtGrdVwCalculatedMeasurings.Rows)
                                row.Selected = false;
                            dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected = true;
                            break;
                    }
                    if (!dtGrdVwCalculatedMeasurings.Rows[e.RowIndex].Selected)
                        dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
                }
                else
                {
                    // On a cell with no whole rows selected, the menu is dropped for the columns
                    // listed in CheckColumnOpenContextMenuStrip, or when the selection spans more
                    // than one column.
                    if ((CheckColumnOpenContextMenuStrip(e.ColumnIndex) && selectedRowCount == 0)
                        || (selectedColumns.Count > 1 && selectedRowCount == 0))
                        dtGrdVwCalculatedMeasurings.ContextMenuStrip = null;
                }
            }

            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.Button != MouseButtons.Right)
                return;
            // Right-clicking an unselected cell makes it current, so the menu acts on it.
            // Right-clicking inside the selection keeps the selection.
            if (!dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex].Selected)
                dtGrdVwCalculatedMeasurings.CurrentCell = dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex];
        }

        private void contextMenuCalculatedMeasurings_Opening(object sender, CancelEventArgs e)
        {
            List<int> selectedColumns = dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>()
                .Select(x => x.ColumnIndex)
                .Distinct()
                .ToList();
            int selectedRowCount = CountSelectedRowDataGridView(dtGrdVwCalculatedMeasurings);
            // Copy and Paste appear when the selection touches the name, formula or format column.
            // A whole selected row touches them all.
            tlStrMenuItemCopy.Visible = tlStrMenuItemPaste.Visible = selectedColumns.Exists(x =>
                x.In(new[] { clmnMeasuringName.Index, clmnMeasuringFormula.Index, clmnMeasuringFormat.Index }));
            // The selected-rows variants appear when more than one cell is selected, no whole rows
            // are selected, and a flag column is among the selected columns.
            tlStrMenuItemSetAllSelect.Visible = tlStrMenuItemClearAllSelect.Visible =
                dtGrdVwCalculatedMeasurings.SelectedCells.Count > 1 && selectedRowCount == 0
                && selectedColumns.Exists(x => x.In(new[] { clmnIsVisible.Index, clmnFPResult.Index, clmnOscillography.Index, clmnRangeLimitsEnable.Index, clmnEnableInFree.Index }));
            // Set all and clear all appear only when a single cell in a flag column is selected.
            tlStrMenuItemClearAll.Visible = tlStrMenuItemSetAll.Visible =
                dtGrdVwCalculatedMeasurings.SelectedCells.Count == 1
                && selectedColumns.Exists(x => x.In(new[] { clmnIsVisible.Index, clmnFPResult.Index, clmnOscillography.Index, clmnRangeLimitsEnable.Index, clmnEnableInFree.Index }));
        }

        private bool CheckColumnOpenContextMenuStrip(int columnIndex)
        {
            // Returns true for the number, nominal, unit, range-limits and dialog-button columns.
            // These have no copy or flag entries, so CellMouseDown drops the menu there.
            return columnIndex == clmnNumber.Index
                || columnIndex == clmnIsNominal.Index
                || columnIndex == clmnMeasuringUnit.Index
                || columnIndex == clmnBtnEdIzm.Index
                || columnIndex == clmnFormula.Index
                || columnIndex == clmnBtnFormat.Index
                || columnIndex == clmnRangeLimitsBtn.Index
                || columnIndex == clmnRangeLimits.Index;
        }

        /// <summary>
        /// Set all and clear all act on every editable row of the current column. The selected-rows
        /// variants below act only on the rows of the selected cells. The resource string becomes
        /// the command's name.
        /// </summary>
        private void tlStrMenuItemSetAll_Click(object sender, EventArgs e)
        {
            ChangeCalcMeasureAllParameters(true, selectOption.All, Properties.Resources.OscillographyView2_InstallAll);
        }

        private void tlStrMenuItemClearAll_Click(object sender, EventArgs e)
        {
            ChangeCalcMeasureAllParameters(false, selectOption.All, Properties.Resources.OscillographyView2_ResetAll);
        }

        private void tlStrMenuItemSetAllSelect_Click(object sender, EventArgs e)
        {
            ChangeCalcMeasureAllParameters(true, selectOption.Select, Properties.Resources.OscillographyView2_Install);
        }

        private void tlStrMenuItemClearAllSelect_Click(object sender, EventArgs e)
        {
            ChangeCalcMeasureAllParameters(false, selectOption.Select, Properties.Resources.OscillographyView2_Reset);
        }

        private void actPasteCalcMeas_Execute(object sender, EventArgs e)
        {
            int columnIndex = dtGrdVwCalculatedMeasurings.CurrentCell?.ColumnIndex ?? -1;
            // Index 1 is the name column's position in the designed column order.
            bool isPasteColumn = columnIndex.In(new[] { 1, clmnMeasuringFormula.Index, clmnMeasuringFormat.Index, clmnSmoothCoeff.Index });
            bool hasCopiedMeasurings = calcMeasurings != null && calcMeasurings.Any();
            if (!hasCopiedMeasurings && !isPasteColumn)
                return;

            Cursor = Cursors.WaitCursor;
            CZGConfig.CalculatedMeasuringList.BeginBatchChanging();
            // With no selection, the paste position is the end of the list. Otherwise it is the
            // highest selected row, capped at the list count; for example, selected rows 2 and 5
            // give 5, and copied measurings are inserted at 6.
            int rowIndex = dtGrdVwCalculatedMeasurings.SelectedCells.Count == 0
                ? CZGConfig.CalculatedMeasuringList.Count
                : Math.Min(dtGrdVwCalculatedMeasurings.SelectedCells.OfType<DataGridViewCell>().Max(x => x.RowIndex), CZGConfig.CalculatedMeasuringList.Count);

            // Both kinds of paste run inside one named command, and the list's batch changes
            // bracket that command.
            CzgCommand command = new CzgCommand(Properties.Resources.ClipboardToDataGridViewInserter_InsertCellsFromClipBoard_Вставка_значений)
            {
                Action = () =>
                {
                    if (calcMeasurings != null && calcMeasurings.Any())
                    {
                        _viewModel.PasteCalcMeasures(calcMeasurings, rowIndex + 1);
                    }
                    else
                    {
                        if (columnIndex < 0)
                            return;
                        if (isPasteColumn)
                        {
                            // Clipboard text is written down the current column starting at the
                            // selection. Each written cell passes through the end-edit handler
                            // below and the formula content validator.
                            ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dtGrdVwCalculatedMeasurings,
                                new DataGridViewCellEventHandler(dtGrdVwCalculatedMeasurings_CellEndEdit),
                                columnIndex, true, true, columnIndex != 1,
                                _viewModel.CalculatedMeasuringItems.Count, null, null,
                                new ContentValidatorDelegate(CalcMeasServices.EditFormula));
                        }
                        // Pasted formulas are checked on every row, because the paste can cover
                        // several rows.
                        if (columnIndex == clmnMeasuringFormula.Index)
                            ValidateFormula();
                    }
                }
            };
            ExecuteCommand(command);
            CZGConfig.CalculatedMeasuringList.EndBatchChanging();
            Cursor = Cursors.Default;
            dtGrdVwCalculatedMeasurings.Refresh();
            dtGrdVwCalculatedMeasurings.ClearSelection();
            // After pasting copied rows with no current cell, no cell is selected again.
            if (columnIndex == -1 || rowIndex == -1)
                return;
            dtGrdVwCalculatedMeasurings[columnIndex, rowIndex].Selected = true;
        }

        private void dtGrdVwCalculatedMeasurings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DataGridView grid = (DataGridView)sender;
            if (e.ColumnIndex != clmnSmoothCoeff.Index)
                return;
            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (Convert.ToDouble(cell.Value) < 0d)
                cell.Value = 1;
        }

        private int CountSelectedRowDataGridView(DataGridView dt)
        {
            int count = 0;
            // Counts rows whose Selected flag is set. A row counts only when it is selected as a
            // whole, not when just some of its cells are.
            foreach (object item in dt.Rows)
            {
                DataGridViewRow row = item as DataGridViewRow;
                if (row != null && row.Selected)
                    count++;
            }
            return count;
        }

        private void dtGrdVwCalculatedMeasurings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;
            DataGridViewCell cell = dtGrdVwCalculatedMeasurings[e.ColumnIndex, e.RowIndex];
            // Runs each time a cell is formatted, so background colors follow the read-only flags
            // set in OnUpdatingView without any separate recoloring step.
            cell.Style.BackColor = cell.ReadOnly ? SystemColors.Control : SystemColors.Window;
        }
    }
}
