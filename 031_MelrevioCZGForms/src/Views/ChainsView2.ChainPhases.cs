/*
 * Drives the chain-phase list and the parameter panels of the chains view from a shared view model
 * and the loaded configuration. Initialization wires the view model and the vector group corrector
 * control to the configuration and command manager, and uninitialization detaches them. Each view
 * update rebuilds the list, then refreshes the panels for the current chain. Those panels show or
 * hide controls and property rows according to the configuration version, the generator edition
 * and the chain type. Edits to the configuration run as undoable commands whose after-execute
 * steps reload the list and restore the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms.Views
{
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2
    {
        /// <summary>
        /// Sets up the view model and the sample combo once, before any view update runs; the
        /// sample list is also rebuilt on every parameter refresh, so a later change in sample
        /// count still reaches the combo.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            _chainsViewModel.CzgConfig = CZGConfig;
            _chainsViewModel.CommandManager = CzgCommandManager;
            // Sample choices run from 0 to CountSamples - 1; for example, 80 samples give the
            // indices 0 through 79.
            _samples = new BindingSource
            {
                DataSource = Enumerable.Range(0, CZGConfig.Soft.WorkingFrequency.CountSamples).ToList()
            };
            cmbBxSampleForCreatingVector.DataSource = _samples;

            if (CZGConfig.CzgVersion >= "5.0.0.0")
                grpBxCreatingVector.Text = Resources.ChainsView2_VectorParameters;

            // The corrector control is only wired up and initialized when the configuration
            // supports it; otherwise both its button and the control are hidden, and
            // OnUpdatingView then skips its update because the control is not visible.
            if (CZGConfig.IsVectorGroupCorrectorSupported())
            {
                vectorGroupCorrectorButton.Visible = true;
                vectorGroupCorrectorControl.ChainsViewModel = _chainsViewModel;
                vectorGroupCorrectorControl.Config = CZGConfig;
                vectorGroupCorrectorControl.CzgCommandManager = CzgCommandManager;
                vectorGroupCorrectorControl.OnInitalizing();
            }
            else
                vectorGroupCorrectorButton.Visible = vectorGroupCorrectorControl.Visible = false;
            chainFunctionDescriptionLabel.MaximumSize = panel10.Size;
            _chainsViewModel.IsAllOrFullVersion = IsAllGeneratorVersion || IsFullGeneratorVersion;
        }

        /// <summary>
        /// Clears the references in the opposite order to OnInitalizing and only then calls the
        /// base, so nothing set up here outlives the configuration.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _chainsViewModel.CzgConfig = null;
            _chainsViewModel.CommandManager = null;
            vectorGroupCorrectorControl.Config = null;
            vectorGroupCorrectorControl.CzgCommandManager = null;
            base.OnUninitalizing();
        }

        /// <summary>
        /// ReloadChains also refreshes the current chain's panels, so the corrector update that
        /// follows sees the reloaded state.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            ReloadChains();
            if (vectorGroupCorrectorControl.Visible)
                vectorGroupCorrectorControl.UpdateView();

            // Adding a chain stays possible only while the configured analog input count is
            // strictly below the maximum; at equality the button is disabled.
            tsbAddChain.Enabled = CZGConfig.ChainList.GetCurrentAnalogInputCount() < CZGConfig.ChainList.MaxAnalogInputCount;
        }

        private void UpdateRangeLimits()
        {
            checkBoxUseRange.Visible = btnEditLimitsRange.Visible = propViewRangeLimits.Visible = CZGConfig.CzgVersion >= "4.5.0.4";
            if (!checkBoxUseRange.Visible) return;
            btnEditLimitsRange.Visible = propViewRangeLimits.Visible = checkBoxUseRange.Checked;
        }

        /// <summary>
        /// Rebuilds every panel for the chain at CurrentChainIndex. Passing false skips both the
        /// view model Update and the final property view refreshes, which is how ReloadChains calls
        /// it. Nothing is done when no chain is current (-1) or while the corrector button is
        /// checked.
        /// </summary>
        private void UpdateCurrentChainParametersView(bool isPropertyUpdate = true)
        {
            if (_chainsViewModel.CurrentChainIndex == -1 || vectorGroupCorrectorButton.Checked) return;

            _samples.DataSource = Enumerable.Range(0, CZGConfig.Soft.WorkingFrequency.CountSamples).ToList();

            var chainPhase = CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex];
            var group = chainPhase.ChainGroup;
            var chainType = group.ChainType;
            var calcChain = chainPhase as CzgCalculatedChain2;

            var bay = CZGConfig.CzgVersion >= "4.5.0.0" && (group.ZeroHarmonicForCreatingVector != -1 || !chainPhase.SensorInputMode.In(
                        InputSensorMode.CurrentDift, InputSensorMode.AmplitudeMode) && chainType != CzgChainType2.Telemetry
                        && !(calcChain?.SourceChain is CzgTelemetryChain)) ? 1 : 0;
            // Twelve harmonics starting at bay: 0 to 11 when bay is 0, or 1 to 12 when bay is 1.
            var values = Enumerable.Range(bay, 12).ToList();
            // In amplitude mode harmonic 0 is labelled "0 (DC)"; every other entry shows the bare
            // number and carries the number as its value.
            cmbBxHarmonicForCreatingVector.DataSource = values.Select(x => new KeyValuePair<string, int>(
                    chainPhase.SensorInputMode == InputSensorMode.AmplitudeMode && x == 0 ? string.Concat(x, " (DC)") : x.ToString(),
                    x)).ToList();
            cmbBxHarmonicForCreatingVector.DisplayMember = "Key";
            cmbBxHarmonicForCreatingVector.ValueMember = "Value";

            // A stored harmonic of 0 is not in the 1 to 12 range, so it is raised to 1 before the
            // index lookup.
            if (chainPhase.HarmonicForCreatingVector == 0 && bay == 1)
                chainPhase.HarmonicForCreatingVector = bay;
            // A negative harmonic selects harmonic 1 in both ranges: index 1 of 0..11 or index 0
            // of 1..12. A value missing from the list makes IndexOf return -1, which leaves the
            // combo with no selection.
            cmbBxHarmonicForCreatingVector.SelectedIndex = chainPhase.HarmonicForCreatingVector < 0 ? (bay > 0 ? 0 : 1) : (values.IndexOf(chainPhase.HarmonicForCreatingVector));

            if (isPropertyUpdate)
                _chainsViewModel.Update();
            // Nominal is reset to editable with no tooltip here; the calculated-chain branch below
            // may lock it again.
            _chainNominalViewItem.ReadOnly = false;
            _chainNominalViewItem.ToolTipText = string.Empty;

            UpdateRangeLimits();

            // The deadband rows only appear when at least one of IEC 61850, IEC 60870-5-104 or IEC
            // 60870-5-103 is present.
            _chainDeadbandViewItem.Visible = CZGConfig.EthernetProtocols.Iec61850IsPresent || CZGConfig.EthernetProtocols.Iec104IsPresent
                                          || CZGConfig.InterfaceList.Iec103IsPresent;
            _chainDeadbandValueViewItem.Visible = _chainDeadbandViewItem.Visible;

            var isSv = chainPhase.SensorOutput is CzgSvSensorOutput;
            labelSV.Visible = cbASDU.Visible = panel4.Visible = isSv;
            // All and Full editions can always change the sensor output. Other editions can do so
            // only if they are neither Pro nor Free and the current output's sensor is an SV block
            // or a wave fault block; a null output leaves the combo disabled.
            cmbBxSensorOutputs.Enabled = _chainsViewModel.IsAllOrFullVersion || (!IsProGeneratorVersion && !IsFreeGeneratorVersion && (
                                             (chainPhase.SensorOutput?.Sensor is CzgSvBlock)
                                             || (chainPhase.SensorOutput?.Sensor is CzgWaveFaultIzmerBlock)));

            // Rows 0 and 1 can be edited only when running in the generator and the edition is not
            // Free.
            propViewChainGeneralParameters.Items[0].ReadOnly = propViewChainGeneralParameters.Items[1].ReadOnly = (IsInGenerator && !IsFreeGeneratorVersion ? false : true);
            propViewChainGeneralParameters.Items[6].ReadOnly = !_chainsViewModel.IsAllOrFullVersion;
            grpBxRealChainSignal.Visible = (_chainsViewModel.IsAllOrFullVersion || IsFreeBCGeneratorVersion || IsFreeGeneratorVersion) && (chainPhase is CzgRealChain2);
            // In group mode, or in an edition other than All or Full, row 2 and the analog input
            // and source chain panels are hidden. Outside All and Full, the function panel
            // additionally shows only for calculated chains, and its grid is disabled.
            if (_chainsViewModel.GroupMode || !_chainsViewModel.IsAllOrFullVersion)
            {
                propViewChainGeneralParameters.Items[2].Visible = false;
                grpBxRealChainAnalogInputs.Visible = false;
                grpBxVirtualChainSourceChain.Visible = false;
                if (!_chainsViewModel.IsAllOrFullVersion)
                {
                    grpBxCalcChainFunction.Visible = calcChain != null;
                    dtGrdVwChainFunctionParameters.Enabled = false;
                }
            }
            else
            {
                // The else branch makes rows 0 to 3 visible again, since an earlier refresh in
                // group mode may have hidden row 2.
                grpBxRealChainAnalogInputs.Visible = true;
                propViewChainGeneralParameters.Items[0].Visible = propViewChainGeneralParameters.Items[1].Visible = propViewChainGeneralParameters.Items[2].Visible = propViewChainGeneralParameters.Items[3].Visible = true;
            }
            propViewChainGeneralParameters.Items[3].ReadOnly = !IsAllGeneratorVersion && !IsFullGeneratorVersion && !IsFreeBCIntGeneratorVersion && !IsFreeRPAIntGeneratorVersion;
            _chainVisibleViewItem.Visible = !_chainsViewModel.GroupMode && _chainsViewModel.CzgConfig.CzgVersion >= "4.5.0.9" && _chainsViewModel.CzgConfig.CzgVersion != "5.0.0.1";
            _chainVisibleViewItem.ReadOnly = !IsAllGeneratorVersion && !IsFullGeneratorVersion && !IsFreeRPAIntGeneratorVersion && !IsFreeBCIntGeneratorVersion;
            _chainDeadbandValueViewItem.PropertyTitle = _chainsViewModel.CurrentChainGeneralParametersViewModel.DeadbandValueTitle;
            // Create vector
            grpBxCreatingVector.Visible = IsInGenerator;
            
            switch (chainType)
            {
                case CzgChainType2.Real:
                    // Column 1 of the analog inputs grid is a combo column, and its choices come
                    // from the current real chain's analog input list.
                    var transformationColumn = (DataGridViewComboBoxColumn)dtGrdVwAnalogInputs.Columns[1];
                    transformationColumn.DataSource = _chainsViewModel.CurrentRealChainParametersViewModel.AnalogInputList;
                    // The grid's height is set to its preferred height before its group box is
                    // sized, so the box's preferred height includes the resized grid.
                    dtGrdVwAnalogInputs.Height = dtGrdVwAnalogInputs.PreferredSize.Height;
                    grpBxRealChainAnalogInputs.Height = grpBxRealChainAnalogInputs.PreferredSize.Height;
                    break;
                case CzgChainType2.Calculated:
                    var viewModel = _chainsViewModel.CurrentCalculatedChainParametersViewModel;
                    var functionOperandList = viewModel.FunctionOperandList;

                    dtGrdVwChainFunctionParameters.Enabled = true;
                    // One grid row per function operand: column 0 shows the name, and column 1
                    // holds an editor whose cell type depends on the operand type.
                    dtGrdVwChainFunctionParameters.RowCount = functionOperandList.Count;
                    for (var j = 0; j < functionOperandList.Count; j++)
                    {
                        var functionOperand = functionOperandList[j];
                        dtGrdVwChainFunctionParameters[0, j].Value = functionOperand.Name;
                        switch (functionOperand.OperandType)
                        {
                            case ChainFunctionOperandType.CalculatedChain:
                                // A cell of the right type is reused. Otherwise the old cell is
                                // disposed and a new one is put in its place, because a row can
                                // switch operand type between chains.
                                var chainParamCell = dtGrdVwChainFunctionParameters[1, j] as DataGridViewComboBoxCell;
                                if (chainParamCell == null)
                                {
                                    chainParamCell = new DataGridViewComboBoxCell();
                                    dtGrdVwChainFunctionParameters[1, j].Dispose();
                                    dtGrdVwChainFunctionParameters[1, j] = chainParamCell;
                                }
                                // Value and DataSource are cleared before the members are set, so
                                // an old value or list from the previous chain is not matched
                                // against the new display and value members.
                                chainParamCell.Value = null;
                                chainParamCell.DataSource = null;
                                chainParamCell.DisplayMember = StaticReflection.GetMemberName<CalculatedChainParametersViewModel2.ChainChoiceListItem>(e => e.Title);
                                chainParamCell.ValueMember = StaticReflection.GetMemberName<CalculatedChainParametersViewModel2.ChainChoiceListItem>(e => e.ChainPhase);
                                // Operands that cannot be changed show only their text, with no
                                // drop-down button.
                                chainParamCell.DisplayStyle = functionOperand.ValueChangeable
                                    ? DataGridViewComboBoxDisplayStyle.ComboBox
                                    : DataGridViewComboBoxDisplayStyle.Nothing;
                                chainParamCell.DataSource = _chainsViewModel.CurrentCalculatedChainParametersViewModel.
                                    GetAvailableChainsForOperandValue(j);
                                break;
                            case ChainFunctionOperandType.Number:
                                // Function index 14 gets a button cell in place of a text editor;
                                // every other function gets a numeric text cell.
                                if (viewModel.CurrentChain.Function.LzgFunction.Index == 14)
                                {
                                    var buttonParamCell = dtGrdVwChainFunctionParameters[1, j] as DataGridViewButtonCell;
                                    if (buttonParamCell == null)
                                    {
                                        buttonParamCell = new DataGridViewButtonCell();
                                        dtGrdVwChainFunctionParameters[1, j].Dispose();
                                        dtGrdVwChainFunctionParameters[1, j] = buttonParamCell;
                                    }
                                }
                                else
                                {
                                    var numberParamCell = dtGrdVwChainFunctionParameters[1, j] as DataGridViewTextBoxCell;
                                    if (numberParamCell == null)
                                    {
                                        numberParamCell = new DataGridViewTextBoxCell();
                                        dtGrdVwChainFunctionParameters[1, j].Dispose();
                                        dtGrdVwChainFunctionParameters[1, j] = numberParamCell;
                                    }
                                    // Numbers are parsed as double and shown with the six-decimal
                                    // format, except for function index 20, which uses the integer
                                    // format.
                                    numberParamCell.ValueType = typeof(double);
                                    numberParamCell.Style.Format = Features.DoubleParameterFormatN6;
                                    if (viewModel.CurrentChain.Function.LzgFunction.Index == 20)
                                        numberParamCell.Style.Format = Features.IntegerParameterFormat;
                                }
                                break;
                            case ChainFunctionOperandType.IMOS:
                                var imosParamCell = dtGrdVwChainFunctionParameters[1, j] as DataGridViewComboBoxCell;
                                if (imosParamCell == null)
                                {
                                    imosParamCell = new DataGridViewComboBoxCell();
                                    dtGrdVwChainFunctionParameters[1, j].Dispose();
                                    dtGrdVwChainFunctionParameters[1, j] = imosParamCell;
                                }
                                // As with the chain operand cell, the old value and source are
                                // cleared before the IMOS choice list is bound.
                                imosParamCell.Value = null;
                                imosParamCell.DataSource = null;
                                imosParamCell.DisplayMember = StaticReflection.GetMemberName<CalculatedChainParametersViewModel2.ImosItemModel>(e => e.Title);
                                imosParamCell.ValueMember = StaticReflection.GetMemberName<CalculatedChainParametersViewModel2.ImosItemModel>(e => e.Imos);
                                imosParamCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                                imosParamCell.DataSource = _chainsViewModel.CurrentCalculatedChainParametersViewModel.
                                    AvailableImosesForOperandValue;
                                break;
                        }
                        // Applies to each operand cell whatever its type: non-changeable operands
                        // become read-only with the read-only back color, and the operand's value
                        // is written last, after the cell's data source is in place.
                        var cell = dtGrdVwChainFunctionParameters[1, j];
                        cell.ReadOnly = !functionOperand.ValueChangeable;
                        cell.Style.BackColor = cell.ReadOnly ? Features.ReadOnlyCellBackColor : Color.White;
                        cell.Value = functionOperand.Value;
                    }
                    chainFunctionDescriptionLabel.Text = viewModel.FunctionDescription;
                    // For functions that reduce to nominal, the chain's own nominal is locked, and
                    // the tooltip explains that it must be set on the base chain.
                    _chainNominalViewItem.ReadOnly = viewModel.CurrentChain.Function.IsToNominal;
                    if (viewModel.CurrentChain.Function.IsToNominal)
                        _chainNominalViewItem.ToolTipText = Resources.ChainsView2_UpdateCurrentChainParametersView_Номинал_должен_задаваться_у_базовой_цепи_;
                    break;
                case CzgChainType2.Telemetry:
                    // Telemetry chains hide row 1 and always create a vector, so the checkbox is
                    // forced on and the sample combo is enabled.
                    propViewChainGeneralParameters.Items[1].Visible = false;
                    gbTelemetrySignal.Visible = true;
                    chkBxCreatingVector.Checked = cmbBxSampleForCreatingVector.Enabled = true;
                    break;
            }

            gbOscill.Visible = CZGConfig.CzgVersion >= "4.5.0.6" && CZGConfig.Client.IsControlSignalNameNoRASSupported;
            // A new calculated group adds one chain for each chain in the current group. For
            // example, with a maximum of 32 and 28 in use, a 3-chain group gives 31 and the item
            // is enabled, while a 5-chain group gives 33 and it is disabled.
            createCalculatedChainToolStripMenuItem.Enabled = CZGConfig.ChainList.GetCurrentAnalogInputCount() + group.Chains.Count <= CZGConfig.ChainList.MaxAnalogInputCount;
            if (isPropertyUpdate)
            {
                propViewChainGeneralParameters.Refresh();
                propViewAsuParams.Refresh();
                propViewOscill.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the list from the view model, pushes the resulting selection back to it, then
        /// refreshes the parameter panels without a view model update.
        /// </summary>
        private void ReloadChains()
        {
            tsbCreateTelemetryChain.Visible = CZGConfig.CzgVersion >= "4.5.0.1";
            // BeginUpdate and EndUpdate stop the list from repainting for each item added; the
            // flag stays raised for the same span in which items are cleared, added and selected.
            lstVwChains.BeginUpdate();
            _updatingChainPhaseItemList = true;
            lstVwChains.Items.Clear();
            // Each chain's ChainGroup back-reference is set from the group that holds it before
            // any title or current-chain data is read. Both GetChainTitle and the parameter
            // refresh depend on that reference.
            CZGConfig.ChainList.ChainGroups.Each(gr => gr.Chains.Each(ch => ch.ChainGroup = gr));
            for (int i = 0; i < _chainsViewModel.ChainPhaseCount; i++)
            {
                var chainIndex = _chainsViewModel.GetChainPhaseChainIndex(i);
                // Back color alternates by chain index, not by row, so consecutive rows sharing a
                // chain index share a color. For example, chain indices 0,0,0,1,1,1 give three
                // window-colored rows, then three beige rows.
                var bkColor = chainIndex % 2 == 0 ? SystemColors.Window : Color.Beige;
                var fColor = GetChainPhaseItemColor(_chainsViewModel.GetChainPhaseType(i));
                lstVwChains.Items.Add(new ListViewItem
                {
                    Text = _chainsViewModel.GetChainPhaseTitle(i),
                    ForeColor = fColor,
                    Selected = _chainsViewModel.GetChainPhaseSelected(i),
                    BackColor = bkColor
                });
                // The row's Tag holds a separate ListViewItem carrying the same fore and back
                // colors as the row itself.
                lstVwChains.Items[lstVwChains.Items.Count - 1].Tag = new ListViewItem { ForeColor = fColor, BackColor = bkColor };
            }
            if (lstVwChains.SelectedItems.Count > 0)
                lstVwChains.EnsureVisible(lstVwChains.SelectedIndices[0]);
            _updatingChainPhaseItemList = false;
            lstVwChains.EndUpdate();

            // Selected indices are sorted ascending and passed to the view model only if any
            // exist; with no selection, the view model keeps its previous indices.
            var selectedIndicies = (from int item in lstVwChains.SelectedIndices
                                    orderby item
                                    select item).ToList();
            if (selectedIndicies.Any())
                _chainsViewModel.SelectedChainPhaseIndices = selectedIndicies.ToList();
            // If no chain is current, the first chain becomes current before the panels are
            // refreshed.
            if (_chainsViewModel.CurrentChainIndex == -1)
                _chainsViewModel.CurrentChainIndex = 0;
            UpdateCurrentChainParametersView(false);
            if (lstVwChains.Items.Count > 0)
                lstVwChains.FocusedItem = lstVwChains.Items[0];
        }

        /// <summary>
        /// Titles are rewritten in place only when the list still has one row per chain phase; if
        /// the counts differ, nothing is changed and a full ReloadChains is needed.
        /// </summary>
        private void UpdateChainPhaseItemsTitles()
        {
            if (_chainsViewModel.ChainPhaseCount != lstVwChains.Items.Count) return;
            foreach (var i in Enumerable.Range(0, _chainsViewModel.ChainPhaseCount))
                lstVwChains.Items[i].Text = _chainsViewModel.GetChainPhaseTitle(i);
            propViewChainGeneralParameters.Refresh();
        }

        /// <summary>
        /// Joins the group name and the chain name with a space, in the current culture; for
        /// example, group "G1" and chain "A" give "G1 A".
        /// </summary>
        private static string GetChainTitle(CzgChain2 chainPhase)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", chainPhase.ChainGroup.Name, chainPhase.Name);
        }

        /// <summary>
        /// Maps a list row straight to the ChainList entry at the same index, so this holds only
        /// while the list rows follow ChainList order.
        /// </summary>
        private CzgChain2 GetListItemChainPhase(ListViewItem item)
        {
            return CZGConfig.ChainList[item.Index];
        }

        /// <summary>
        /// Clears the selection first, so a null list leaves nothing selected. Rows are then
        /// selected by checking each one's chain against the given list with Contains.
        /// </summary>
        private void SetSelectedChainPhases(IList<CzgChain2> chains)
        {
            lstVwChains.SelectedItems.Clear();
            if (chains == null) return;
            foreach (ListViewItem item in lstVwChains.Items)
            {
                var chainPhase = GetListItemChainPhase(item);
                if (chains.Contains(chainPhase))
                    item.Selected = true;
            }
        }

        /// <summary>
        /// Chain types that have no entry in ChainColors fall back to the window text color.
        /// </summary>
        private static Color GetChainPhaseItemColor(CzgChainType2 chainType)
        {
            Color color;
            if (!ChainColors.TryGetValue(chainType, out color))
                color = SystemColors.WindowText;
            return color;
        }

        /// <summary>
        /// Changed properties get the changed-value fore color, and read-only rows get the disabled
        /// back color. In primary display mode the deadband is shown multiplied by the
        /// transformation, for example 0.5 × 100 = 50. Only the displayed value changes here, not
        /// the view model.
        /// </summary>
        private void PropertyValueCellFormatting(PropertiesViewCellFormattingEventArgs e)
        {
            var propertyName = e.PropertyItem.DataPropertyName;
            var isPropertyChanged = _chainsViewModel.CurrentChainGeneralParametersViewModel.IsPropertyChanged(propertyName);
            if (isPropertyChanged)
                e.Style.ForeColor = Settings.Default.ChangedValueForeColor;
            if (e.PropertyItem.ReadOnly)
                e.Style.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
            if (IsPrimaryDisplayMode)
            {
                if (propertyName == StaticReflection.GetMemberName<ChainGeneralParametersViewModel2, double>(_chainsViewModel.CurrentChainGeneralParametersViewModel, expr => expr.DeadbandValue))
                    e.Value = _chainsViewModel.CurrentChainGeneralParametersViewModel.DeadbandValue * _chainsViewModel.CurrentChainGeneralParametersViewModel.Transformation;
                // This runs on every formatting call in primary mode, whatever property is being
                // formatted, and keeps row 1's step cell scaled by the same transformation.
                propViewAsuParams.Items[1].StepDataGridViewCell.Value = _chainsViewModel.CurrentChainGeneralParametersViewModel.DeadbandStepValue * _chainsViewModel.CurrentChainGeneralParametersViewModel.Transformation;
            }
        }

        /// <summary>
        /// Resizing is deferred to idle time, so several size changes in a row lead to one column
        /// resize. The flag is cleared once the resize is done.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (m_lstVwChainsSizeChanged)
            {
                lstVwChains.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwChainsSizeChanged = false;
            }
        }

        private void OnLstVwChainsSizeChanged()
        {
            m_lstVwChainsSizeChanged = true;
        }

        /// <summary>
        /// Application.Idle is a static event, so the handler is added when the form is shown and
        /// removed when it closes; otherwise the closed form would stay referenced and keep
        /// receiving idle calls.
        /// </summary>
        protected override void OnShown(EventArgs ev)
        {
            base.OnShown(ev);
            Application.Idle += Application_Idle;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
            base.OnFormClosed(e);
        }

        public override bool IsCzgCommandsTemplateRealized => true;

        /// <summary>
        /// The frequency group form is shown with the configuration and the current chain, and it
        /// is disposed when Execute returns.
        /// </summary>
        private void EditFrequencyGroups(CzgChain2 currentChainPhase)
        {
            using (var frequencyGroupForm = new FrequencyGroupForm2())
            {
                frequencyGroupForm.Execute(CZGConfig, currentChainPhase);
            }
        }

        private void ChangeRealChainAnalogInput(CzgRealChain2 chainPhase, int analogInputIndex, CzgAnalogInput analogInput)
        {
            // Assigning the same input object again is skipped, so no command and no undo step is
            // recorded for it.
            if (ReferenceEquals(chainPhase.AnalogInputs[analogInputIndex], analogInput))
                return;
            int j = analogInputIndex;

            ExecuteCommand(Resources.ChainsView2_ChangeRealChainAnalogInput_Изменение_аналоговых_выходов_цепи__0_,
                GetChainTitle(chainPhase)).Action(() =>
                {
                    chainPhase.AnalogInputs[j] = analogInput;
                });
        }

        /// <summary>
        /// Adds, within a single command, a calculated group with the source group's chain mode. It
        /// holds one chain per source chain, each with the same name and using the function at
        /// index 2 of the LZG chain function list.
        /// </summary>
        private void CreateChainAdducedToNominal(CzgChainGroup sourceChain)
        {
            ExecuteCommand(Resources.ChainsView2_CreateChainAdducedToNominal_Приведение_цепей_по_номиналу)
                .WithArguments(new { czgConfig = CZGConfig, sourceChain })
                .Action(args =>
                {
                    var chainList = CZGConfig.ChainList;
                    var newCalcGroup = (CzgCalculatedChainGroup)chainList.AddChainGroup(CzgChainType2.Calculated, args.sourceChain.ChainMode);
                    // The source group's Ru, En and Es name values and the new group's Name_Param
                    // are passed here, with null as the last argument.
                    args.sourceChain.GetFreeChainNameParam(new[] { args.sourceChain.Name_Param.Ru, args.sourceChain.Name_Param.En, args.sourceChain.Name_Param.Es },
                                                           newCalcGroup.Name_Param, null);
                    LzgChainFunction2 plusFunction = args.czgConfig.LZGConfig.ChainFunctionList[2];

                    for (int i = 0; i < args.sourceChain.Chains.Count; i++)
                    {
                        var newCalcChain = newCalcGroup.AddChain();
                        newCalcChain.Name = args.sourceChain.Chains[i].Name;
                        // Both operands of each new chain refer to the same source chain.
                        var operands = new[]
                        {
                            new CzgChainFunctionOperand2(ChainFunctionOperandType.CalculatedChain, args.sourceChain.Chains[i]),
                            new CzgChainFunctionOperand2(ChainFunctionOperandType.CalculatedChain, args.sourceChain.Chains[i])
                        };
                        newCalcChain.Function = new CzgChainFunction2(plusFunction, operands);
                    }
                    // Nominals of the to-nominal chains are corrected after every new chain has
                    // its function, so the new chains are included.
                    chainList.CorrectNominalsOfToNominalChains();
                    // The new group is returned from the action so that the after-execute step can
                    // select its chains.
                    return new { calcChain = newCalcGroup };
                })
                .AfterExecute(result =>
                {
                    // The list is reloaded before selecting, because SetSelectedChainPhases only
                    // finds chains that already have a row.
                    ReloadChains();
                    SetSelectedChainPhases(result.calcChain.Chains);
                });
        }
    }
}
