/*
 * Event handlers for the signal chains view turn grid, property-view, list-view and toolbar events
 * into changes on the chains view model and the CZG configuration. Handlers for range limits, the
 * oscillography control signal name and the formula coefficient parse and check user input before
 * it reaches the model. Action Update handlers recompute Enabled and Visible from the current
 * selection, the analog input counts and the configuration version. Dialog handlers open a modal
 * form and push results back only on OK or a true Execute, then refresh with UpdateView,
 * ReloadChains or UpdateCurrentChainParametersView. Several handlers clear _isUpdatingChains
 * around direct edits to the chain list or grid and set it back afterwards, so the order of those
 * assignments matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.Common.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.LZG;
using Action = Crad.Windows.Forms.Actions.Action;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// View Каналов сигналов
    /// </summary>
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2
    {
        /// <summary>Событие ячейки таблицы параметров Функции канала "формула".
        /// Отвечает за корректный формат ввода числа коэффициента</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtGrdVwChainFunctionParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Only the Value column (index 1) gets custom parsing; every other column keeps the
            // grid's default parsing.
            if (e.ColumnIndex == 1/*Value*/)
            {
                // Header events carry a negative RowIndex, so they are skipped.
                if (e.RowIndex >= 0)
                {
                    var row = e.RowIndex;
                    var chain = _chainsViewModel.CurrentCalculatedChainParametersViewModel.CurrentChain;
                    // Only the coefficient row of the formula function is parsed here; any other
                    // function or row is left to the grid's default parsing.
                    if (chain.Function.LzgFunction.Index == 8/*Формула*/ && row == 1/*Умножить на коэффициент*/)
                    {
                        try
                        {
                            // ParseDouble turns the text into a double, and ParsingApplied tells
                            // the grid to store it as is. On FormatException ParsingApplied stays
                            // false, so the grid falls back to its own conversion, which can then
                            // raise DataError and reach dtGrdVwChainFunctionParameters_DataError.
                            e.Value = DataParser.ParseDouble((string) e.Value);
                            e.ParsingApplied = true;
                        }
                        catch (FormatException)
                        {
                            e.ParsingApplied = false;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Активность кнопки "Параметры по формуле из групп частот" только в случае когда не в ПО Про,
        /// в ПО Офене, в ПО IСZG_Evo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actEditFrequencyGroups_Update(object sender, EventArgs e)
        {
            // The button needs a selected chain, since CurrentChainIndex is negative with none,
            // and stays disabled for the free, pro and none generator versions.
            tsFreqGroup.Enabled = _chainsViewModel.CurrentChainIndex >= 0
                                    && (!IsFreeGeneratorVersion && !IsProGeneratorVersion && !IsNoneGeneratorVersion);
        }

       
        /// <summary>
        /// Вызов формы разделения аналоговых сигналов по группам.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAnalogSignalGroups_Click(object sender, EventArgs e)
        {
            // The groups form is given the view's CzgCommandManager so its edits run through the
            // same manager; the view is refreshed only when Execute returns true.
            AnalogInputsGroupsForm grpForm = new AnalogInputsGroupsForm();
            grpForm.CommandManager = CzgCommandManager;
            if (grpForm.Execute(CZGConfig)) 
                UpdateView();
        }


        /// <summary>
        /// In column 1 of the analog inputs grid, an ArgumentException resets the cell to null and
        /// marks the event cancelled; other exceptions and columns are not touched by this handler.
        /// </summary>
        private void dtGrdVwAnalogInputs_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                if (e.Exception is ArgumentException)
                {
                    var dt = sender as DataGridView;
                    dt[e.ColumnIndex, e.RowIndex].Value = null;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// A FormatException in the Value column, as left behind when CellParsing above could not
        /// apply a number, shows the wrong-coefficient message; header rows are skipped.
        /// </summary>
        private void dtGrdVwChainFunctionParameters_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is FormatException && e.ColumnIndex == 1)
            {
                if (e.RowIndex >= 0)
                {
                    Common.Common.ShowError(Properties.Resources.ChainsView2_WrongMulKoeff);
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Delegates to the view model with the fixed argument 1.
        /// </summary>
        private void actCreateLinearChainGroup1_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateLinearChainFromCurrentChain(1);
        }



        /// <summary>
        /// The telemetry chain dialog is disposed by the using block, and the chain list is
        /// reloaded only if Execute reports success.
        /// </summary>
        private void tsbCreateTelemetryChain_Click(object sender, EventArgs e)
        {
            using (var createTelemetryChain = new CreateTelemetryChain())
            {
                createTelemetryChain.CommandManager = CzgCommandManager;
                if (createTelemetryChain.Execute(CZGConfig))
                    ReloadChains();
            }
        }

        private void cbVirtualAnalog_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only on a user choice, not when SelectedValue is set
            // in code, so refreshing the combo does not write back to the view model.
            _chainsViewModel.CurrentTelemetryChainParametersViewModel.CurrentVAnalogInputBlock = (CzgVirtualAnalogInputBlock)cbVirtualAnalog.SelectedValue;
        }

        private void cbVirtualAnalogInput_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Same pattern for the input inside the chosen virtual analog block.
            _chainsViewModel.CurrentTelemetryChainParametersViewModel.CurrentVAnalogInput = (CzgVirtualAnalogInput)cbVirtualAnalogInput.SelectedValue;
        }


        private void actCreateUCF_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateUCFCommand.Execute();
        }

        private void actCreateUCF_Update(object sender, EventArgs e)
        {
            // The sender is the Action being updated. Creation needs the view model's permission
            // and a free analog input slot: with 31 inputs in use and a maximum of 32 it is
            // enabled, at 32 it is disabled.
            var action = (Action)sender;
            action.Enabled = _chainsViewModel.CreateUCFFromCurrentChainEnabled && CZGConfig.ChainList.GetCurrentAnalogInputCount() < CZGConfig.ChainList.MaxAnalogInputCount;
        }

        private void dtGrdVwChainFunctionParameters_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The as-cast gives null for any cell that is not a button cell, so only button clicks
            // open the filter settings dialog.
            var cell = dtGrdVwChainFunctionParameters.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewButtonCell;
            if (cell != null)
            {
                using (var form = new UDFSettingsForm())
                {
                    // The dialog gets the sample count of the working frequency and the current
                    // calculated chain's function object.
                    form.CountSamples = CZGConfig.Soft.WorkingFrequency.CountSamples;
                    form.Function = _chainsViewModel.CurrentCalculatedChainParametersViewModel.CurrentChain.Function;
                    var result = form.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // _copyData is compared with operand 1 after OK; when they are equal no
                        // command is executed and the parameters view is not refreshed.
                        if(!form._copyData.Equals(form.Function.Operands[1].Value))
                        {
                            // Apply runs inside the command delegate, so the change is made
                            // through ExecuteCommand under the resource-string name rather than
                            // directly on the form's close.
                            this.ExecuteCommand(CreateCommand(Properties.Resources.CalculatedMeasuringsCommands_ChangeGenericDigitalFilter, delegate
                                   {
                                       form.Apply();
                                   }));
                            // The parameters panel is rebuilt after the command so it shows the
                            // applied filter settings.
                            UpdateCurrentChainParametersView(true);                              
                        }
                    }
                }
            }
        }

        private void cbASDU_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The chosen ASDU block is stored on the real chain parameters view model.
            _chainsViewModel.CurrentRealChainParametersViewModel.SensorASDU = (CzgSvBlockASDU)cbASDU.SelectedValue;
        }

        private void checkBoxUseRange_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the check box only refreshes the range limit display through
            // UpdateRangeLimits.
            UpdateRangeLimits();
        }

        #region [Events: propViewRangeLimits]

        /// <summary>
        /// Rejects an edit that is not a number or that breaks the descending order of the six
        /// range limits; a rejected edit is cancelled and an error is shown.
        /// </summary>
        private void propViewRangeLimits_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            double val;
            if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out val))
            {
                propViewRangeLimits.CancelEdit();
                Common.Common.ShowError(Common.Properties.Resources.ValueIsNoNumber);
            }
            
            var limits = _chainsViewModel.CurrentChainGeneralParametersViewModel;
            // Without range limits on the view model an error is shown and the order check is
            // skipped.
            if(limits.RangeLimits == null)
            {
                Common.Common.ShowError(Common.Properties.Resources.RangeLimitsIsNull);
                return;
            }
            // Pairs x and x+1 for x from 0 to 4 are compared, using the new value at the edited
            // index; any pair whose earlier limit is smaller than the next rejects the edit.
            // Example: limits 100, 80, 60, 40, 20, 0 and index 2 set to 90 gives 80 < 90 at pair
            // (1,2), so the edit is cancelled; 70 keeps every pair non-increasing and is accepted.
            if (Enumerable.Range(0, 5).ToList().Any(x => (x == e.PropertyItem.Index ? val : limits.RangeLimits[x]) 
                                                          < (x + 1 == e.PropertyItem.Index ? val : limits.RangeLimits[x+1])))
            {
                propViewRangeLimits.CancelEdit();
                Common.Common.ShowError(Common.Properties.Resources.IncorrectRangeLimit);
            }
        }

        private void propViewRangeLimits_PropertyValueCellParsing(object sender, PropertiesViewCellParsingEventArgs e)
        {
            // Converts the edited text to a double for the view model, and ParsingApplied stops
            // the view's default conversion.
            e.Value = DataParser.ParseDouble((string)e.Value);
            e.ParsingApplied = true;
        }

        private void propViewRangeLimits_PropertyValueCellFormatting(object sender, PropertiesViewCellFormattingEventArgs e)
        {
            // Formatting is delegated to the shared PropertyValueCellFormatting helper.
            PropertyValueCellFormatting(e);
        }

        #endregion


        /// <summary>
        /// Событие кнопки открытия формы с коэффициентами взвешивания
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditLimitsRange_Click(object sender, EventArgs e)
        {
            // The form uses the view's font, and the six limits are copied into a new
            // RangeLimitsItem, so the dialog edits its own object and Cancel leaves the view model
            // unchanged.
            using (var form = new RangeLimitsForm())
            {
                form.Font = Font;
                form.RangeLimits = new RangeLimitsItem()
                {
                    RangeLimit1 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit1,
                    RangeLimit2 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit2,
                    RangeLimit3 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit3,
                    RangeLimit4 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit4,
                    RangeLimit5 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit5,
                    RangeLimit6 = _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit6
                };
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // On OK each limit is written back through its own view model property, in
                    // order from 1 to 6.
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit1 = form.RangeLimits.RangeLimit1;
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit2 = form.RangeLimits.RangeLimit2;
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit3 = form.RangeLimits.RangeLimit3;
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit4 = form.RangeLimits.RangeLimit4;
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit5 = form.RangeLimits.RangeLimit5;
                    _chainsViewModel.CurrentChainGeneralParametersViewModel.RangeLimit6 = form.RangeLimits.RangeLimit6;
                }
            }
        }

        /// <summary>
        /// Событие установки цвета значения параметра "Управляющий сигнал для осциллографирования"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propViewOscill_PropertyValueCellFormatting(object sender,PropertiesViewCellFormattingEventArgs e)
        {
            // Both bounds are checked so the ChainList indexer is used only for a valid chain
            // index.
            if (_chainsViewModel.CurrentChainIndex >= 0 && _chainsViewModel.CurrentChainIndex < _chainsViewModel.CzgConfig.ChainList.Count)
            {
                // Only row 0 gets the changed-value colour, and only when that chain's control
                // signal name parameter reports IsChanged.
                bool isChanged = e.PropertyItem.Index==0 // Управляющий сигнал для осциллографирования для канала сигнала
                     && _chainsViewModel.CzgConfig.ChainList[_chainsViewModel.CurrentChainIndex].ControlSignalName_Param.IsChanged;
                if (isChanged)
                    e.Style.ForeColor = Properties.Settings.Default.ChangedValueForeColor;
            }
            // Read-only rows get the disabled background even when the chain index check fails.
            if(e.PropertyItem.ReadOnly) e.Style.BackColor = Properties.Settings.Default.DisabledDataGridViewCellBackColor;
        }

        /// <summary>
        /// Отрисовывает элемент списка каналов, выделение происходит на конкретное имя канала
        /// чтобы можно было выделить несколько несколько фаз в списке по одному AscName канала
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwChains_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // An item is drawn selected when it is in SelectedItems or, while nothing is selected,
            // when its index equals oldLstVwChainsSelectedItemsIndex, so the last selected row
            // stays highlighted; a value of -1 turns this off.
            ListView lView = sender as ListView;
            if (lView.SelectedItems.Contains(e.Item) || (oldLstVwChainsSelectedItemsIndex != -1 && lView.SelectedItems.Count == 0 && e.ItemIndex == oldLstVwChainsSelectedItemsIndex))
            {
                using (SolidBrush br = new SolidBrush(SystemColors.Highlight))
                {
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
                // Selected items get a focus rectangle and white text over the system highlight
                // colour.
                e.DrawFocusRectangle();
                e.Item.ForeColor = Color.White;
            }
            else
            {
                // Unselected items copy their back and fore colours from the ListViewItem stored
                // in their Tag, so every unselected item is expected to carry one.
                var zeroPhase = e.Item.Tag as ListViewItem;
                using (SolidBrush br = new SolidBrush(zeroPhase.BackColor))
                {
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
                e.Item.ForeColor = zeroPhase.ForeColor;
            }
        }

  
        private void lstVwChains_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Sub-item text is drawn with default TextFormatFlags over whatever DrawItem painted.
            TextFormatFlags flags = TextFormatFlags.Default;

            using (StringFormat sf = new StringFormat())
            {
                // Draw the text.
                e.DrawText(flags);
            }
        }

        #region :Events Events: propViewOscill


        /// <summary>
        /// Событие после ввода нового значения параметра "Управляющий сигнал для осциллографирования"
        /// Проверяет, чтобы введенное значение не была длиннее максимально возможной длины("Features.MaxControlSignalNameLength")
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propViewOscill_PropertyValueCellParsing(object sender, PropertiesViewCellParsingEventArgs e)
        {
          // Only row 0, the control signal name, is length-checked.
          if (e.PropertyItem.Index == 0)
            {
                propViewOscill.BaseRefresh();
                // An overlong name is cut to Features.MaxControlSignalNameLength characters after
                // a warning: with a limit of 8, "ABCDEFGHIJ" becomes "ABCDEFGH". Shorter names
                // leave ParsingApplied unset, so default parsing handles them.
                if (e.Value.ToString().Length > Features.MaxControlSignalNameLength)
                {
                    Common.Common.ShowWarning(String.Format(Properties.Resources.ChainsView2_MaxControlSignalNameLengthExceed, Features.MaxControlSignalNameLength));
                    e.Value = e.Value.ToString().Substring(0, Features.MaxControlSignalNameLength);
                    e.ParsingApplied = true;
                }
            }
        }

        private void propViewOscill_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            // A comma anywhere in the entered text, in any row of this view, cancels the edit with
            // an inadmissible-symbol error.
            if(e.FormattedValue.ToString().IndexOf(',') > -1)
            {
                propViewOscill.CancelEdit();
                Common.Common.ShowError(Properties.Resources.ChainsView2_NotAdmissibleSymbol);
            }
        }
        #endregion

        private void actionCreateVirtualCalcChain_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateVirtualCalcCommand.Execute();
        }


        /// <summary>
        /// Событие активации действия удаления данных о канале
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVwChains_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the selected phases only while the remove action is enabled, so the
            // key follows the same rules as the toolbar action.
            if (e.KeyCode == Keys.Delete && actRemoveChainPhases.Enabled)
            {
                _chainsViewModel.RemoveSelectedChainPhasesCommand.Execute();
            }
            else if (e.KeyCode.In(Keys.Down, Keys.Up) && _chainsViewModel.SelectedChainPhases.Count() == 1)
            {
                // Up and Down move a single selected phase by one step. From index 3, Down gives
                // 4; from index 0, Up gives -1, which fails the range check, so nothing changes.
                // With several phases selected, this branch is not used.
                int integer = (e.KeyCode == Keys.Down) ? 1 : -1;
                int selectIndex = _chainsViewModel.SelectedChainPhaseIndices.FirstOrDefault();
                if (selectIndex + integer >= 0 && selectIndex + integer  < lstVwChains.Items.Count)
                {
                    // The list item selection, SelectedChainPhaseIndices and the parameters panel
                    // are updated together so they all point at the same phase.
                    lstVwChains.Items[selectIndex].Selected = false;
                    lstVwChains.Items[selectIndex + integer].Selected = true;
                    _chainsViewModel.SelectedChainPhaseIndices = new List<int>(){selectIndex+integer};
                    UpdateCurrentChainParametersView(false);
                }
            }
        }

        private void actCreateCalcSignal_Update(object sender, EventArgs e)
        {
             // The action is visible only when every selected phase belongs to a binary, complex
             // or memory complex input group; with nothing selected, Any is false and it stays
             // visible.
             actCreateCalcSignal.Visible = !_chainsViewModel.SelectedChainPhases.Any(chain => chain.ChainGroup.ChainType != CzgChainType2.BinaryInput
                                                                                           && chain.ChainGroup.ChainType != CzgChainType2.ComplexInput
                                                                                           && chain.ChainGroup.ChainType != CzgChainType2.MemoryComplexInput);
             // Add and subtract need at least one chain in the configuration.
             actAddSignals.Enabled = actSubtractSignals.Enabled = CZGConfig.ChainList.Any();
             actionCreateVirtualCalcChain.Enabled = _chainsViewModel.ChainPhaseCount >= 1 && createCalculatedChainToolStripMenuItem.Enabled;
             actionCreateVirtualCalcChain.Visible = CZGConfig.CzgVersion < (CZGVersion)"5.0.0.0";
             toolStripMenuItemCreateVirtualChain.Visible = CZGConfig.CzgVersion >= (CZGVersion)"5.0.0.0";
             actAddEnableChainsFromImos.Visible = CZGConfig.CzgVersion >= (CZGVersion)"4.5.1.2";
        }

        private void actAddSignals_Execute(object sender, EventArgs e)
        {
            // The distinct groups of the selected phases pre-fill the dialog: with two or more
            // groups the first two are used, with one it is passed twice, and with none both are
            // null.
            var  groups = _chainsViewModel.SelectedChainPhases.Select(item => item.ChainGroup).Distinct().ToList();
            var group1 = groups.FirstOrDefault();
            var group2 = groups.Count >= 2 ? groups[1] : groups.FirstOrDefault();
            using (var form = new AddSubChainsForm(CZGConfig, group1, group2))
            {
                form.ChainFunction = AddSubChainsForm.ChainFunctionType.Add;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // IsPhaseOperation chooses between summing two single chains and summing two
                    // whole chain groups.
                    if(form.IsPhaseOperation)
                        _chainsViewModel.SumTwoChains(form.Chain1, form.Chain2);
                    else
                        _chainsViewModel.SumTwoChainGroups(form.ChainGroup1, form.ChainGroup2);
                }
            }
        }
            
        private void actSubtractSignals_Execute(object sender, EventArgs e)
        {
            // Pre-fills the dialog the same way as actAddSignals_Execute, but the form is set to
            // subtraction and the result goes to SubTwoChains or SubTwoChainGroups.
            var groups = _chainsViewModel.SelectedChainPhases.Select(item => item.ChainGroup).Distinct().ToList();
            var group1 = groups.FirstOrDefault();
            var group2 = groups.Count >= 2 ? groups[1] : groups.FirstOrDefault();
            using (var form = new AddSubChainsForm(CZGConfig, group1, group2))
            {
                form.ChainFunction = AddSubChainsForm.ChainFunctionType.Sub;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if(form.IsPhaseOperation)
                        _chainsViewModel.SubTwoChains(form.Chain1, form.Chain2);
                    else
                        _chainsViewModel.SubTwoChainGroups(form.ChainGroup1, form.ChainGroup2);
                }
            }
        }

        private void actCreateVirtualSignal_Update(object sender, EventArgs e)
        {
            var action = (Action)sender;
            // A negative CurrentChainIndex means no chain, which disables the action.
            var selectedChain = _chainsViewModel.CurrentChainIndex >= 0
                                    ? CZGConfig.ChainList[_chainsViewModel.CurrentChainIndex]
                                    : null;

            // Every chain of the selected chain's group is counted: with 28 inputs used, a group
            // of 3 chains and a maximum of 32, 31 ≤ 32 enables the action, while a group of 5
            // gives 33 and disables it.
            action.Enabled = selectedChain != null
                             && CZGConfig.ChainList.GetCurrentAnalogInputCount()+selectedChain.ChainGroup.Chains.Count <=
                             CZGConfig.ChainList.MaxAnalogInputCount;
        }

        private void actCreateVirtualSignal_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.CreateVirtualChainFromCurrentCommand.Execute();
        }

        private void actSubtractSignals_Update(object sender, EventArgs e)
        {
            // Subtraction is enabled as soon as any phase is selected.
            actSubtractSignals.Enabled = _chainsViewModel.SelectedChainPhases.Any();
        }
        /// <summary>
        /// Открывает выпадающее меню кнопки "Добавить цепь"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbAddChain_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, so both parts of the
            // button act the same.
            var toolSBtn = (ToolStripSplitButton) sender;
            toolSBtn.ShowDropDown();
        }

        private void vectorGroupCorrectorButton_Click(object sender, EventArgs e)
        {
            // The view model flag follows the button's check state.
            _chainsViewModel.VectorGroupVisible = vectorGroupCorrectorButton.Checked;
            //Если выключается кнопка визуализации - нужно сбросить значения до первоначальных
            if (!vectorGroupCorrectorButton.Checked)
            {
                // The view model is updated before UpdateView, so the view redraws from the
                // reloaded data.
                _chainsViewModel.Update();
                UpdateView();
            }
            //Иначе визуализируем
            else
            {
                // Checking the button only shows and refreshes the corrector control; the rest of
                // the view is not redrawn.
                vectorGroupCorrectorControl.Visible = true;
                vectorGroupCorrectorControl.UpdateView();
            }
        }

        #region :Move Function Parameters Events

        /// <summary>
        /// Активность кнопки перемещения цепи Вверх списка.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actMoveChainsUp_Update(object sender, EventArgs e)
        {
            var act = (Action)sender;
            // limitedMode blocks moving up, whatever the command's own Enabled says.
            act.Enabled = !limitedMode && _chainsViewModel.MoveUpSelectedChainsCommand.Enabled;
        }

        /// <summary>
        /// Активность кнопки перемещения цепи Вниз списка.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actMoveChainsDown_Update(object sender, EventArgs e)
        {
            var act = (Action)sender;
            // limitedMode blocks moving down in the same way.
            act.Enabled = !limitedMode && _chainsViewModel.MoveDownSelectedChainsCommand.Enabled;
        }


        #endregion

        /// <summary>
        /// Событие выбора свойства параметров "Режим дискретного сигнала" и "Наименование канала"
        /// в списке параметров общих для всех фаз.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void propViewChainGeneralParameters_PropertyValueUpdating(object sender, DataGridViewCellEventArgs e)
        {
            // The pattern match ignores senders that are not ChainGeneralParametersViewModel2 and
            // gives the typed selectObject; only this early return skips ReloadChains.
            if (!(sender is ChainGeneralParametersViewModel2 selectObject))
                return;
            // RowIndex picks the edited property: row 3 is handled through ChainMode, row 0
            // renames the group and row 1 renames the phase. Any other row only reloads the
            // chains.
            switch (e.RowIndex)
            {
                case 3:
                    // Only a switch to PulseRecord or PulseMemory drops chains from their groups;
                    // other modes go straight to the reload.
                    if (!selectObject.ChainMode.In(CzgChainMode.PulseRecord, CzgChainMode.PulseMemory)) break;
                    // _isUpdatingChains is false while chains are dropped and becomes true again
                    // before the reload.
                    _isUpdatingChains = false;
                    foreach (var listViewItem in lstVwChains.SelectedItems)
                    {
                        var selectedItem = (ListViewItem) listViewItem;
                        // For each selected list item, this finds the first group with more than
                        // one chain that holds a chain whose FullNameWithIndex equals the item
                        // text. That group is passed to ChaingGroupDrop together with the chain
                        // equal to CurrentChain, so single-chain groups are never matched.
                        CZGConfig.ChainList.ChaingGroupDrop(
                            CZGConfig.ChainList.ChainGroups.FirstOrDefault(
                                x =>
                                    x.Chains.Count > 1 &&
                                    x.Chains.Any(a => a.FullNameWithIndex.Equals(selectedItem.Text))),
                            CZGConfig.ChainList.ChainGroups.SelectMany(x => x.Chains).FirstOrDefault(
                                x => x.Equals(selectObject.CurrentChain)));
                    }
                    _isUpdatingChains = true;
                    break;
                // Переименование группы цепей
                case 0:
                    // Group names are pushed to the chain list only when the group reports
                    // IsChanged.
                    if (_chainsViewModel.CurrentChainGeneralParametersViewModel.CurrentChain.ChainGroup.IsChanged)
                        CZGConfig.ChainList.UpdateChainsName(
                                _chainsViewModel.CurrentChainGeneralParametersViewModel.CurrentChain.ChainGroup);
                    break;
                case 1:
                    // A phase rename is pushed only when the current chain reports IsChanged.
                    if (_chainsViewModel.CurrentChainGeneralParametersViewModel.CurrentChain.IsChanged)
                        CZGConfig.ChainList.UpdateChainPhaseName(
                                _chainsViewModel.CurrentChainGeneralParametersViewModel.CurrentChain);
                    break;
            }
            ReloadChains();
        }

        /// <summary>
        /// Выполняет подписку на событие выбора элемента в ComboBox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtGrdVwChainFunctionParameters_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo;
            // Only a ComboBox editing control shown for a combo box cell is wired up.
            if ((combo = e.Control as ComboBox) == null ||
                !(dtGrdVwChainFunctionParameters.CurrentCell is DataGridViewComboBoxCell)) return;

            // The grid reuses its editing control between edits, so removing the handler before
            // adding it keeps exactly one subscription; without the removal, each edit would add
            // another and the handler would run several times.
            combo.SelectionChangeCommitted -= ComboBox_SelectedIndexChanged;
            combo.SelectionChangeCommitted += ComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Изменяет свойства для связанного параметра (Ток/напряжение) при выборе значения комбобокса.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxCell cell;
            CalculatedChainParametersViewModel2.ImosItemModel model;
            ComboBox combo;
            // The cell is written only when the combo holds an ImosItemModel whose Imos differs
            // from the cell's value, so picking the same item again does nothing.
            if (((combo = sender as ComboBox) != null) &&
                ((cell = dtGrdVwChainFunctionParameters.Rows[dtGrdVwChainFunctionParameters.CurrentCell.RowIndex].Cells[
                          dtGrdVwChainFunctionParameters.CurrentCell.ColumnIndex]
                        as DataGridViewComboBoxCell) != null) &&
                ((model = combo.SelectedItem as CalculatedChainParametersViewModel2.ImosItemModel) != null) &&
                                   (cell.Value == null || !cell.Value.Equals(model.Imos)))
            {
                // _isUpdatingChains is false during the write and EndEdit, and is set back right
                // after.
                _isUpdatingChains = false;
                cell.Value = model.Imos;
                // EndEdit commits the new value at once instead of waiting for the user to leave
                // the cell.
                dtGrdVwChainFunctionParameters.EndEdit();
                _isUpdatingChains = true;
            }
        }

        private void actAddEnableChainsFromImos_Execute(object sender, EventArgs e)
        {
            _chainsViewModel.AddEnabledChainsFromImos();
        }

        private void actAddEnableChainsFromImos_Update(object sender, EventArgs e)
        {
            // Needs isAddEnabledMode, at least one chain and a free analog input slot.
            actAddEnableChainsFromImos.Enabled = isAddEnabledMode && CZGConfig.ChainList.Any()
                && CZGConfig.ChainList.GetCurrentAnalogInputCount() < CZGConfig.ChainList.MaxAnalogInputCount;
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, while base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
