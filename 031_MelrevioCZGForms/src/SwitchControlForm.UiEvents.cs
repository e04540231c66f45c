/*
 * Handles the UI events of the switch-control editor: the main switch-control grid, the parameters
 * grid with its search popup, the start-resource mode, the switch vector choice and the DT1/DT2
 * boxes. Changes to the configuration go through ExecuteCommand, either with an Action lambda or
 * with a titled CzgCommand, and the grids are refreshed after the command. Row i of
 * dtGrdVwSwitchControl is treated as CZGConfig.SwitchControls[i]. comboBoxSwitchVectors.Tag holds
 * the CzgSwitchControl being edited. The IsUpdating flag, _selectSwitchIndex and _oldSwitchIndex
 * are shared between handlers, and several refreshes depend on CZGConfig.CzgVersion thresholds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using LogicEditor;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm : CzgDocumentView2
    {
        #region Обновление разрешения на видимость контрола и связанных с ним элементов

        void UpdateSwitchPhaseOnFactorEditorVisibility(CzgSwitchControl czgSwitchControl)
        {
            // The label is shown only when the switch uses Synchronization mode and the control
            // takes state signals from hardware inputs. A null Switch makes the lifted comparison
            // false, so the label stays hidden.
            lbSynchStartSignals.Visible = czgSwitchControl.Switch?.StartResourceCalcMode == StartResourceCalcType.Synchronization &&
                                          czgSwitchControl.StateSignalSourceType == SwitchSignalSourceType.HardwareInputs;
            // The editor is read-only in either ARM mode or whenever synchronized start signals
            // are shown, so the two states cannot be edited together.
            switchPhaseOnFactorEditor.ReadOnly = IsInArmOrArmLAPNU || lbSynchStartSignals.Visible;
        }
        #endregion

        private void SwitchResCntrlOnValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only a SwitchResourceControl sender is handled; any other sender is ignored and the
            // cell is left valid.
            var switchResCntrl = sender as SwitchResourceControl;
            if (switchResCntrl == null) return;
            switchResCntrl.CheckCell(e);
        }

        private void cmbStartResCalc_SelectedIndexChanged(object sender, EventArgs e)
        {
            var switchControl = (CzgSwitchControl)comboBoxSwitchVectors.Tag;
            var currentSwitch = switchControl.Switch;
            // The selected index is cast straight to StartResourceCalcType, so the order of the
            // combo box items must match the enum values.
            var newValue = (StartResourceCalcType)cmbStartResCalc.SelectedIndex;
            // If the mode is unchanged, no command is created. This also covers the event that
            // fires when the combo box is filled with the current value.
            if (currentSwitch.StartResourceCalcMode == newValue) return;
            ExecuteCommand(string.Format(CultureInfo.CurrentCulture, Resources.ChangeStartResourceCalcMode, currentSwitch.Name)).Action(() =>
            {
                currentSwitch.StartResourceCalcMode = newValue;
                // Only Synchronization binds the start signals and redraws the editor. The
                // visibility update below runs for every mode, so leaving Synchronization hides
                // the label again.
                if (newValue == StartResourceCalcType.Synchronization)
                {
                    switchControl.SynchronizationBindingStartSignalsSwitch();
                    switchPhaseOnFactorEditor.UpdateView();
                }

                UpdateSwitchPhaseOnFactorEditorVisibility(switchControl);
            });
        }
       
        /// <summary>
        /// Протокол 61850
        /// </summary>
        LzgProgramProtocol iecProtocol61850 => CZGConfig.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsIec61850);
        /// <summary>
        /// Список интерфейсов, использующих протокол 61850, которые содержатся в ProgramProtokol.Interfaces
        /// </summary>
        List<int> iec61850ProtocolInterfaces
        {
            // Keeps only the protocol's interface numbers that match an enabled interface. Enabled
            // interfaces are compared as Index + 1, so these numbers are one-based. When there is
            // no 61850 protocol or it has no interface list, the result is an empty list.
            get
            {
                
                return iecProtocol61850?.Interfaces?.Where(
                              interf => CZGConfig.InterfaceList.EnabledInterfaces.Select(x=>x.Index + 1).ToList().Contains(interf))
                                       .ToList()
                       ?? new List<int>();
            }
        }
        /// <summary>
        /// Обновление таблицы перекл-лей (параметры протокола).
        /// </summary>
         private void UpdateParametersProgramProtokol(int index = -1)
        {
            if (CZGConfig.CzgVersion < (CZGVersion)"4.5.0.6") return;
            dtGrdVwSwitchControl.CancelEdit();
            // An index of zero or more refreshes only that row, so index 3 gives the sequence {3}.
            // The default -1 refreshes every grid row.
            var enumerable = index >= 0 ? Enumerable.Range(index, 1) : Enumerable.Range(0, dtGrdVwSwitchControl.Rows.Count);
            var extendedProgrammProtocol = !EnabledChangeHardLogic && !(CZGConfig.CzgVersion < (CZGVersion)"4.5.0.9") && iecProtocol61850 != null;
            foreach (var rowIndex in enumerable)
            {
                var cz = CZGConfig.SwitchControls[rowIndex];
                var dataGridViewComboBoxCell = dtGrdVwSwitchControl.Rows[rowIndex].Cells[clmnProgramProtokol.Index] as DataGridViewComboBoxCell;
                // A row is left as it is if its cell is not a combo box or if its originator
                // interface has no entry in interfaceDictionary.
                if (dataGridViewComboBoxCell == null || !interfaceDictionary.ContainsKey(cz.Originator.Interface)) continue;
                var comboBoxItemsList = interfaceDictionary[cz.Originator.Interface].ToList();
                var intersectComboBoxItemsList = comboBoxItemsList;
                if (extendedProgrammProtocol)
                {
                    // Protocol values in the cell are one-based, so they are compared with Index +
                    // 1. A row already set to 61850 becomes read-only and keeps the full list.
                    // Other rows lose the 61850 choice, unless removing it would leave the list
                    // empty. Example: items {1,2,3} with 61850 at index 2 (value 3). A row on
                    // protocol 1 is offered {1,2}, and a row on protocol 3 is read-only with
                    // {1,2,3}.
                    var isReadOnlyDataGridViewComboBoxCell = cz.Originator.Protocol == iecProtocol61850.Index + 1;
                    if (comboBoxItemsList.Select(x => x.Val).Contains(iecProtocol61850.Index + 1))
                        intersectComboBoxItemsList = comboBoxItemsList.Where(x => (int)x.Val != iecProtocol61850.Index + 1).ToList();
                    dataGridViewComboBoxCell.ReadOnly = isReadOnlyDataGridViewComboBoxCell;
                    dataGridViewComboBoxCell.DataSource = intersectComboBoxItemsList.Any() && !isReadOnlyDataGridViewComboBoxCell
                        ? intersectComboBoxItemsList : comboBoxItemsList;
                }
                else
                    dataGridViewComboBoxCell.DataSource = comboBoxItemsList;
            }
        }

        private void UpdateParametersControlModel(int index = -1)
        {
            // Uses the same version gate, edit cancel and row selection as the protocol refresh.
            // Here the item list depends on the originator's protocol instead of its interface.
            if (CZGConfig.CzgVersion < (CZGVersion)"4.5.0.6") return;
            dtGrdVwSwitchControl.CancelEdit();
            var enumerable = index >= 0 ? Enumerable.Range(index, 1) : Enumerable.Range(0, dtGrdVwSwitchControl.Rows.Count);
            foreach (var rowIndex in enumerable)
            {
                var cz = CZGConfig.SwitchControls[rowIndex];
                var dataGridViewComboBoxCell = dtGrdVwSwitchControl.Rows[rowIndex].Cells[clmnControlModel.Index] as DataGridViewComboBoxCell;
                // If a row's protocol has no entry in controlModelfDictionary, that row keeps its
                // previous list.
                if (dataGridViewComboBoxCell == null || !controlModelfDictionary.ContainsKey(cz.Originator.Protocol)) continue;
                var comboBoxItemsList = controlModelfDictionary[cz.Originator.Protocol];
                dataGridViewComboBoxCell.DataSource = comboBoxItemsList;
            }
        }
        private void UpdateParametersSwitch()
        {
            dtGrdVwSwitchControl.CancelEdit();
            // The loop stops at the smaller of the row count and the switch-control count, so a
            // grid that is out of step never indexes past either one.
            for (int i = 0; i < dtGrdVwSwitchControl.Rows.Count && i < CZGConfig.SwitchControls.Count; i++)
            {
                CzgSwitchControl selectedSw = CZGConfig.SwitchControls[i];
                DataGridViewComboBoxCell dataGridViewComboBoxCell = 
                    dtGrdVwSwitchControl.Rows[i].Cells[clmnSwitch.Index] as DataGridViewComboBoxCell;
                // This returns, not continues, so the first row without a combo box cell ends the
                // refresh for every row after it.
                if (dataGridViewComboBoxCell == null)
                    return;
                dataGridViewComboBoxCell.DataSource = GetSwitchDataSource(selectedSw);
                // The cell value is the one-based switch index, so Switch.Index 2 is shown as 3.
                // It falls back to 0 when no switch is set or the switch is not among those listed
                // for this control.
                if (selectedSw.Switch != null && GetSwitchListInSelectedSw(selectedSw).Any(sw => sw.Index == selectedSw.Switch.Index))
                    dataGridViewComboBoxCell.Value = selectedSw.Switch.Index + 1;
                else 
                {
                    dataGridViewComboBoxCell.Value = 0;
                }
            }
        }

        private void dataGridViewParamsCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the parameters grid is affected; a null value there is shown as the text
            // "none".
            if ((DataGridView)sender != dataGridViewParams || e.Value != null) return;
            e.Value = "none";
        }

        private void actionAddSwitchControl_Execute(object sender, EventArgs e)
        {
            ExecuteCommand(Resources.AddingSwitchControl).Action(() =>
            {
                // IsUpdating is raised while the data sources are rebuilt, so CellClick and the
                // move-action enabling treat the grid as busy. Circuit columns are rebuilt only
                // when the creation reports that flag.
                bool isArmLapnuSwMode;
                CZGConfig.SwitchControls.CreateAndAddSwitchControl(out isArmLapnuSwMode);
                IsUpdating = true;
                if (isArmLapnuSwMode)
                    UpdateCircuitColumnsDs();
                UpdateGridDataSource();
                UpdateSwParametersDS();
                IsUpdating = false;
            });
        }

        private void actionRemoveSwitchControl_Execute(object sender, EventArgs e)
        {
            // Without a current row there is nothing to remove.
            if (dtGrdVwSwitchControl.CurrentRow == null) return;
            var idx = dtGrdVwSwitchControl.CurrentRow.Index;
            // A control that VInputBlock still uses as a circuit source cannot be removed. The
            // user gets an error and no command runs.
            if (CZGConfig.BlockList.VInputBlock != null && CZGConfig.BlockList.VInputBlock.AnyCircuitSource(CZGConfig.SwitchControls[idx]))
            {
                Common.Common.ShowError(Resources.SwitchControlForm__SWIncomingSignalMap);
                return;
            }
            ExecuteCommand(Resources.RemovingSwitchControl)
                .Action(() =>
                {
                    CZGConfig.SwitchControls.RemoveSwitchControl(CZGConfig.SwitchControls[idx]);
                });
            // The grid is rebuilt outside the command, so it is refreshed even if the command does
            // not run the action.
            UpdateGridDataSource();
        }

        private void tscbLocalControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            var kv = tscbLocalControl.ComboBox.SelectedItem as KeyValueModel;
            
            
            CzgImos2 selectedLocalControlImos = CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.7"
                ? CZGConfig.ControlModeSource.LocalControlImos
                : CZGConfig.SwitchControls.LocalControlImos;
            // The values are compared as object references, so choosing the current item again
            // creates no command.
            if (kv == null || (object)selectedLocalControlImos == kv.Value) return;
            ExecuteCommand(Resources.SwitchControlForm_tscbLocalControl_SelectedIndexChanged).Action(() =>
            {
                if (CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.7") 
                    CZGConfig.ControlModeSource.LocalControlImos = (CzgImos2)kv.Value; 
                else 
                    CZGConfig.SwitchControls.LocalControlImos = (CzgImos2)kv.Value;
            });
            // The local-control display is refreshed after the command, whether or not the value
            // changed.
            UpdateLocalControlImos();
        }

        private void dtGrdVwSwitchControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSwParametersDS();
        }

        private void actionMoveUpSwitchControl_Execute(object sender, EventArgs e)
        {
            // curIndex is filled inside the command action. If the action does not run, it stays 0
            // and the first row is selected.
            int curIndex = 0;
            ExecuteCommand(Resources.SwitchControlMoving).Action(() =>
            {
                int selectedIdx = dtGrdVwSwitchControl.CurrentRow.Index;

                // The move returns the control's new position, which is used below to reselect the
                // row after the rebuild.
                curIndex = CZGConfig.SwitchControls.MoveUpSwitchControl(CZGConfig.SwitchControls[selectedIdx]);
            });
            UpdateGridDataSource();
            // The current cell is moved to column 0 of the moved row, and the index is stored so
            // the selection follows the moved control.
            dtGrdVwSwitchControl.CurrentCell = dtGrdVwSwitchControl[0, curIndex];
            _selectSwitchIndex = curIndex;
        }

        private void actionMoveDownSwitchControl_Update(object sender, EventArgs e)
        {
            // Moving down is allowed only with a current row that is not the last one, and never
            // during an update.
            actionMoveDownSwitchControl.Enabled = dtGrdVwSwitchControl.CurrentRow != null &&
                                                  dtGrdVwSwitchControl.CurrentRow.Index !=
                                                  dtGrdVwSwitchControl.Rows.Count - 1 &&
                                                  !IsUpdating;
        }

        private void actionMoveUpSwitchControl_Update(object sender, EventArgs e)
        {
            // Moving up is refused on the first row, when there is no current row and while
            // IsUpdating is set.
            actionMoveUpSwitchControl.Enabled = dtGrdVwSwitchControl.CurrentRow != null && dtGrdVwSwitchControl.CurrentRow.Index != 0 &&
                                                !IsUpdating;
        }

        private void actionMoveDownSwitchControl_Execute(object sender, EventArgs e)
        {

            // The same as moving up: curIndex stays 0 unless the command action runs.
            int curIndex = 0;
            ExecuteCommand(Resources.SwitchControlMoving).Action(() =>
            {
                int selectedIdx = dtGrdVwSwitchControl.CurrentRow.Index;
                curIndex = CZGConfig.SwitchControls.MoveDownSwitchControl(CZGConfig.SwitchControls[selectedIdx]);
            });
            UpdateGridDataSource();
            dtGrdVwSwitchControl.CurrentCell = dtGrdVwSwitchControl[0, curIndex];
            _selectSwitchIndex = curIndex;
        }

        private void dtGrdVwSwitchControl_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks during an update or on an empty configuration are ignored.
            if (IsUpdating || !CZGConfig.SwitchControls.Any()) return;

            if (dtGrdVwSwitchControl.CurrentRow != null) _selectSwitchIndex = dtGrdVwSwitchControl.CurrentRow.Index;
            var currentColumnIndex = dtGrdVwSwitchControl.CurrentCell.ColumnIndex;
            // The interface or protocol cell of the clicked row is refreshed only in 61850 mode
            // with hard-logic changes disabled. It is also skipped when the row is the same as the
            // last refreshed one, so repeated clicks on one row do nothing.
            if (!EnabledChangeHardLogic && iecProtocol61850 != null &&  _oldSwitchIndex != _selectSwitchIndex)
            {
                if (currentColumnIndex == clmnCommunicationInterface.Index)
                    UpdateClmnCommunicationInterface(_selectSwitchIndex);
                else if (currentColumnIndex == clmnProgramProtokol.Index)
                    UpdateParametersProgramProtokol(_selectSwitchIndex);
                // The row is recorded as refreshed only when one of the branches above may have
                // run.
                _oldSwitchIndex = _selectSwitchIndex;
            }
           
        }

        private void dtGrdVwSwitchControl_DataSourceChanged(object sender, EventArgs e)
        {
            // After a new data source is bound, every row's combo box lists and switch values are
            // rebuilt. The switch refresh comes after the protocol and control-model lists are
            // set.
            UpdateClmnCommunicationInterface();
            UpdateParametersProgramProtokol();
            UpdateParametersControlModel();
            UpdateParametersSwitch();
            
            // The parameters tabs are hidden when there are no switch controls.
            tabControlParams.Visible = dtGrdVwSwitchControl.Rows.Count > 0;
        }

        /// <summary>
        /// An attached empty DataError handler stops the grid from showing its default error dialog
        /// for rejected values.
        /// </summary>
        private void dtGrdVwSwitchControl_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {}

        private void dataGridViewParams_KeyDown(object sender, KeyEventArgs e)
        {
            var cell = dataGridViewParams.CurrentCell;
            var currentColumnIndex = cell.ColumnIndex;
            var curentRowIndex = cell.RowIndex;
            if (e.Control && e.KeyCode == Keys.Space)
            {
                if (curentRowIndex >= dataGridViewParams.Rows.Count - 2 && CZGConfig.CzgVersion < (CZGVersion)"5.0.0.0") return;
                
                Graphics g = CreateGraphics();
                // The popup width is the widest item text measured in the form font, but at least
                // 100 pixels. A further 20 pixels are added when it is shown, with a fixed height
                // of 400.
                var popupW = (int)Math.Max(_imosDs.Select(item => g.MeasureString(item.ToString(), Font).Width).Max(), 100);
                g.Dispose();
                var cellRectangle = dataGridViewParams.GetCellDisplayRectangle(currentColumnIndex, curentRowIndex, true);
                findImos.Location = new Point(cellRectangle.X - 5, cellRectangle.Y + dataGridViewParams.Top);
                findImos.ShowPopupWindow(popupW + 20, 400);
                // The handler is detached before being attached, so reopening the popup keeps a
                // single subscription.
                findImos.popupForm.FormClosed -= PopupFormClosed;
                findImos.popupForm.FormClosed += PopupFormClosed;
            }
        }

        private void findImos_AfterPopupWindowShow(object sender, AssistantEditor.AssistantEventArgs e)
        {
            // Writes the chosen item's Val into the cell, then moves to column 0 of the same row
            // so the cell leaves edit mode.
            dataGridViewParams.CurrentCell.Value = ((ViewModels.ComboBoxDataItem)e.Tag).Val;
            dataGridViewParams.CurrentCell = dataGridViewParams[0, dataGridViewParams.CurrentCell.RowIndex];
        }

        private void findImos_BeforePopupWindowShow(object sender, AssistantEditor.AssistantEventArgs e)
        {
            
            // Items are keyed by their Txt, with the whole item as the value, which the after-show
            // handler reads as e.Tag.
            var imosDicts = _imosDs.Select(x => new KeyValuePair<string, object>(x.Txt, x)).ToList();
            findImos.PopupItems.Clear();
            // The cell stays read-only while the popup is open, so typing cannot override the
            // choice. PopupFormClosed clears this flag.
            dataGridViewParams.CurrentCell.ReadOnly = true;
            findImos.PopupItems.AddRange(imosDicts);
        }

        private void dataGridViewParams_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var comboBox = e.Control as ComboBox;
            if (comboBox == null) return;
            // The key handler is attached to the combo editor so Ctrl+Space also works while a
            // cell is being edited. Detaching first keeps a single subscription each time the
            // editor is shown.
            comboBox.KeyDown -= dataGridViewParams_KeyDown;
            comboBox.KeyDown += dataGridViewParams_KeyDown;
        }

        private void PopupFormClosed(object sender, FormClosedEventArgs e)
        {
            // Makes the cell editable again, which was blocked while the popup was open.
            dataGridViewParams.CurrentCell.ReadOnly = false;
        }

        private void comboBoxSwitchVectors_SelectedIndexChanged(object sender, EventArgs e)
        {

            var currentSwitch = ((CzgSwitchControl)comboBoxSwitchVectors.Tag).Switch;
            var current = comboBoxSwitchVectors.SelectedItem as ViewModels.ComboBoxDataItem;

            // If nothing is selected or the selection is already the current group, no command is
            // created.
            if (current == null || currentSwitch.Current == current.Val) return;

            ExecuteCommand(string.Format(CultureInfo.CurrentCulture, Resources.SwitchControlForm_ChangingCurrentSwitch, currentSwitch.Name))
                .Action(() =>
                {
                    // The cast with as stores null when the selected value is not a CzgChainGroup.
                    currentSwitch.Current = current.Val as CzgChainGroup;
                });
        }

        private void tabControlParams_DrawItem(object sender, DrawItemEventArgs e)
        {
            Common.Common.DrawTabItem(sender, e, tabControlParams);
        }

        private void dtGrdVwSwitchControl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // For rows with SubType ДС, the LN2 to LN4 instance cells are made read-only. This is
            // checked again each time the cell is formatted.
            if (e.RowIndex >= 0 && e.ColumnIndex.In(columnInstanceLN2.Index, columnInstanceLN3.Index, columnInstanceLN4.Index))
            {
                var row = dtGrdVwSwitchControl.Rows[e.RowIndex];
                if (row.DataBoundItem is SwitchControlModel)
                    row.Cells[e.ColumnIndex].ReadOnly = ((SwitchControlModel)row.DataBoundItem).SubType == SwitchControlSubType.ДС;
            }
        }

        private void dtGrdVwSwitchControl_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int val;
            // Editable LN1 to LN4 instance cells must hold an integer from 1 to maxInstLn.
            // Read-only cells are not checked.
            if (e.RowIndex >= 0 && e.ColumnIndex.In(columnInstanceLN1.Index, columnInstanceLN2.Index, columnInstanceLN3.Index, columnInstanceLN4.Index) &&
                !dtGrdVwSwitchControl[e.ColumnIndex, e.RowIndex].ReadOnly &&
                (!int.TryParse(e.FormattedValue.ToString(), out val) || 
                    (val < 1 || val > maxInstLn)))
            {
                // Cancelling keeps focus in the cell until a valid value is entered.
                e.Cancel = true;
                Common.Common.ShowError(Resources.TruncValueMustBeInRange, 1, maxInstLn);
            }
        }

        private void txtBxDTx_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var czgSwitch = ((CzgSwitchControl)comboBoxSwitchVectors.Tag).Switch;
            var tb = (TextBox) sender;
            // One handler serves both boxes: txtBxDT1 is checked against the SwitchResurs5 limits
            // and the other box against SwitchResurs6.
            var limitDtx = ReferenceEquals(tb, txtBxDT1) ? CZGConfig.LZGConfig.LimitsList.SwitchResurs5 : CZGConfig.LZGConfig.LimitsList.SwitchResurs6;
            int value;
            // Text that is not a number passes validation unchanged, and the Validated handlers
            // then do not store it.
            if (!int.TryParse(tb.Text, out value)) return;
            // The number is written back in normalized form, so "007" becomes "7".
            tb.Text = value.ToString(CultureInfo.CurrentCulture);
            if (value < limitDtx.Min || value > limitDtx.Max)
            {
                MessageBox.Show(string.Format(Resources.SettingMustBeInRange, limitDtx.Min, limitDtx.Max),
                                Application.ProductName +
                                Resources.SwitchResourceForm_txtBxDTx_Validating___Редактирование_переключателя_,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                // An out-of-range value keeps focus in the box and puts back the stored DT1 or DT2
                // value.
                e.Cancel = true;
                tb.Text = ReferenceEquals(tb, txtBxDT1) ? czgSwitch.DT1.ToString() : czgSwitch.DT2.ToString();
            }
        }

        private void txtBxDT1_Validated(object sender, EventArgs e)
        {
            var czgSwitch = ((CzgSwitchControl) comboBoxSwitchVectors.Tag).Switch;
            int value;
            // Only text that parses as an integer is stored; anything else is dropped without a
            // message.
            if (int.TryParse(txtBxDT1.Text, out value))
                ChangeCzgSwitchDT1(czgSwitch, value);
        }

        private void txtBxDT2_Validated(object sender, EventArgs e)
        {
            var czgSwitch = ((CzgSwitchControl) comboBoxSwitchVectors.Tag).Switch;
            int value;
            // Same as for DT1, but the value goes to ChangeCzgSwitchDT2.
            if (int.TryParse(txtBxDT2.Text, out value))
                ChangeCzgSwitchDT2(czgSwitch, value);
        }

        private void ChangeCzgSwitchDT1(CZGSwitch czgSwitch, int value)
        {
            // A null switch or an unchanged value creates no command, so leaving the box without
            // editing is not recorded as a change.
            if (czgSwitch == null || value == czgSwitch.DT1) return;
            var title = string.Format(CultureInfo.CurrentCulture, Resources.ChangingSettingWhenoff, czgSwitch.Name);
            ExecuteCommand(new CzgCommand(title)
            {
                Action = () => { czgSwitch.DT1 = value; }
            });
        }

        private void ChangeCzgSwitchDT2(CZGSwitch czgSwitch, int value)
        {
            // As for DT1, no command is created unless there is a switch and the value has
            // changed.
            if (czgSwitch == null || value == czgSwitch.DT2) return;
            var title = string.Format(CultureInfo.CurrentCulture, Resources.ChangingSettingWhenon, czgSwitch.Name);
            ExecuteCommand(new CzgCommand(title)
            {
                Action = () => { czgSwitch.DT2 = value; }
            });
        }

        private void tabControlParams_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs rebinds the parameters data, the same as a change of row selection.
            UpdateSwParametersDS();
        }

        /// <summary>
        /// Left empty, so the parameters grid shows no default dialog for rejected values.
        /// </summary>
        private void dataGridViewParams_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Components created with the form are disposed only when disposing explicitly, never
            // from the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
