/*
 * Builds the parameter grid for the switch control selected in dtGrdVwSwitchControl.
 * UpdateParametersDS_4511 reads the selected row and assembles a list of ParamModel rows: state
 * signals, enable signals, local control and the off/on circuits, with extra per-phase rows for
 * pole-per-phase switches. It binds that list to dataGridViewParams, then fills each row's value
 * combo box, locks cells in merged-resource mode, merges header cells and, when the source-type
 * column is shown, sets each row's source choices and row spans. IsUpdating stays true while the
 * grid is rebuilt and is cleared on each normal return. UpdateCurrentSwitchView fills the resource
 * panel for the same switch control, detaching combo box handlers while it sets their selections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm
    {
        /// <summary>
        /// Rebuilds the parameter rows from the current selection. It has to run again whenever the
        /// selected switch control or its source types change, because the row layout and the spans
        /// depend on them.
        /// </summary>
        public void UpdateParametersDS_4511()
        {
            IsUpdating = true;

            // Uses the row of the first selected cell as an index into CZGConfig.SwitchControls.
            // The result is null when nothing is selected or the row lies past the end of that
            // list, and in that case the parameter panel is hidden.
            var selectedSw = dtGrdVwSwitchControl.SelectedCells.Count > 0 &&
                             dtGrdVwSwitchControl.SelectedCells[0].RowIndex < CZGConfig.SwitchControls.Count ?
                             CZGConfig.SwitchControls[dtGrdVwSwitchControl.SelectedCells[0].RowIndex] :
                             null;
            if (selectedSw == null)
            {
                IsUpdating = false;
                tableLayoutPanelParams.Visible = false;
                splitContainer1.Panel2Collapsed = true;
            }
            else
            {
                // Reads the same row from the grid's data source, which is expected to be a
                // List<SwitchControlModel> kept in the same order as CZGConfig.SwitchControls.
                var switchControl = ((List<SwitchControlModel>)dtGrdVwSwitchControl.DataSource)[dtGrdVwSwitchControl.SelectedCells[0].RowIndex];
                // The state source type column is shown only when the owner has a switch state
                // source and the row's model uses an IEC 61850 program protocol.
                clmnStateSourceType.Visible = selectedSw.Owner.HasSwitchStateSource && switchControl.IsProgramProtocol61850;

                // Armature switches get no parameter panel, so the method hides it and returns
                // early, clearing IsUpdating first.
                if (selectedSw.SubType == SwitchControlSubType.Armature)
                {
                    tableLayoutPanelParams.Visible = false;
                    splitContainer1.Panel2Collapsed = true;
                    IsUpdating = false;
                    return;
                }

                var isPolePerPhase = selectedSw.SubType == SwitchControlSubType.PolePerPhase;

                var dsParams = new List<ParamModel>();

                var isIec104 = CZGConfig.Iec104ServerSupported();
                var stateSwitchSourceTypes = new[] { SwitchSignalSourceType.FreeIndex,
                    SwitchSignalSourceType.FreeLogicNegative,SwitchSignalSourceType.DoubleState};

                var freeBoolsProgramProtocol = CZGConfig.LZGConfig.ProgramProtocols.ToList().FindIndex(x => x.IsIec104) + 1;
                var isIec104S = selectedSw.Originator.Protocol == freeBoolsProgramProtocol && isIec104;

                // FreeIndex, FreeLogicNegative and DoubleState describe the state with two
                // signals, so the first row is labelled as the "off" state. Any other source type
                // gets a single row with the armature-state header text.
                var switchStateSourceTypeStr = stateSwitchSourceTypes.Contains(selectedSw.StateSignalSourceType)
                    ? isIec104 ? Resources.SCFormStOff2 : Resources.SCFormStOff
                    : Resources.ElectronicKeysControlView_ArmStateHeaderText;
                // The integer argument selects the phase: 0 means the whole switch and 1, 2 and 3
                // mean phases A, B and C. The last argument is the row's header text.
                dsParams.Add(new ParamModel(selectedSw, this,
                                            switchStateSourceTypeStr,
                                            selectedSw.OffOrDpStateSignals,
                                            0, isIec104 ? Resources.Iec104S_Position : string.Empty));

                // The separate "on" row is added only for the two-signal source types.
                // Single-signal types keep just the one row added above.
                if (stateSwitchSourceTypes.Contains(selectedSw.StateSignalSourceType))
                    dsParams.Add(new ParamModel(selectedSw, this,
                                                isIec104 ? Resources.SCFormStOn2 : Resources.SCFormStOn, selectedSw.OnStateSignals, 0, isIec104 ? Resources.Iec104S_Position : string.Empty));

                // Adds a whole-switch substitution row for an IEC 104 switch whose originator uses
                // the IEC 104 program protocol. Pole-per-phase switches get their substitution
                // rows in the block below instead.
                if (selectedSw.Originator.Protocol == freeBoolsProgramProtocol && isIec104S && !isPolePerPhase)
                {
                    dsParams.Add(new ParamModel(selectedSw, this,
                                                Resources.Iec104S_Substitution, selectedSw.SubstitutionStateSignals, 0, Resources.Iec104S_Position));
                }

                // For pole-per-phase switches each signal group repeats for phases A, B and C with
                // indexes 1 to 3. All three rows point at the same signal collection, and the
                // index picks the entry within it.
                if (isPolePerPhase)
                      {
                          var switchPhaseStateSourceTypeStr = stateSwitchSourceTypes.Contains(selectedSw.PhaseStateSignalSourceType)
                              ? isIec104 ? Resources.SCFormStOff2 : Resources.SCFormStOff
                              : Resources.ElectronicKeysControlView_ArmStateHeaderText;
                          dsParams.Add(new ParamModel(selectedSw, this,
                                                      switchPhaseStateSourceTypeStr + " A",
                                                      selectedSw.OffOrDpStateSignals,
                                                      1, isIec104 ? Resources.Iec104S_Position : string.Empty));

                          dsParams.Add(new ParamModel(selectedSw, this,
                                                      switchPhaseStateSourceTypeStr + " B",
                                                      selectedSw.OffOrDpStateSignals,
                                                      2, isIec104 ? Resources.Iec104S_Position : string.Empty));

                          dsParams.Add(new ParamModel(selectedSw, this,
                                                      switchPhaseStateSourceTypeStr + " C",
                                                      selectedSw.OffOrDpStateSignals,
                                                      3, isIec104 ? Resources.Iec104S_Position : string.Empty));

                          // The per-phase "on" rows follow the phase source type, not the
                          // whole-switch one, so a switch can have two-signal whole-switch state
                          // but single-signal phases.
                          if (stateSwitchSourceTypes.Contains(selectedSw.PhaseStateSignalSourceType))
                          {
                              var onStateName = isIec104 ? Resources.SCFormStOn2 : Resources.SCFormStOn;
                              dsParams.Add(new ParamModel(selectedSw, this, onStateName + " A",
                                                          selectedSw.OnStateSignals,
                                                          1, isIec104 ? Resources.Iec104S_Position : string.Empty));

                              dsParams.Add(new ParamModel(selectedSw, this, onStateName + " B",
                                                          selectedSw.OnStateSignals,
                                                          2, isIec104 ? Resources.Iec104S_Position : string.Empty));

                              dsParams.Add(new ParamModel(selectedSw, this, onStateName + " C",
                                                          selectedSw.OnStateSignals,
                                                          3, isIec104 ? Resources.Iec104S_Position : string.Empty));
                          }

                          // Adds the whole-switch substitution row (index 0) and then one for each
                          // phase, giving four rows.
                          if (selectedSw.Originator.Protocol == freeBoolsProgramProtocol && isIec104S)
                          {
                              dsParams.Add(new ParamModel(selectedSw, this,
                                                          Resources.Iec104S_Substitution, selectedSw.SubstitutionStateSignals, 0, Resources.Iec104S_Position));
                              dsParams.Add(new ParamModel(selectedSw, this,
                                                          Resources.Iec104S_Substitution + " A", selectedSw.SubstitutionStateSignals, 1, Resources.Iec104S_Position));
                              dsParams.Add(new ParamModel(selectedSw, this,
                                                          Resources.Iec104S_Substitution + " B", selectedSw.SubstitutionStateSignals, 2, Resources.Iec104S_Position));
                              dsParams.Add(new ParamModel(selectedSw, this,
                                                          Resources.Iec104S_Substitution + " C", selectedSw.SubstitutionStateSignals, 3, Resources.Iec104S_Position));
                          }
                      }

                // Protocol numbers are 1-based, hence the -1. isEk is true when the originator's
                // protocol is IEC 61850.
                var isEk = CZGConfig.LZGConfig.ProgramProtocols[selectedSw.Originator.Protocol - 1].IsIec61850;

                // For IEC 61850 originators the enable rows and the substitution sign row share
                // the management-permission header. Because their header text is equal, the merge
                // loop below groups them under one spanning header cell.
                var managePermissionSource = isEk ? Resources.SwitchControlForm_ManagementPermission : string.Empty;
                dsParams.Add(new ParamModel(selectedSw, this,
                                            Resources.SCFormEnOff, selectedSw.EnableOpenIndexes, 0,
                                            managePermissionSource));
                dsParams.Add(new ParamModel(selectedSw, this,
                                            Resources.SCFormEnOn, selectedSw.EnableCloseIndexes, 0,
                                            managePermissionSource));
                if (isEk)
                {
                    dsParams.Add(new ParamModel(selectedSw, this,
                                                Resources.SwitchControlForm_SubstitutionSign, selectedSw.SubstitutionSignIndexes, 0,
                                                managePermissionSource));
                }

                // The local control rows and the circuit rows pass an empty header. The merge loop
                // then widens their first cell across two columns.
                dsParams.Add(new ParamModel(selectedSw, this,
                                            Resources.SCFormLocalControl, selectedSw.LocalControlIndexes, 0, ""));

                if (isPolePerPhase)
                {
                    dsParams.Add(new ParamModel(selectedSw,
                                                this, Resources.SCFormLocalControl + " A",
                                                selectedSw.LocalControlIndexes, 1, ""));
                    dsParams.Add(new ParamModel(selectedSw,
                                                this, Resources.SCFormLocalControl + " B",
                                                selectedSw.LocalControlIndexes, 2, ""));
                    dsParams.Add(new ParamModel(selectedSw,
                                                this, Resources.SCFormLocalControl + " C",
                                                selectedSw.LocalControlIndexes, 3, ""));
                }

                // The off and on circuit rows must stay the last two rows, because the combo box
                // loop and the FreeIndex selection below address them by their position from the
                // end.
                dsParams.Add(new ParamModel(selectedSw, this, Resources.SCFormOffCircuit, selectedSw.OffSignalIndexes, 0, ""));
                dsParams.Add(new ParamModel(selectedSw, this, Resources.SCFormOnCircuit, selectedSw.OnSignalIndexes, 0, ""));

                dataGridViewParams.DataSource = dsParams;

                // When the on/off signals come from FreeLogic or FreeIndex, the last two rows (the
                // circuits) get special data sources. Otherwise the count is 0 and every row uses
                // GetDsBySourceType.
                var onOffSignalColumnCount = new[]
                {
                    SwitchSignalSourceType.FreeLogic,
                    SwitchSignalSourceType.FreeIndex
                }.Contains(selectedSw.OnOffSignalSourceType) ? 2 : 0;

                // Example: with 12 rows and a count of 2, rows 0 to 9 use GetDsBySourceType and
                // rows 10 and 11 take the FreeIndex or FreeLogic branch.
                for (var r = 0; r < dataGridViewParams.Rows.Count; r++)
                {
                    var cell = dataGridViewParams[clmnValue.Index, r] as DataGridViewComboBoxCell;
                    if (r < dataGridViewParams.Rows.Count - onOffSignalColumnCount)
                        cell.DataSource = GetDsBySourceType(dsParams[r].SwitchSource);
                    else if (dsParams[r].SwitchSource == SwitchSignalSourceType.FreeIndex)
                    {
                        // Lists the matrix IMOS entries whose discrete signal is a CzgMMSSignal
                        // bound to this switch control, labelled as "group: name".
                        var ds = (from csgS in CZGConfig.Matrix.ImosList
                                  where csgS.DiscreteSignal is CzgMMSSignal
                                        && ((CzgMMSSignal)csgS.DiscreteSignal).SwitchControl == selectedSw
                                  select new ComboBoxDataItem
                                  {
                                      Txt = csgS.GroupNumber + ": " + csgS.Name,
                                      Val = csgS
                                  }).ToList();

                        cell.DataSource = ds;
                        // The off circuit row (second from last) takes the first matching entry
                        // and the on circuit row (last) takes the second. The second is set only
                        // when at least two entries exist. Either way the cell is made read-only.
                        if (r == dataGridViewParams.Rows.Count - 2 && ds.Any())
                            cell.Value = ds[0].Val;
                        else if (r == dataGridViewParams.Rows.Count - 1 && ds.Count > 1)
                            cell.Value = ds[1].Val;

                        cell.ReadOnly = true;
                        cell.Style.BackColor = Features.ReadOnlyCellBackColor;
                    }
                    else if (dsParams[r].SwitchSource == SwitchSignalSourceType.FreeLogic)
                    {
                        // FreeLogic circuit rows choose from the shared circuit list _circuitsDs.
                        cell.DataSource = _circuitsDs;
                    }
                }

                // In merged switch-resource mode, when none of the generator version flags is set,
                // the parameter and additional-text columns become read-only and grey.
                if (selectedSw.Switch != null && CZGConfig.SwitchControls.IsMergeSwitchResource)
                {
                    if (!IsAllGeneratorVersion && !IsFullGeneratorVersion && !IsFreeBCGeneratorVersion)
                    {
                        for (int r = 0; r < dataGridViewParams.Rows.Count; r++)
                        {
                            DataGridViewCell cell = dataGridViewParams[clmnParam.Index, r];
                            cell.ReadOnly = true;
                            cell.Style.BackColor = System.Drawing.SystemColors.Control;
                            cell = dataGridViewParams[clmnAdds.Index, r];
                            cell.ReadOnly = true;
                            cell.Style.BackColor = System.Drawing.SystemColors.Control;
                            var comboBoxCell = dataGridViewParams[clmnValue.Index, r] as DataGridViewComboBoxCell;
                            // The value cell is also locked for rows bound to the start signal
                            // when resource counting starts by control signal. Whole-switch rows
                            // (index 0) of pole-per-phase or armature switches are left editable.
                            if (selectedSw.Switch.StartResourceCalcMode == StartResourceCalcType.ByControlSignal &&
                                dsParams[r].IsBindingStartSignalSwitch &&
                                !(dsParams[r].Index == 0 && (selectedSw.SubType == SwitchControlSubType.PolePerPhase ||
                                 selectedSw.SubType == SwitchControlSubType.Armature)))
                            {
                                comboBoxCell.ReadOnly = true;
                                comboBoxCell.Style.BackColor = System.Drawing.SystemColors.Control;
                            }
                        }
                    }
                }


                // The resource tab is enabled only for a switch control that has a switch with a
                // nonzero resource type.
                tabPageResource.Enabled = selectedSw.Switch != null && selectedSw.Switch.ResourceType != 0;
                // The parameter panel is shown only while the resource tab page is attached to a
                // parent control.
                tableLayoutPanelParams.Visible = tabPageResource.Parent != null;
                splitContainer1.Panel2Collapsed = false;

                if (CZGConfig.SwitchControls.IsMergeSwitchResource)
                    UpdateCurrentSwitchView(selectedSw);

                // Merges header cells. A run of consecutive rows with the same non-empty header
                // gets one column-0 cell spanning them all, and a row without a header widens its
                // first cell over two columns. Example: three rows sharing the
                // management-permission header give RowSpan 3, and the loop jumps ahead by 3.
                for (var index = 0; index < dsParams.Count;)
                {
                    var model = dsParams[index];
                    var headerSpan = 1;
                    while (index + headerSpan < dsParams.Count && model.HasHeader && dsParams[index + headerSpan].HasHeader && model.Header == dsParams[index + headerSpan].Header)
                        headerSpan++;
                    if (headerSpan > 1)
                    {
                        var headerCell = (DataGridViewTextBoxCellEx)dataGridViewParams[0, index];
                        headerCell.Style.WrapMode = DataGridViewTriState.True;
                        headerCell.RowSpan = headerSpan;
                        index += headerSpan;
                    }
                    else
                    {
                        if (!model.HasHeader)
                        {
                            var headerCell = (DataGridViewTextBoxCellEx)dataGridViewParams[0, index];
                            headerCell.ColumnSpan = 2;
                        }
                        index++;
                    }
                }

                #region SwitchStateSourceType

                // Counts the rows in each block of the source-type column, in the same order the
                // rows were added above. This gives 1 or 2 state rows, 3 or 6 phase rows, 2 enable
                // rows, 1 for the IEC 61850 substitution sign, 1 for local control and 3 for
                // per-phase local control.
                var boolSourceTypes = new[] { SwitchSignalSourceType.FreeIndex, SwitchSignalSourceType.DoubleState, SwitchSignalSourceType.FreeLogicNegative };
                if (clmnStateSourceType.Visible)
                {
                    int freeBinaryCount = boolSourceTypes.Contains(selectedSw.StateSignalSourceType) ? 2 : 1;
                    int phaseCount = boolSourceTypes.Contains(selectedSw.PhaseStateSignalSourceType) ? (isPolePerPhase ? 6 : 0) : (isPolePerPhase ? 3 : 0);
                    int onOffCOunt = boolSourceTypes.Contains(selectedSw.OnOffEnableSourceType) ? 2 : 0;
                    int emscOnOffCount = isEk ? 1 : 0;
                    int intCount = 1;
                    int localControlCount = boolSourceTypes.Contains(selectedSw.PhaseLocalControlSourceType) & isPolePerPhase ? 3 : 0;
                    // Example: a pole-per-phase switch with two-signal state and phase sources, a
                    // boolean enable source and no IEC 61850 gives 2 + 6 + 2 + 0 + 1 + 3 = 14.
                    int sumCount = freeBinaryCount + phaseCount + onOffCOunt + emscOnOffCount + intCount + localControlCount;

                    for (var r = 0; r < dataGridViewParams.Rows.Count; r++)
                    {
                        var switchStateSourceTypeCell = (DataGridViewComboBoxCellEx)dataGridViewParams[clmnStateSourceType.Index, r];
                        switchStateSourceTypeCell.DisplayMember = "Txt";
                        switchStateSourceTypeCell.ValueMember = "Val";
                        // Rows before the end of the phase block can pick any state source type
                        // except FreeLogic. Rows from there up to sumCount can pick only the
                        // boolean types. Rows at or after sumCount (the circuits) choose between
                        // matrix inputs and the virtual input block.
                        switchStateSourceTypeCell.DataSource = r >= freeBinaryCount + phaseCount ?
                            (r >= sumCount ?
                               new List<ComboBoxDataItem>
                               {
                                   new ComboBoxDataItem{Txt = Resources.ReceptionChainsProperties_Входы_матрицы, Val = SwitchSignalSourceType.FreeIndex },
                                   new ComboBoxDataItem{Txt = Resources.SwitchControlForm_BlockOfVirtualInputs, Val = SwitchSignalSourceType.FreeLogic }
                               } :
                               _switchTypeSourceStateDs4511.Where(x => boolSourceTypes.Contains((SwitchSignalSourceType)x.Val)).ToList()) :
                            _switchTypeSourceStateDs4511.Where(x => (SwitchSignalSourceType)x.Val != SwitchSignalSourceType.FreeLogic).ToList();
                    }

                    var rowIndex = 0;
                    // Applies one block's source-type cell: it spans count rows, the drop-down
                    // arrow is hidden, and text wraps when the cell spans more than one row. It
                    // does nothing once rowIndex has reached the row count.
                    Action<int, bool, int> updateRowHeight = (count, isReadOnly, rIndex) =>
                        {
                            if (dataGridViewParams.RowCount <= rowIndex) return;

                            var cell = (DataGridViewComboBoxCellEx)dataGridViewParams[clmnStateSourceType.Index, rIndex];
                            cell.RowSpan = count;
                            cell.ReadOnly = isReadOnly;
                            if (isReadOnly)
                                cell.Style.BackColor = System.Drawing.SystemColors.Control;
                            cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            if (count > 1)
                                cell.Style.WrapMode = DataGridViewTriState.True;
                        };

                    // Walks the blocks in row order, moving rowIndex past each one so the next
                    // span starts where the previous ended. Blocks with a count of zero are
                    // skipped.
                    updateRowHeight(freeBinaryCount, false, rowIndex);
                    rowIndex = freeBinaryCount;
                    if(phaseCount > 0)
                    {
                        updateRowHeight(phaseCount, false, rowIndex);
                        rowIndex += phaseCount;
                    }
                    if (onOffCOunt > 0)
                    {
                        updateRowHeight(onOffCOunt, false, rowIndex);
                        rowIndex += onOffCOunt;
                    }
                    if(isEk)
                    {
                        updateRowHeight(emscOnOffCount, false, rowIndex);
                        rowIndex += emscOnOffCount;
                    }
                    updateRowHeight(intCount, false, rowIndex);
                    rowIndex += intCount;
                    if(localControlCount > 0)
                    {
                        updateRowHeight(localControlCount, false, rowIndex);
                        rowIndex += localControlCount;
                    }
                    if(onOffSignalColumnCount > 0)
                        updateRowHeight(onOffSignalColumnCount, false, rowIndex);
                }

                #endregion

                // The rebuild is finished, so IsUpdating is cleared.
                IsUpdating = false;
            }
        }

        /// <summary>
        /// Shows the resource settings of the selected control's switch. Without a switch it resets
        /// the editors and disables start-resource counting.
        /// </summary>
        private void UpdateCurrentSwitchView(CzgSwitchControl czgSwitchControl)
        {
            if (czgSwitchControl.Switch == null)
            {
                panel1.Visible = true;

                collapsablePanelSignalImosState.Visible = true;

                pnlSwitchProperties.Visible = true;

                comboBoxSwitchVectors.DataSource = null;

                // Clearing the editors' switches keeps them from showing the previously selected
                // switch.
                switchResCntrlOff.CzgSwitch = null;
                switchResCntrlOn.CzgSwitch = null;
                switchPhaseOnFactorEditor.CzgSwitch = null;

                lbSynchStartSignals.Visible = false;

                cmbStartResCalc.Enabled = false;

                switchOperationDegreeEditor.Switch = null;
                txtBxDT1.Text = string.Empty;
                txtBxDT2.Text = string.Empty;
            }
            else
            {
                var czgSwitch = czgSwitchControl.Switch;

                switchResCntrlOff.CzgSwitch = czgSwitch;
                switchResCntrlOn.CzgSwitch = czgSwitch;

                // In merged mode, panel1 is hidden for circuit-relay resources, and its height is
                // set to 0 so the hidden panel takes no space.
                panel1.Visible = !czgSwitchControl.Owner.IsMergeSwitchResource || czgSwitch.ResourceType != SwitchResourceType.CircuitRelay;
                panel1.Height = panel1.Visible ? 25 : 0;

                const SwitchResourceType switchResourceType = SwitchResourceType.CircuitRelay;

                // The IMOS state panel is hidden only in merged mode for a circuit-relay resource
                // whose state source is FreeIndex.
                collapsablePanelSignalImosState.Visible = !(czgSwitchControl.Owner.IsMergeSwitchResource && czgSwitch.ResourceType == switchResourceType) ||
                                                   czgSwitchControl.StateSignalSourceType != SwitchSignalSourceType.FreeIndex;

                switchPhaseOnFactorEditor.CzgSwitch = czgSwitch;
                UpdateSwitchPhaseOnFactorEditorVisibility(czgSwitchControl);

                pnlSwitchProperties.Visible = true;
                collapsPnlSwitchOperationDegrees.Visible = true;

                switchOperationDegreeEditor.Switch = czgSwitch;

                txtBxDT1.Text = czgSwitch.DT1.ToString();
                txtBxDT2.Text = czgSwitch.DT2.ToString();

                var ds = new List<ComboBoxDataItem>();

                // The first item has a null value, so a switch with no Current vector selects
                // index 0.
                ds.Add(new ComboBoxDataItem(Resources.ProtectsView2_ProtectsView2__нет_, null));

                // Only chain groups of switch sensor inputs with exactly three chains, one per
                // phase, can be chosen as the current vector.
                var chainGroups = CZGConfig.ChainList.ChainGroups
                    .Where(item => item.SensorInputType == SensorInputType.Switch)
                    .Where(item => item.Chains.Count == 3).ToList();

                ds.AddRange(chainGroups.Select(item => new ComboBoxDataItem(item.Name, item)));

                comboBoxSwitchVectors.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeBCIntGeneratorVersion;

                // The handler is detached while the list is rebound and selected, so setting
                // DataSource and SelectedIndex does not run it. It is attached again afterwards,
                // and Tag gives it the switch control.
                comboBoxSwitchVectors.SelectedIndexChanged -= comboBoxSwitchVectors_SelectedIndexChanged;
                comboBoxSwitchVectors.DisplayMember = "Txt";
                comboBoxSwitchVectors.ValueMember = "Val";
                comboBoxSwitchVectors.DataSource = ds;
                // If Current is not in the list, FirstOrDefault gives null and IndexOf gives -1,
                // which leaves nothing selected.
                comboBoxSwitchVectors.SelectedIndex = czgSwitch.Current == null ? 0 : ds.IndexOf(ds.FirstOrDefault(c => c.Val == czgSwitch.Current));
                comboBoxSwitchVectors.Tag = czgSwitchControl;
                comboBoxSwitchVectors.SelectedIndexChanged += comboBoxSwitchVectors_SelectedIndexChanged;

                cmbStartResCalc.Enabled = !IsInArmOrArmLAPNU;

                // The handler is detached for the same reason as above. The enum value is used
                // directly as the item index, and it is set only after the combo box has a data
                // source.
                cmbStartResCalc.SelectedIndexChanged -= cmbStartResCalc_SelectedIndexChanged;
                if (cmbStartResCalc.DataSource != null)
                    cmbStartResCalc.SelectedIndex = (int)czgSwitch.StartResourceCalcMode;
                cmbStartResCalc.SelectedIndexChanged += cmbStartResCalc_SelectedIndexChanged;
            }
        }
    }
}
