/*
 * Rebuilds the parameter grid for the switch control selected in the main grid. It picks that
 * control's config entry and view model, builds a list of ParamModel rows whose set depends on the
 * config version, the subtype and the state source type, and binds the list to dataGridViewParams.
 * It then sets the combo data sources, the read-only styling, the merged header cells and the
 * source-type column. IsUpdating stays set while this runs. GetDsBySourceType builds combo items
 * filtered by whether a service signal allows register changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using DataGridViewTextBoxColumn = Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx;
using DataGridViewComboBoxColumn = Melrevio.CZGForms.Controls.DataGridViewComboBoxColumnEx;
using DataGridViewTextBoxCell = Melrevio.CZGForms.Controls.DataGridViewTextBoxCellEx;
using DataGridViewComboBoxCell = Melrevio.CZGForms.Controls.DataGridViewComboBoxCellEx;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG;
using Melrevio.UUtils;
using Version = Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm : CzgDocumentView2
    {

        /// <summary>
        /// Every version gate here compares CZGConfig.CzgVersion against a string threshold, so the
        /// rows shown differ between configuration versions.
        /// </summary>
        public void UpdateParametersDS()
        {
            // IsUpdating is cleared at the end and before the early return, so the flag is never
            // left set after this method.
            IsUpdating = true;

            // Selection row i is taken to be SwitchControls[i] and element i of the grid's bound
            // list; an out-of-range row counts as no selection and hides the panel.
            var sDs = (dtGrdVwSwitchControl.SelectedCells.Count > 0
                       && dtGrdVwSwitchControl.SelectedCells[0].RowIndex < CZGConfig.SwitchControls.Count)
                      ? CZGConfig.SwitchControls[dtGrdVwSwitchControl.SelectedCells[0].RowIndex]
                      : null;

            if (sDs != null)
            {
                // This cast expects the switch grid to be bound to a List<SwitchControlModel> in
                // the same order as SwitchControls.
                var m = ((List<SwitchControlModel>)dtGrdVwSwitchControl.DataSource)[dtGrdVwSwitchControl.SelectedCells[0].RowIndex];

                // The source-type column appears only when the owner has a switch state source and
                // the model's protocol is 61850.
                clmnStateSourceType.Visible = sDs.Owner.HasSwitchStateSource && m.IsProgramProtocol61850;

                var isAutomation = CZGConfig.CzgVersion >= "4.5.0.8";
                // A manual-subtype control at the automation version has no parameter panel, so
                // the panel is hidden and the flag reset before returning.
                if (isAutomation && sDs.SubType == SwitchControlSubType.Manual)
                {
                    tableLayoutPanelParams.Visible = false;
                    splitContainer1.Panel2Collapsed = true;
                    IsUpdating = false;
                    return;
                }

                var is4503 = CZGConfig.CzgVersion >= "4.5.0.3";
                var isSwitchScanning = sDs.SubType == SwitchControlSubType.SwitchScanning;
                var isSwitch = sDs.SubType == SwitchControlSubType.Manual || isSwitchScanning;
                var source = new List<ParamModel>();
                // startI counts the leading rows that use _regEnabledImosDs. It is 2 for one
                // off/DP row plus one on row; with per-phase rows it becomes 8 (four off + four
                // on).
                var startI = 2;

                // The first header depends on the state source type and is reused as the prefix
                // for the phase rows.
                var stateSw = (sDs.StateSignalSourceType == SwitchSignalSourceType.OffOrDp)
                    ? Properties.Resources.SCFormStOff
                    : Properties.Resources.ElectronicKeysControlView_ArmStateHeaderText;

                //1. Состояние ключа
                source.Add(new ParamModel(sDs, this, stateSw, sDs.OffOrDpStateSignals, 0, ""));
                // The phase rows A, B and C read indexes 1 to 3 of the same signal array, and
                // index 0 is the common signal.
                if (is4503 && isSwitch)
                {
                    source.Add(new ParamModel(sDs, this, (stateSw + " A"), sDs.OffOrDpStateSignals, 1, ""));
                    source.Add(new ParamModel(sDs, this, (stateSw + " B"), sDs.OffOrDpStateSignals, 2, ""));
                    source.Add(new ParamModel(sDs, this, (stateSw + " C"), sDs.OffOrDpStateSignals, 3, ""));
                }

                if (sDs.StateSignalSourceType == SwitchSignalSourceType.OffOrDp)
                {
                    //1. Состояние Вкл.
                    source.Add(new ParamModel(sDs, this, Properties.Resources.SCFormStOn, sDs.OnStateSignals, 0, ""));
                    if (is4503 && isSwitch)
                    {
                        source.Add(new ParamModel(sDs, this, (Properties.Resources.SCFormStOn + " A"), sDs.OnStateSignals, 1, ""));
                        source.Add(new ParamModel(sDs, this, (Properties.Resources.SCFormStOn + " B"), sDs.OnStateSignals, 2, ""));
                        source.Add(new ParamModel(sDs, this, (Properties.Resources.SCFormStOn + " C"), sDs.OnStateSignals, 3, ""));
                        startI += 6;
                    }
                }

                // The protocol lookup runs only past the version check, and it treats Protocol as
                // a 1-based index into ProgramProtocols.
                var isIec61850 = CZGConfig.CzgVersion >= "4.5.0.9" && CZGConfig.LZGConfig.ProgramProtocols[sDs.Originator.Protocol - 1].IsIec61850;
                // Empty unless the protocol is IEC 61850; it is passed to the enable and
                // substitution rows below.
                var managementPermissions = isIec61850 ? Properties.Resources.SwitchControlForm_ManagementPermission : string.Empty;

                //2. Разрешение управления
                if (!isSwitchScanning || isAutomation)
                    source.Add(new ParamModel(null, this, Properties.Resources.SCFormEnOff, sDs.EnableOpenIndexes, 0, managementPermissions));
                // Per-phase enable rows replace the single rows only for switch scanning below the
                // automation version.
                if (is4503 && isSwitchScanning && !isAutomation)
                {
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOff + " A"), sDs.EnableOpenIndexes, 1, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOff + " B"), sDs.EnableOpenIndexes, 2, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOff + " C"), sDs.EnableOpenIndexes, 3, ""));
                }
                if (!isSwitchScanning || isAutomation)
                    source.Add(new ParamModel(null, this, Properties.Resources.SCFormEnOn, sDs.EnableCloseIndexes, 0, managementPermissions));
                if (is4503 && isSwitchScanning && !isAutomation)
                {
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOn + " A"), sDs.EnableCloseIndexes, 1, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOn + " B"), sDs.EnableCloseIndexes, 2, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormEnOn + " C"), sDs.EnableCloseIndexes, 3, ""));
                }

                //3. Подстановка знака
                if (isIec61850)
                    source.Add(new ParamModel(null, this, Properties.Resources.SwitchControlForm_SubstitutionSign, sDs.SubstitutionSignIndexes, 0, managementPermissions));

                //4. Местное управление
                source.Add(new ParamModel(null, this, Properties.Resources.SCFormLocalControl, sDs.LocalControlIndexes, 0, ""));
                if (is4503 && isSwitchScanning)
                {
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormLocalControl + " A"), sDs.LocalControlIndexes, 1, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormLocalControl + " B"), sDs.LocalControlIndexes, 2, ""));
                    source.Add(new ParamModel(null, this, (Properties.Resources.SCFormLocalControl + " C"), sDs.LocalControlIndexes, 3, ""));
                }

                //5. Контроль цепи отключения
                source.Add(new ParamModel(sDs, this, Properties.Resources.SCFormOffCircuit, sDs.OffSignalIndexes, 0, ""));

                //6. Контроль цепи включения
                source.Add(new ParamModel(sDs, this, Properties.Resources.SCFormOnCircuit, sDs.OnSignalIndexes, 0, ""));

                // After binding, grid row i corresponds to source[i], which the loops below rely
                // on.
                dataGridViewParams.DataSource = source;

                for (int i = 0; i < dataGridViewParams.Rows.Count; i++)
                {
                    // GOOSE DP rows get _inDpsGooseDs. The last two rows, the off and on circuit
                    // checks that are always added last, get _circuitsDs. Rows before startI get
                    // _regEnabledImosDs and the rest get _imosDs.
                    if (dataGridViewParams[clmnValue.Index, i] is System.Windows.Forms.DataGridViewComboBoxCell cell)
                        cell.DataSource = source[i].SwitchSource == SwitchSignalSourceType.GooseDp
                            ? _inDpsGooseDs
                            : i < dataGridViewParams.Rows.Count - 2
                                ? i < startI
                                    ? _regEnabledImosDs
                                    : _imosDs
                                : _circuitsDs;
                }

                // In merged-resource mode, outside the all/full generator versions, the parameter
                // and extra columns are locked for a control that has a switch.
                if (CZGConfig.SwitchControls.IsMergeSwitchResource &&
                    !(IsAllGeneratorVersion || IsFullGeneratorVersion) && sDs.Switch != null)
                {
                    for (int i = 0; i < dataGridViewParams.Rows.Count; i++)
                    {
                        var cell = dataGridViewParams[clmnParam.Index, i];
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SystemColors.Control;

                        cell = dataGridViewParams[clmnAdds.Index, i];
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SystemColors.Control;

                        var comboCell = dataGridViewParams[clmnValue.Index, i] as System.Windows.Forms.DataGridViewComboBoxCell;
                        // Value cells stay editable unless the resource start is counted by change
                        // of position and the row is a binding start signal. The row must also be
                        // a phase row, or belong to a subtype other than scanning or manual.
                        if (sDs.Switch.StartResourceCalcMode == CZGLib.CZG.Switch.StartResourceCalcType.ByChangeOfPosition &&
                            source[i].IsBindingStartSignalSwitch &&
                            (source[i].Index != 0 || (sDs.SubType != SwitchControlSubType.SwitchScanning &&
                                                      sDs.SubType != SwitchControlSubType.Manual)))
                        {
                            comboCell.ReadOnly = true;
                            comboCell.Style.BackColor = SystemColors.Control;
                        }
                    }
                }

                // The resource tab is enabled only for a switch whose resource type is not None.
                tabPageResource.Enabled = sDs.Switch != null && sDs.Switch.ResourceType != Melrevio.CZGLib.CZG.Switch.SwitchResourceType.None;

                // The parameter panel is visible only while the resource tab page is attached to a
                // parent.
                tableLayoutPanelParams.Visible = tabPageResource.Parent != null;
                splitContainer1.Panel2Collapsed = false;

                if (CZGConfig.SwitchControls.IsMergeSwitchResource)
                    UpdateCurrentSwitchView(sDs);

                //5. обработка всего остального
                for (int i = 0; i < source.Count;)
                {
                    var p = source[i];
                    var count = 1;
                    while (i + count < source.Count && p.HasHeader && source[i + count].HasHeader && p.Header == source[i + count].Header)
                        count++;

                    if (count > 1)
                    {
                        var cell = (DataGridViewTextBoxCell)dataGridViewParams[0, i];
                        cell.Style.WrapMode = DataGridViewTriState.True;
                        cell.RowSpan = count;
                        i += count;
                        continue;
                    }

                    if (!p.HasHeader)
                    {
                        var cell = (DataGridViewTextBoxCell)dataGridViewParams[0, i];
                        cell.ColumnSpan = 2;
                    }

                    i++;
                }

                //7. обработка колонки "Тип источника"
                if (clmnStateSourceType.Visible)
                {
                    // cv is the number of leading state rows. It is 8 for OffOrDp with a switch
                    // subtype, 2 for OffOrDp otherwise, 4 for another source with a switch
                    // subtype, and 1 otherwise. Those rows list _switchTypeSourceStateDs.
                    var cv = sDs.StateSignalSourceType == SwitchSignalSourceType.OffOrDp
                        ? isSwitch ? 8 : 2
                        : isSwitch ? 4 : 1;
                    // o is the number of local-control rows: the common row plus A, B and C for
                    // scanning, otherwise one.
                    var o = isSwitchScanning ? 4 : 1;
                    for (int i = 0; i < dataGridViewParams.Rows.Count; i++)
                    {
                        var cell = (DataGridViewComboBoxCell)dataGridViewParams[clmnStateSourceType.Index, i];
                        cell.DisplayMember = "Txt";
                        cell.ValueMember = "Val";
                        cell.DataSource = (i < cv) ? _switchTypeSourceStateDs : _switchTypeSourceDs;
                    }
                    // Each call merges count cells from row rIndex, optionally locks and greys
                    // them, and sets DisplayStyle to Nothing so no drop-down button is drawn.
                    var action = new Action<int, bool, int>((count, isReadOnly, rIndex) =>
                    {
                        DataGridViewComboBoxCell grid = (DataGridViewComboBoxCell)dataGridViewParams[clmnStateSourceType.Index, rIndex];
                        grid.RowSpan = count;
                        grid.ReadOnly = isReadOnly;
                        if (isReadOnly)
                            grid.Style.BackColor = SystemColors.Control;
                        grid.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        if (count > 1)
                            grid.Style.WrapMode = DataGridViewTriState.True;
                    });

                    // The groups are walked in the order the rows were added. Example for OffOrDp,
                    // a non-switch subtype and no 61850: rows 0–1 are editable, rows 2–3 (enable)
                    // are locked, row 4 is local control, and rows 5–6 are the circuits.
                    var i2 = 0;
                    action(cv, false, i2);
                    i2 = cv;


                    action(2, true, i2);
                    i2 += 2;

                    if (isIec61850)
                    {
                        action(1, true, i2);
                        i2++;
                    }

                    action(o, true, i2);
                    i2 += o;

                    if (CZGConfig.CzgVersion < "5.0.0.0")
                        action(2, true, i2);
                }
            }
            else
            {
                // With no valid selection, the parameter panel is hidden.
                tableLayoutPanelParams.Visible = false;
                splitContainer1.Panel2Collapsed = true;
            }
            IsUpdating = false;

        }

        /// <summary>
        /// With no config, this returns a single "none" item with a null value. Otherwise it maps
        /// the config's pairs to combo items, with Value as text and Key as value, and drops
        /// entries whose key is a CzgImos2 on a service signal that disallows register changes.
        /// </summary>
        private List<ComboBoxDataItem> GetDsBySourceType(SwitchSignalSourceType type)
        {
            return CZGConfig == null
                ? new List<ComboBoxDataItem> { new ComboBoxDataItem { Txt = "none", Val = null } }
                : CZGConfig.GetDsBySourceType(type).Where(x =>
                    (((x.Key as CzgImos2)?.DiscreteSignal as CzgServiceSignalDiscreteSignal)?.ServiceSignal.AllowChangeRegister ?? true)
                    ).Select(x => new ComboBoxDataItem { Txt = x.Value, Val = x.Key }).ToList();
        }

    }

}
