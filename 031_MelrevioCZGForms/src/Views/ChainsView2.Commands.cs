/*
 * Connects the chains view's list, combo boxes, grids, property views and Crad actions to the
 * chains view model and the loaded CZG configuration. Most actions pair an Update handler, which
 * computes Enabled from the license mode, the current chain index and the number of free analog
 * inputs, with an Execute handler that runs a view model command, opens a dialog or edits the
 * configuration. Grid and property-view handlers parse and check typed values before they reach
 * the view model, and revert the cell or cancel the edit when a value is rejected. The
 * _updatingChainPhaseItemList flag keeps selection changes made in code apart from clicks by the
 * user. ApplyLicensePermissions sets isAddEnabledMode and limitedMode, which several Update
 * handlers read later.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Utils;

#endregion

namespace Melrevio.CZGForms.Views
{
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2
    {
        public void RequestUpdateCurrentChainPhaseParametersView()
        {
            // The update action is created once, on the first request, and the cached instance is
            // reused by every later request.
            if(_viewUpdateAction_UpdateCurrentChainPhaseParameters == null)
            {
                // The delegate reads _isUpdatingChains when it runs, not when it is created, so
                // the flag's value at update time is what gets passed.
                _viewUpdateAction_UpdateCurrentChainPhaseParameters = CreateViewUpdateAction(delegate { UpdateCurrentChainParametersView(_isUpdatingChains); });
            }
            RequestViewUpdateAction(_viewUpdateAction_UpdateCurrentChainPhaseParameters);
        }

        public void RequestUpdateChainPhaseItemsTitles()
        {
            // Titles are only refreshed while chains are being updated; outside that state the
            // request is dropped.
            if(!_isUpdatingChains)
            {
                return;
            }
            if(_viewUpdateAction_UpdateChainPhaseItemsTitles == null)
            {
                // Created once on the first accepted request and cached for reuse, as with the
                // parameters update action.
                _viewUpdateAction_UpdateChainPhaseItemsTitles = CreateViewUpdateAction(UpdateChainPhaseItemsTitles);
            }
            RequestViewUpdateAction(_viewUpdateAction_UpdateChainPhaseItemsTitles);
        }

        public void UpdateChainPhaseItemsSelection()
        {
            // Raised while selection is set in code, so lstVwChains_SelectedIndexChanged does not
            // overwrite oldLstVwChainsSelectedItemsIndex with indices it did not get from the
            // user.
            _updatingChainPhaseItemList = true;
            // Copied into a list once, so the view model's sequence is not enumerated again for
            // each list item.
            List<int> selectedIndices = _chainsViewModel.SelectedChainPhaseIndices.ToList();
            foreach(ListViewItem item in lstVwChains.Items)
            {
                item.Selected = selectedIndices.Contains(item.Index);
            }
            _updatingChainPhaseItemList = false;
        }

        private void lstVwChains_SizeChanged(object sender, EventArgs e)
        {
            OnLstVwChainsSizeChanged();
        }

        private void lstVwChains_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection is ignored, so the last recorded index survives a click on blank
            // space.
            var itm = (ListView)sender;
            if(itm.SelectedItems.Count == 0)
            {
                return;
            }
            if(!_updatingChainPhaseItemList)
            {
                // Only the first selected index is kept, even when several phases are selected.
                oldLstVwChainsSelectedItemsIndex = itm.SelectedIndices[0];
            }
        }

        private void lstVwChains_MouseClick(object sender, MouseEventArgs e)
        {
            if(lstVwChains.Items.Count > 0 || !_updatingChainPhaseItemList)
            {
                // Repaints any invalidated areas of the list before the selection is read back
                // from the items.
                lstVwChains.Update();
                // The view model gets the indices of every item selected in the list, and the
                // parameters panel is then rebuilt for that selection.
                _chainsViewModel.SelectedChainPhaseIndices =
                    lstVwChains.Items.Cast<ListViewItem>().Where(itm => itm.Selected).Select(item => item.Index);
                UpdateCurrentChainParametersView(false);
            }
        }

        private void cmbBxSensors_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo box binds sensor blocks as values, so SelectedValue is cast straight to
            // the sensor type.
            _chainsViewModel.CurrentRealChainParametersViewModel.Sensor = (CzgSensorBlock2)cmbBxSensors.SelectedValue;
        }

        private void cmbBxSensorOutputs_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _chainsViewModel.CurrentRealChainParametersViewModel.SensorOutput = (ICzgSensorOutput2)cmbBxSensorOutputs.SelectedValue;
        }

        private void comboBoxSensorOutputDiapason_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Items in this combo are SensorOutputDiapasonChoiseListItem objects, and their Value
            // is stored as the diapason index.
            _chainsViewModel.CurrentRealChainParametersViewModel.SensorOutputDiapasonIndex = ((SensorOutputDiapasonChoiseListItem)comboBoxSensorOutputDiapason.SelectedItem).Value;
        }

        #region Command handlers

        /// <summary>
        /// Shared BeforeExecute handler: it recomputes the action's state just before it runs and
        /// cancels execution whenever the freshly computed state is disabled.
        /// </summary>
        private void Action_BeforeExecute(object sender, CancelEventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.DoUpdate();
            e.Cancel = !action.Enabled;
        }

        private void actRemoveChainPhases_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // Removal needs both the license-based add mode set in ApplyLicensePermissions and the
            // view model's own check on the current selection.
            action.Enabled = isAddEnabledMode && _chainsViewModel.RemoveSelectedChainPhasesCommand.Enabled;
        }

        private void actRemoveChainPhases_Execute(object sender, EventArgs e)
        {
            // The handler only returns early when every one of the five editors returns false from
            // CancelEdit; a true result from any of them lets removal go ahead.
            if(!propViewChainGeneralParameters.CancelEdit() &&
               !dtGrdVwAnalogInputs.CancelEdit() &&
               !dtGrdVwChainFunctionParameters.CancelEdit() &&
               !propViewOscill.CancelEdit() &&
               !propViewAsuParams.CancelEdit())
            {
                return;
            }

            // Focus moves to the list before the command runs, away from the editors whose edits
            // were just cancelled.
            lstVwChains.Focus();
            _chainsViewModel.RemoveSelectedChainPhasesCommand.Execute();
        }


        private void actAddRealChian_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // With a null CZGConfig both operands become null int?, and a comparison of nulls is
            // false, so the action is disabled. Otherwise one more input must fit: for example, 15
            // used of 16 enables it, and 16 of 16 does not.
            action.Enabled = isAddEnabledMode &&
                                    CZGConfig?.ChainList.GetCurrentAnalogInputCount() <
                                    CZGConfig?.ChainList.MaxAnalogInputCount;
        }

        private void actAddRealChian_Execute(object sender, EventArgs e)
        {
            using(var dlg = new CreateRealChainForm2(CzgCommandManager))
            {
                if(dlg.Execute(CZGConfig))
                {
                    // Chains are reloaded only when the dialog reports that a chain was created.
                    ReloadChains();
                }
            }
        }

        private void actCreateLinearChain_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // At least three analog inputs must still be free: with a maximum of 16 and 14 in use,
            // only 2 are free and the action is disabled.
            action.Enabled = _chainsViewModel.CreateLinearChainFromCurrentChainEnabled && CZGConfig.ChainList.MaxAnalogInputCount - CZGConfig.ChainList.GetCurrentAnalogInputCount() >= 3;
        }

        private void actCreateLinearChain_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateLinearChainFromCurrentChain(11);
        }

        private void actCreateToNominalChain_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // A negative index means no current chain, which disables the action. The whole chain
            // group has to fit: for example, 10 inputs used plus a group of 3 chains gives 13,
            // which is allowed under a maximum of 16. Groups in TOPhase mode are excluded.
            var chain = _chainsViewModel.CurrentChainIndex >= 0 ? CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex] : null;
            action.Enabled =
                chain != null &&
                chain.ChainGroup.ChainMode != CzgChainMode.TOPhase &&
                CZGConfig.ChainList.GetCurrentAnalogInputCount() + chain.ChainGroup.Chains.Count <= CZGConfig.ChainList.MaxAnalogInputCount;
        }

        private void actCreateToNominalChain_Execute(object sender, EventArgs e)
        {
            // Assumes CurrentChainIndex points at an existing chain; the Update handler above
            // checks this before the action is enabled.
            var chain = CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex];
            this.CreateChainAdducedToNominal(chain.ChainGroup);
        }

        private void actMoveChainsUp_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.MoveUpSelectedChainsCommand.Execute();
        }

        private void actMoveChainsDown_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.MoveDownSelectedChainsCommand.Execute();
        }

        private void actEditFrequencyGroups_Execute(object sender, EventArgs e)
        {
            // Indexes the chain list directly with the current index and opens the frequency-group
            // editor for that chain.
            var chain = CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex];
            EditFrequencyGroups(chain);
        }

        private void dtGrdVwAnalogInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //После редактирования в гриде проверяется выбор пользователя на его корректность.
            if(e.ColumnIndex == 1)
            {
                // The row index is passed on as the position of the analog input inside the real
                // chain; header rows (negative index) are ignored.
                int count = e.RowIndex;
                if(count < 0)
                {
                    return;
                }
                var grd = (DataGridView)sender;
                // The current chain is cast to a real chain, since this grid only lists the analog
                // inputs of real chains.
                var chain = (CzgRealChain2)CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex];
                ChangeRealChainAnalogInput(chain, count, (CzgAnalogInput)grd[e.ColumnIndex, count].Value);
            }
        }

        private void cmbBxHarmonicForCreatingVector_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo holds KeyValuePair<string, int> items, and the int part is the harmonic
            // number.
            var numberHarmonic = (int)((KeyValuePair<string, int>)cmbBxHarmonicForCreatingVector.SelectedItem).Value;
            // The chain group is found by matching its name to the current chain name; without a
            // match nothing is changed and the chains are not reloaded.
            var ChainGroups = CZGConfig.ChainList.ChainGroups.FirstOrDefault(x => x.Name.Equals(_chainsViewModel.CurrentChainGeneralParametersViewModel.ChainName));
            if(ChainGroups == null)
            {
                return;
            }
            var currentChain = _chainsViewModel.CurrentChainGeneralParametersViewModel.CurrentChain;
            // The description given to ExecuteCommand is built from the group name, the old
            // harmonic and the new one, and the delegate is passed as the change to perform. The
            // delegate captures numberHarmonic, ChainGroups and currentChain.
            ExecuteCommand(string.Format(Resources.AnalogInputsForm_ChangeCurrentRealVectorHarmonic_Изменение_номера_гармоники_вектора,
                ChainGroups.Name,
                _chainsViewModel.CurrentChainGeneralParametersViewModel.HarmonicForCreatingVector,
                numberHarmonic),
                delegate
                {
                    // Picking harmonic 0 for a group of more than one chain splits the current
                    // chain out through ChaingGroupDrop. In every other case the harmonic is
                    // stored directly, and harmonic 0 also switches the chain to TOPhase mode.
                    if(currentChain != null &&
                       numberHarmonic == 0 &&
                       ChainGroups.Chains.Count > 1)
                    {
                        CZGConfig.ChainList.ChaingGroupDrop(ChainGroups, currentChain, numberHarmonic);
                    }
                    else
                    {
                        _chainsViewModel.CurrentChainGeneralParametersViewModel.HarmonicForCreatingVector = numberHarmonic;
                        if(numberHarmonic == 0)
                        {
                            _chainsViewModel.CurrentChainGeneralParametersViewModel.ChainMode = CzgChainMode.TOPhase;
                        }
                    }
                }
            );

            // Runs after the command, whichever branch the delegate took.
            if(this.CZGConfig.IsHarmonicAC_DC())
            {
                Common.Common.ShowInfo(CZGLib.Properties.Resources.SignalHarmonicChaged_CalibrationRequired);
            }

            if(numberHarmonic == 0 && ChainGroups.FrequencyGroup != null)
            {
                // The group number is shown one-based: a frequency group with Index 0 appears as 1
                // in the message. The link to the group is then cleared, outside the command
                // delegate.
                Common.Common.ShowInfo(string.Format(CZGLib.Properties.Resources.SignalHarmonicChaged_ChangeFrequencyGroup,
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.ChainName,
                    ChainGroups.FrequencyGroup.Index + 1));
                ChainGroups.FrequencyGroup = null;
            }

            // Reloads the chain views once all of the changes above are done.
            ReloadChains();
        }

        private void cmbBxSampleForCreatingVector_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo holds boxed ints, so SelectedItem is unboxed directly.
            _chainsViewModel.CurrentChainGeneralParametersViewModel.SampleForCreatingVector = (int)cmbBxSampleForCreatingVector.SelectedItem;
        }

        #region property grid view

        private void propViewChainGeneralParameters_PropertyValueCellParsing(object sender, PropertiesViewCellParsingEventArgs e)
        {
            // The edited property is identified by its bound name and compared with names taken
            // from view model property expressions, so the checks follow renamed properties.
            string memberName = e.PropertyItem.DataPropertyName;

            var viewModel = _chainsViewModel.CurrentChainGeneralParametersViewModel;
            //Пользователь не может ввести в поле "Имя цепи" значение, состоящее только из пробелов,
            //так как это совершенно бессмысленно.
            if(memberName == viewModel.GetMemberName(expr => expr.ChainName) ||
               memberName == viewModel.GetMemberName(expr => expr.PhaseName))
            {
                // A null value is treated as empty, and a value made only of spaces becomes empty
                // here, which the validating handler then rejects for the chain name.
                e.Value = (((string)e.Value ?? string.Empty)).Trim();
                e.ParsingApplied = true;
                return;
            }

            if(memberName == viewModel.GetMemberName(expr => expr.Nominal) ||
               memberName == viewModel.GetMemberName(expr => expr.Transformation) ||
               memberName == viewModel.GetMemberName(expr => expr.Deadband) ||
               memberName == viewModel.GetMemberName(expr => expr.DeadbandValue))
            {
                double doubleValue;
                // When parsing fails, the typed text is left as it is and ParsingApplied stays
                // unset.
                if(DataParser.TryParseDouble((string)e.Value, out doubleValue))
                {
                    // In primary display mode an absolute deadband is divided by the chain's
                    // transformation factor before it is stored: with 100 typed and a factor of
                    // 10, the value becomes "10". The result is written back as text in the
                    // current culture.
                    e.Value = IsPrimaryDisplayMode && memberName == viewModel.GetMemberName(expr => expr.DeadbandValue) ? (doubleValue / CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex].Transformation).ToString(CultureInfo.CurrentCulture) : doubleValue.ToString(CultureInfo.CurrentCulture);
                    e.ParsingApplied = true;
                }
            }
        }

        private void propViewChainGeneralParameters_PropertyValueCellFormatting(object sender, PropertiesViewCellFormattingEventArgs e)
        {
            // Formatting is handed to the shared PropertyValueCellFormatting helper.
            PropertyValueCellFormatting(e);
        }

        private void propViewChainGeneralParameters_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            string memberName = e.PropertyItem.DataPropertyName;

            var viewModel = _chainsViewModel.CurrentChainGeneralParametersViewModel;

            string parametrValue = e.FormattedValue.ToString();
            // When the current index does not point at a chain in the list, the edit is not
            // checked at all.
            if(_chainsViewModel.CurrentChainIndex.NotInRange(0, CZGConfig.ChainList.Count - 1))
            {
                return;
            }

            CzgChain2 curChain = CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex];

            #region Name

            if(memberName == viewModel.GetMemberName(ent => ent.ChainName))
            {
                // An empty name cancels the edit, unless the row is read-only, and shows an error.
                if(String.IsNullOrEmpty(parametrValue))
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(Resources.ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Имя_цепи_не_может_быть_пустым_);
                }
                else if((parametrValue.Length + curChain.Name.Length + 1) > Settings.Default.MaxSignalDesignationLength)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(string.Format (Resources.ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters,
                                                            Resources.ChainsView2_ChainsView2_Название_цепи,
                                                            Resources.ChainsView2_ChainsView2_Название_фазы_цепи,
                                                            Settings.Default.MaxSignalDesignationLength - 1));
                }
            }

            #endregion

            #region PhaseName

            if(memberName == viewModel.GetMemberName(ent => ent.PhaseName))
            {
                // Same length rule as for the name, but here the group's name is combined with the
                // new phase name.
                if(parametrValue != null && (curChain.ChainGroup.Name.Length + parametrValue.Length + 1) > Settings.Default.MaxSignalDesignationLength)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(string.Format(Resources.ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters,
                                                                Resources.ChainsView2_ChainsView2_Название_цепи,
                                                                Resources.ChainsView2_ChainsView2_Название_фазы_цепи,
                                                                Settings.Default.MaxSignalDesignationLength - 1));
                }
            }

            #endregion

            // A single out variable is shared by all the numeric branches below.
            double val;
            #region Nominal

            if(memberName == viewModel.GetMemberName(expr => expr.Nominal))
            {
                // The nominal must parse and lie within the chain's measurement range, bounds
                // included.
                if(!DataParser.TryParseDouble(parametrValue, out val) || val < curChain.MinMeasureValue || val > curChain.MaxMeasureValue)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(String.Format(Resources.ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidNominal,
                        curChain.MinMeasureValue, curChain.MaxMeasureValue));
                }
                return;
            }

            #endregion

            #region Transformation

            if(memberName == viewModel.GetMemberName(expr => expr.Transformation))
            {
                // The transformation coefficient must lie between 0 and int.MaxValue inclusive;
                // those bounds are passed to ShowError as the message's format arguments.
                if(!DataParser.TryParseDouble(parametrValue, out val) || val < 0 || val > int.MaxValue)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(Resources.ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_InvalidTransformationCoefficient, 0, int.MaxValue);
                }
                return;
            }

            #endregion

            #region Deadband

            if(memberName == viewModel.GetMemberName(expr => expr.Deadband))
            {
                // Negative or unparsable deadbands are rejected. Unlike the branches above, this
                // one also sets e.Cancel.
                if(!DataParser.TryParseDouble(parametrValue, out val) || val < 0)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(Resources.CalculatedMeasuringsView_dtGrdVwCalculatedMeasurings_CellValidating_Deadband_Value_must_be_positive_number);
                    e.Cancel = true;
                    return;
                }
                // After a valid deadband is entered, the ASU parameter view is refreshed.
                propViewAsuParams.Refresh();
                return;
            }

            #endregion

            #region DeadbandValue

            if(memberName == viewModel.GetMemberName(expr => expr.DeadbandValue))
            {
                // The same rule as for the relative deadband: negative or unparsable values are
                // rejected and e.Cancel is set.
                if(!DataParser.TryParseDouble(parametrValue, out val) || val < 0)
                {
                    if(!e.PropertyItem.ReadOnly)
                    {
                        propViewChainGeneralParameters.CancelEdit();
                    }
                    Common.Common.ShowError(Resources.ChainsView2_PropertyValueCellValidating_DeadbandAbsolute_Value_must_be_positive_number);
                    e.Cancel = true;
                    return;
                }
                propViewAsuParams.Refresh();
                return;
            }
            #endregion
        }

        private void dtGrdVwChainFunctionParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the value column (index 1) of data rows is handled.
            if(e.ColumnIndex == 1 && !(e.RowIndex < 0))
            {
                var grd = (DataGridView)sender;
                int number = e.RowIndex;
                var opList = _chainsViewModel.CurrentCalculatedChainParametersViewModel.FunctionOperandList;
                // Row numbers map one to one onto the operand list of the current calculated
                // chain.
                var item = opList[number];
                var chain = _chainsViewModel.CurrentCalculatedChainParametersViewModel.CurrentChain;
                // For a to-nominal function the second operand is checked against the first. Each
                // nominal is scaled by its sensor input value: 100/5 = 20 for the first and 50/5 =
                // 10 for the second, so 10 < 20 rejects the choice. The check is skipped when
                // either chain is null or has a zero sensor input value.
                if(chain.Function.IsToNominal && number == 1)
                {
                    var op1 = (CzgChain2)chain.Function.Operands[0].Value;
                    var op2 = (CzgChain2)grd[e.ColumnIndex, e.RowIndex].Value;
                    if(op1 != null && op2 != null && op1.SensorInputValue != 0 && op2.SensorInputValue != 0)
                    {
                        var op1Nominal = op1.Nominal / op1.SensorInputValue;
                        var op2Nominal = op2.Nominal / op2.SensorInputValue;
                        if(op2Nominal < op1Nominal)
                        {
                            // The cell is reset to the operand's stored value, and the operand
                            // item is left unchanged.
                            grd[e.ColumnIndex, e.RowIndex].Value = chain.Function.Operands[1].Value;
                            MessageBox.Show(Resources.ChainsView2_WrongToNominalFunctionParam, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else if(chain.Function.LzgFunction.Index == 8 && number == 1)
                {
                    //Параметр Множитель функции MUL(коэфициент1, коэффициент2) должен лежать в
                    //диапазоне(-1..1).Проверка производится при вводе значения множителя в
                    //ячейку таблицы с параметрами вычисляемой цепи.
                    double val;
                    object vall = grd[e.ColumnIndex, e.RowIndex].Value;
                    // Values whose absolute value exceeds 1, such as 1.5, are rejected and
                    // reverted, while -0.5 is accepted.
                    if(!DataParser.TryParseDouble(vall.ToString(), out val) || Math.Abs(val) > 1)
                    {
                        grd[e.ColumnIndex, e.RowIndex].Value = chain.Function.Operands[1].Value;
                        MessageBox.Show(Resources.ChainsView2_WrongMulKoeff, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Only values that passed the checks above reach the operand item.
                item.Value = grd[e.ColumnIndex, e.RowIndex].Value;
            }
        }

        #endregion

        private void actMultiplyChainByNumber_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.MultiplySelectedChainByNumberCommand.Execute();
        }

        private void actMultiplyChainByNumber_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // The same room check as for the to-nominal action: the current group's chains must
            // all fit into the free analog inputs.
            var chain = _chainsViewModel.CurrentChainIndex >= 0 ? CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex] : null;
            action.Enabled =
                chain != null &&
                _chainsViewModel.MultiplySelectedChainByNumberCommand.Enabled &&
                CZGConfig.ChainList.GetCurrentAnalogInputCount() + chain.ChainGroup.Chains.Count <= CZGConfig.ChainList.MaxAnalogInputCount;
        }

        private void actEnableChainFromIMOS_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateChainEnabledByIMOSFromCurrentCommand.Execute();
        }

        private void actEnableChainFromIMOS_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // Enabled only when a current chain exists, the view model command allows it, and the
            // group's chains fit into the free analog inputs.
            var chain = _chainsViewModel.CurrentChainIndex >= 0 ? CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex] : null;
            action.Enabled =
                chain != null &&
                _chainsViewModel.CreateChainEnabledByIMOSFromCurrentCommand.Enabled &&
                CZGConfig.ChainList.GetCurrentAnalogInputCount() + chain.ChainGroup.Chains.Count <= CZGConfig.ChainList.MaxAnalogInputCount;
        }
        #endregion

        #region Permission

        protected override void ApplyLicensePermissions()
        {
            Crad.Windows.Forms.Actions.Action actionAdd = actAddRealChian;
            Crad.Windows.Forms.Actions.Action actionRemove = actRemoveChainPhases;

            ToolStripSplitButton buttonAdd = tsbAddChain;
            // The chained assignment stores the add mode in isAddEnabledMode, which
            // actRemoveChainPhases_Update and actAddRealChian_Update read whenever they recompute
            // their state.
            bool enable = this.isAddEnabledMode = License.In(CzgGeneratorLicense.All_Synthesis, CzgGeneratorLicense.BC_RPA, CzgGeneratorLicense.Int_Synthesis, CzgGeneratorLicense.BC, CzgGeneratorLicense.RPA_Synthesis);
            buttonAdd.Enabled = enable;
            actionRemove.Enabled = enable;
            actionAdd.Enabled = enable;

            // The flag is true for the All_DEMO, All and RPA licenses; under those licenses moving
            // chains, the context menu, telemetry chains, and frequency and sample groups are all
            // disabled below.
            this.limitedMode = License.In(CzgGeneratorLicense.All_DEMO, CzgGeneratorLicense.All, CzgGeneratorLicense.RPA);
            bool isFullMode = this.limitedMode;

            ToolStripButton buttonSampleGroups = this.tsBtnAnalogSignalGroups;
            ToolStripButton buttonFrequencyGroups = this.tsFreqGroup;
            ToolStripButton buttonCreateTelemetryChain = this.tsbCreateTelemetryChain;
            Crad.Windows.Forms.Actions.Action actionMoveUp = this.actMoveChainsUp;
            this.actMoveChainsDown.Enabled = this.contextMenuStrip1.Enabled = !isFullMode;
            bool membersEnable = !isFullMode;
            actionMoveUp.Enabled = enable = membersEnable;
            buttonCreateTelemetryChain.Enabled = enable = enable;
            buttonFrequencyGroups.Enabled = enable = enable;
            buttonSampleGroups.Enabled = enable;

            ComboBox comboBoxSensors = this.cmbBxSensors;
            GroupBox groupBoxAnalogInputs = this.grpBxRealChainAnalogInputs;
            // Analog inputs and sensor selection are editable only in the all or full generator
            // versions.
            enable = this.IsAllGeneratorVersion || this.IsFullGeneratorVersion;
            groupBoxAnalogInputs.Enabled = enable;
            comboBoxSensors.Enabled = enable;

            // Reads the Enabled value just set above; when removal is disabled, the menu item
            // stops showing its shortcut text.
            if(!this.actRemoveChainPhases.Enabled)
            {
                toolStripMenuItem1.ShortcutKeyDisplayString = null;
            }

            // ASDU editing is allowed in the all and full versions and in the free BC, BC Int and
            // RPA Int versions.
            cbASDU.Enabled = (this.IsAllGeneratorVersion || this.IsFullGeneratorVersion || this.IsFreeBCIntGeneratorVersion || this.IsFreeBCGeneratorVersion) || this.IsFreeRPAIntGeneratorVersion;
            comboBoxSensorOutputDiapason.Enabled = IsInGenerator || IsArm;

            // Rebuilds the parameters panel so that the new enabled states are reflected in it.
            UpdateCurrentChainParametersView(false);
        }

        #endregion
    }
}
