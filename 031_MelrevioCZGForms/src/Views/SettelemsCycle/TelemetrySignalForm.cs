/*
 * Adapts the shared cycle-signal form to measurement signals. The constructor sets the view
 * model's class to Measurements and inserts unit, primary-processing and time-interval columns
 * right after the input-selection column. It also binds the coordination column to its mode list
 * and adds three parameter rows. The overrides keep these in step with the base form. Adding a
 * signal takes Main or Calculated from the open tab and then rebuilds the signal lists. The extra
 * columns show only for Main signals, the parameter rows follow flags on the current signal, and
 * the interval cell accepts only non-negative integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.SettlementCycle;

namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    /// <summary>
    /// Форма телеизмерения
    /// </summary>
    public partial class TelemetrySignalForm : TelealarmSignalFormBase
    {
        /// <summary>
        /// The form creates and owns these three columns and disposes them in Dispose.
        /// </summary>
        private DataGridViewTextBoxColumn _unitColumn = new DataGridViewTextBoxColumn(); // Единица измерения
        private DataGridViewComboBoxObjectListColumn _primaryMethodColumn = new DataGridViewComboBoxObjectListColumn(); // Способ первичной обработки
        private DataGridViewTextBoxColumn _timeIntervalColumn = new DataGridViewTextBoxColumn(); // Интервал времени первичной обработки

        /// <summary>
        /// Choices for the coordination column: each item pairs display text with a TISyncMode
        /// value.
        /// </summary>
        private readonly System.Collections.Generic.List<ComboBoxDataItem> СoordinationMeasureValues = new System.Collections.Generic.List<ComboBoxDataItem>
        {
            new ComboBoxDataItem(Properties.Resources.SCycleSignalFormBase_none, TISyncMode.None),
            new ComboBoxDataItem(Properties.Resources.MeasurementCycleSignalForm_averaging, TISyncMode.averaging),
            new ComboBoxDataItem(Properties.Resources.MeasurementCycleSignalForm_maximum_x_, TISyncMode.maximumAbs),
        };

        /// <summary>
        /// Choices for the primary-processing column: Val is the stored ProcessingMethod and Txt is
        /// the text shown.
        /// </summary>
        private readonly System.Collections.Generic.List<ComboBoxDataItem> PrimaryMethodValues = new System.Collections.Generic.List<ComboBoxDataItem>
        {
            new ComboBoxDataItem(Properties.Resources.SCycleSignalFormBase_none, ProcessingMethod.None),
            new ComboBoxDataItem(Properties.Resources.MeasurementCycleSignalForm_averaging, ProcessingMethod.averaging),
            new ComboBoxDataItem(Properties.Resources.MeasurementCycleSignalForm_antecedent, ProcessingMethod.antecedent),
            new ComboBoxDataItem(Properties.Resources.MeasurementCycleSignalForm_median, ProcessingMethod.median),
        };

        public TelemetrySignalForm()
        {
            InitializeComponent();
            // Selects measurement signals in the view model before the grid and parameter rows are
            // extended.
            ViewModel.SelectedClass = CycleSignalClass.Measurements;

            // Колонка "Единица измерения"
            dgvSignals.Columns.Insert(clmnSelectInput.Index + 1, _unitColumn);
            // The unit column goes at the input column's index plus one. Each later column is
            // inserted after the previous one's Index, giving the order input, unit, primary
            // method, interval.
            _unitColumn.HeaderText = Properties.Resources.MeasurementCycleSignalForm_Unit;
            _unitColumn.Name = "unitColumn";
            _unitColumn.DataPropertyName = nameof(CycleSignalItemViewModel.Unit);
            // Unit text is limited to 16 characters in the cell editor.
            _unitColumn.MaxInputLength = 16;
            
            // Колонка "Способ первичной обработки"
            dgvSignals.Columns.Insert(_unitColumn.Index + 1, _primaryMethodColumn);
            _primaryMethodColumn.HeaderText = Properties.Resources.MeasurementCycleSignalForm_Primary_processing_method;
            _primaryMethodColumn.Name = "primaryMethodColumn";
            _primaryMethodColumn.DataSource = PrimaryMethodValues;
            _primaryMethodColumn.ValueMember = "Val";
            _primaryMethodColumn.DisplayMember = "Txt";
            // Cells bind to ProcessingMethod on the row's view model, so the chosen item's Val is
            // written there.
            _primaryMethodColumn.DataPropertyName = nameof(CycleSignalItemViewModel.ProcessingMethod);

            // Колонка "Интервал времени первичной обработки"
            dgvSignals.Columns.Insert(_primaryMethodColumn.Index + 1, _timeIntervalColumn);
            _timeIntervalColumn.HeaderText = Properties.Resources.MeasurementCycleSignalForm_Time_interval_of_primary_processing_s;
            _timeIntervalColumn.Name = "TimeIntervalColumn";
            _timeIntervalColumn.DataPropertyName = nameof(CycleSignalItemViewModel.TimeInterval);
            // The column is typed as int so the grid parses edits into integers.
            // dgvSignals_CellValidating first rejects negative or non-numeric text.
            _timeIntervalColumn.ValueType = typeof (int);

            // The coordination column comes from the base form. Here it gets the measurement modes
            // and binds to TISyncMode.
            CoordinationColumn.DataSource = СoordinationMeasureValues;
            CoordinationColumn.ValueType = typeof (TISyncMode);
            CoordinationColumn.DataPropertyName = nameof(CycleSignalItemViewModel.TISyncMode);

            // Параметры
            propViewControlsParams.Items.Add(new PropertiesViewItem
            {
                PropertyTitle = Properties.Resources.MeasurementCycleSignalForm_Technological_range__Min__Max_,
                DataPropertyName = nameof(CycleSignalItemViewModel.TechnologicalRange),
            });
            // UpdateControlParams looks up these rows by the same property names to toggle their
            // visibility.
            propViewControlsParams.Items.Add(new PropertiesViewItem
            {
                PropertyTitle = Properties.Resources.MeasurementCycleSignalForm_Control_of_non_change_Δ_t1_s,
                DataPropertyName = nameof(CycleSignalItemViewModel.NonChangeControl),
            });
            propViewControlsParams.Items.Add(new PropertiesViewItem
            {
                PropertyTitle = Properties.Resources.MeasurementCycleSignalForm_Difference_between_sets__Δ__t2__s_,
                DataPropertyName = nameof(CycleSignalItemViewModel.DifferenceBetweenKits),
            });
        }

        protected override void actAddSignaling_Execute(object sender, EventArgs e)
        {
            // The signal type follows the open tab: the calculated tab gives Calculated, and any
            // other tab gives Main.
            var typeSignal = tcMain.SelectedTab == tpCalculated ? CycleSignalType.Calculated : CycleSignalType.Main;
            var param = new KeyValuePair<CycleSignalClass, CycleSignalType>(CycleSignalClass.Measurements, typeSignal);
            ViewModel.AddMeasuringSignalCommand.Execute(param);
            // Rebuilds the combo-box sources after the add.
            UpdateImoses();
        }

        protected override void UpdateImoses()
        {
            // Keeps signals that are either not CP signals or are settlement-cycle signals, and
            // whose discrete signal comes from ITU. A signal with no discrete signal yields null
            // for the type and is dropped.
            var discrete = CZGConfig.Matrix.ImosList.Where(x => !x.IsCPSignal || x.IsSettlementCycleSignal)
                .Where(x => x.DiscreteSignal?.SchemeSignalType == LogicSignalType.DiscreteFromItu)
                .Select(x => new ComboBoxDataItem(x.Name, x)).ToList();
            // A "none" entry with a null value heads the list. The same list object feeds both the
            // allow row and the unreliability row. The manual-entry list, built below from primary
            // discrete signals, gets no such entry.
            discrete.Insert(0, new ComboBoxDataItem(Properties.Resources.SCycleSignalFormBase_none, null));
            ((PropertiesViewComboBoxItem)propViewManualEnter.Items[nameof(CycleSignalItemViewModel.AllowSignal)]).DataSource = discrete;
            ((PropertiesViewComboBoxItem)propViewControlsParams.Items[nameof(CycleSignalItemViewModel.UnreliabilitySignal)]).DataSource = discrete;
            ((PropertiesViewComboBoxItem)propViewManualEnter.Items[nameof(CycleSignalItemViewModel.ManualEnterSignal)]).DataSource =
                CZGConfig.Matrix.ImosList.Where(x => !x.IsCPSignal || x.IsSettlementCycleSignal)
                    .Where(x => x.DiscreteSignal?.SchemeSignalType == LogicSignalType.PrimaryDiscrete)
                    .Select(x => new ComboBoxDataItem(x.Name, x)).ToList();
        }

        protected override void UpdateColumsView()
        {
            base.UpdateColumsView();
            // The chained assignment gives all three extra columns the same visibility: shown for
            // Main signals, hidden for Calculated ones.
            _timeIntervalColumn.Visible = _primaryMethodColumn.Visible 
            = _unitColumn.Visible = ViewModel.SelectedType == CycleSignalType.Main;
        }

        public override void UpdateControlParams()
        {
            base.UpdateControlParams();

            // When there is no current signal, ?? false hides the row.
            propViewControlsParams.Items[nameof(CycleSignalItemViewModel.TechnologicalRange)].Visible 
            = ViewModel.CurrentCycleSignal?.SettlementCycleSignal.TechnologicalRrangeParametersEnabled ?? false;
            propViewControlsParams.Items[nameof(CycleSignalItemViewModel.NonChangeControl)].Visible
            = ViewModel.CurrentCycleSignal?.SettlementCycleSignal.NonChangeControlParametersEnabled ?? false;
            // The kit-difference row needs both the config-wide sync flag and the signal's own
            // flag, so turning sync off hides it for every signal.
            propViewControlsParams.Items[nameof(CycleSignalItemViewModel.DifferenceBetweenKits)].Visible 
            = CZGConfig.SettlementCycle.SyncEnabled && (ViewModel.CurrentCycleSignal?.SettlementCycleSignal.DifferenceBetweenKitsParametersEnabled ?? false);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Each column is disposed and then nulled, so ?. skips columns already released if
                // Dispose runs again.
                _unitColumn?.Dispose();
                _unitColumn = null;
                _primaryMethodColumn?.Dispose();
                _primaryMethodColumn = null;
                _timeIntervalColumn?.Dispose();
                _timeIntervalColumn = null;
            }
            base.Dispose(disposing);
        }

        protected override void dgvSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int num; //Временя первичной обработки интервал времени первичной обработки

            // Only the time-interval column is validated here.
            if (dgvSignals.Columns[e.ColumnIndex] == _timeIntervalColumn)
            {
                // TryParse fails for text, empty cells and values above int.MaxValue, and num < 0
                // catches negatives. For example, "30" passes, while "-5" or "abc" shows the 0 to
                // int.MaxValue range error.
                if (!int.TryParse(e.FormattedValue.ToString(), out num) || num < 0)
                {
                    Common.Common.ShowError(Properties.Resources.SwitchResourceControl_MustBeInRange, new object[] { 0, int.MaxValue });
                    // CancelEdit drops the typed text and restores the cell's previous value.
                    dgvSignals.CancelEdit();
                }
            }
        }
    }
}
