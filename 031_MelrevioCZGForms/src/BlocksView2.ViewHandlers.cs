/*
 * Event handlers and edit helpers for the block editor view: edits to circuits, modules and block
 * parameters are wrapped in ExecuteCommand calls named by resource strings, and bulk renames or
 * clears are also bracketed by BeginBatchChanging/EndBatchChanging on the block list. Resize and
 * selection events only set flags, and the actual column resize and parameter refresh run later
 * from the Application.Idle handler, which is attached in OnShown and detached in OnFormClosed.
 * ApplyLicensePermissions and actRemoveBlocks_Update gate which grids, menus and actions are
 * editable by license. Grid validators check block names, addresses, timing columns and underscore
 * rules before values are accepted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using System.Runtime.InteropServices;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms
{
  public partial class BlocksView2 : CzgDocumentView2
  {

    /// <summary>
    /// Does nothing for a null or empty list or when every circuit already has the requested value,
    /// so no empty command is run. All circuits are set inside one command, and the parameters view
    /// is refreshed only when more than one circuit was changed.
    /// </summary>
    private void ChangeRelayCircuitReturnDt(IList<CzgRelayBlockCircuit> circuits, TimeSpan newReturnDt)
    {
      if ((circuits == null) || (!circuits.Any())) return;
      if (circuits.All(item => item.ReturnDt == newReturnDt)) return;
      ExecuteCommand(Resources.BlocksView2_ChangeRelayCircuitReturnDt_Изменение_возвр_DT_реле_)
        .WithArguments(circuits, newReturnDt)
        .Action((circuitsParam, returnDtParam) =>
        {
          foreach (var b in circuitsParam)
          {
            b.ReturnDt = returnDtParam;
          }
        });
      if (circuits.Count > 1) UpdateCurrentBlockParametersView();
    }

    /// <summary>
    /// Same flow as the relay variant but for receive circuits: skips null, empty or
    /// already-matching input, sets every circuit in one command, and refreshes the parameters view
    /// only for multi-circuit changes.
    /// </summary>
    private void ChangeReceptCircuitReturnDt(IList<CzgReceptBlockCircuit2> circuits, TimeSpan newReturnDt)
    {
      if ((circuits == null) || (!circuits.Any())) return;
      if (circuits.All(item => item.ReturnDt == newReturnDt)) return;
      ExecuteCommand(Resources.BlocksView2_ChangeReceptCircuitReturnDt_Изменение_возвр_DT_приёмных_цепей_)
        .WithArguments(circuits, newReturnDt)
        .Action((circuitsParam, returnDtParam) =>
        {
          foreach (var b in circuitsParam)
          {
            b.ReturnDt = returnDtParam;
          }
        });
      if (circuits.Count > 1) UpdateCurrentBlockParametersView();
    }

    /// <summary>
    /// Skips the command when the belonging is unchanged; otherwise one command assigns it.
    /// </summary>
    private void ChangeRelayCircuitBelonging(CzgDigitalOutputBlockCircuit circuit, Belonging belonging)
    {
      if (circuit.Belonging == belonging) return;
      ExecuteCommand(Resources.BlocksView2_ChangeRelayCircuitBelonging_Изменение_принадлежности_выходной_цепи)
        .Action(() =>
        {
          circuit.Belonging = belonging;
        });
    }

    /// <summary>
    /// Clears the names at the given positions. Only digital blocks or blocks with extended blocks
    /// are handled; anything else, or a null block, returns at once.
    /// </summary>
    private void ClearBlockBits(CzgBlock2 block, IEnumerable<int> blockBitIndexes)
    {
      if ((block == null) || (!(block is CzgDigitalBlock) && block.ExtendedBlocks.IsEmpty()))
        return;

      // Flattens the block's own circuits (if it is digital) followed by every extended block's
      // circuits, so a position past the own circuits selects an extended block's circuit.
      var allDigitalBlocks = block as CzgDigitalBlock == null
                               ? block.ExtendedBlocks.SelectMany(x => x.Circuits).ToArray()
                               : ((CzgDigitalBlock)block).Circuits.Concat(block.ExtendedBlocks.SelectMany(x => x.Circuits)).ToArray();
      // Materialized once because the indexes are searched repeatedly; an empty set returns before
      // batch changing starts.
      var bitIndexes = blockBitIndexes as int[] ?? blockBitIndexes.ToArray();
      if (bitIndexes.Length == 0)
        return;

      CZGConfig.BlockList.BeginBatchChanging();
      // Switchgear blocks match modules by their Index property rather than by position, and only
      // modules that still have a name get a command.
      if (block is CzgSwitchgearControlBlock)
      {
        var switchgearBlock = (CzgSwitchgearControlBlock)block;
        var modules = switchgearBlock.Modules.Where(x => bitIndexes.Contains(x.Index) && !String.IsNullOrEmpty(x.Name)).ToArray();
        if (modules.Length != 0)
          ExecuteCommand(Resources.BlocksView2_ClearBlockBits_Очистка_названий_битов_блока, () =>
          {
            modules.Each(x => x.Name = string.Empty);
          });
      }
      else
      {
        // Positional match: with 8 own circuits and one extended block, index 10 clears the third
        // circuit of the extended block.
        var circuitsToClear = allDigitalBlocks.Where((c, index) => bitIndexes.Contains(index)).ToArray();
        if (allDigitalBlocks.Length != 0)
          ExecuteCommand(Resources.BlocksView2_ClearBlockBits_Очистка_названий_битов_блока,
                         () => circuitsToClear.Each(x => x.Name_Param.ClearName()));
      }
      CZGConfig.BlockList.EndBatchChanging();
    }

    /// <summary>
    /// Renames the circuits or modules whose rows are selected in the grid, using a base name plus
    /// a numeric suffix taken from a dialog. Read-only cells are ignored, and several cells in one
    /// row count once; rows are processed in ascending order.
    /// </summary>
    private void SetBlockCircuitsName(CzgBlock2 block, DataGridView dataGrid)
    {
      if ((block == null) || (!(block is CzgDigitalBlock) && block.ExtendedBlocks.IsEmpty()))
        return;

      var circuitsList = (block as CzgDigitalBlock) != null ?
        ((CzgDigitalBlock)block).Circuits.Concat(((CzgDigitalBlock)block).ExtendedBlocks.SelectMany(x => x.Circuits)) : block.ExtendedBlocks.SelectMany(x => x.Circuits);
      var circuits = circuitsList.ToArray();
      var blockBitIndexes = dataGrid.SelectedCells.Cast<DataGridViewCell>()
                                      .Where(c => !c.ReadOnly).Select(item => item.RowIndex)
                                      .OrderBy(cell => cell).Distinct().
                                      ToList();

      var switchgearBlock = block as CzgSwitchgearControlBlock;

      // The same text serves as the dialog title and as the command name.
      var swith =  (switchgearBlock != null) ? Resources.BlocksView2_Changing_the_name_of_a_module : Resources.BlocksView2_SetCircuitsName_Execute;
      // Row indexes past the block's own circuits address the extended blocks, assuming each has
      // the same circuit count as the block: with 8 own circuits, row 19 gives restart 11, so
      // extended block 1, circuit 3. Nothing is renamed if no editable cell is selected.
      if (blockBitIndexes.Count == 0) return;
      var restartBase = blockBitIndexes[0] - circuits.Length;
      // The dialog opens with the first selected item's current name plus an underscore, taken
      // from the switchgear module, the own circuit, or the extended block circuit according to
      // the row.
      using (var bc = new ImosClone
        {
         textBoxName = {Text = ((switchgearBlock != null)
                                  ? switchgearBlock.Modules[blockBitIndexes[0]].Name
                                  : blockBitIndexes[0] > circuits.Length - 1
                                    ? block.ExtendedBlocks[restartBase/ circuits.Length].Circuits[
                                      restartBase % circuits.Length].Name
                                    : circuits[blockBitIndexes[0]].Name) + "_"},
                                    Mode = ImosClone.ImosViewState.ImosName,
                                    Text = swith
       })
      {
        if (bc.ShowDialog() != DialogResult.OK) return;
        var startNum = bc.suffixStart;
        var increment = bc.suffixInc;
        var name = bc.textBoxName.Text;

        // Event server blocks reject names containing an underscore; the error is shown and
        // nothing is renamed.
        if(Object.Equals(LzgBlockType2.EventServer, CurrentBlock.BlockType) && name.Contains("_"))
        {
          bc.Close();
          Common.Common.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.ESwitchKeys_NotAdmissibleSymbol_0, "_"));
          return;
        }

        CZGConfig.BlockList.BeginBatchChanging();
        ExecuteCommand(swith, () =>
        {
          // Each row gets name plus the running suffix, which then grows by the chosen increment:
          // base "Pump_", start 1, step 2 over rows 3, 5, 6 gives Pump_1, Pump_3, Pump_5. Results
          // are cut to the module or circuit length limit.
          foreach (var index in blockBitIndexes)
          {
            var val = name + startNum;
            if (switchgearBlock != null)
              switchgearBlock.Modules[index].Name = val.Substring(0, Math.Min(val.Length, switchgearBlock.MaxModuleNameLength));
            else if(index < circuits.Length)
            circuits[index].Name = val.Substring(0, Math.Min(val.Length, Features.MaxStrLength));
            else
            {
              var restart = index - circuits.Length;
              block.ExtendedBlocks[restart/circuits.Length].Circuits[
                restart%circuits.Length].Name = val.Substring(0, Math.Min(val.Length, Features.MaxStrLength));

            }
            startNum += increment;
          }
        });
        CZGConfig.BlockList.EndBatchChanging();
      }
      // Moves focus to column 1 of the current row after the rename.
      if (dataGrid.CurrentRow != null) dataGrid.CurrentCell = dataGrid.CurrentRow.Cells[1];
    }


    /// <summary>
    /// Runs the deferred work set by the resize and selection handlers, so several events between
    /// idle periods cause only one column resize and one parameters refresh. Each flag is cleared
    /// after its work.
    /// </summary>
    private void Application_Idle(object sender, EventArgs e)
    {
      if (_lstVwBlocksResized)
      {
        lstVwBlocks.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
        _lstVwBlocksResized = false;
      }

      if (_needUpdate)
      {
        UpdateCurrentBlockParametersView();
        _needUpdate = false;
      }
    }

    private void lstVwBlocks_SizeChanged(object sender, EventArgs e)
    {
      _lstVwBlocksResized = true;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // Application.Idle is a static event, so the handler is removed in OnFormClosed; otherwise
      // the closed form would stay referenced and keep receiving idle calls.
      Application.Idle += Application_Idle;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);

      Application.Idle -= Application_Idle;
    }

    protected override void ApplyLicensePermissions()
    {
      base.ApplyLicensePermissions();

      // DePass variants and Lt/Max enable everything in the SV view and bit names, but only Lt/Max
      // make the general parameters grid editable and show insert/delete. Free makes bit names
      // read-only, Pro leaves the insert/delete menu visibility as it was, and unknown licenses
      // disable all editing.
      switch (License)
      {
        case CzgGeneratorLicense.DePass:
        case CzgGeneratorLicense.DePassLt:
        case CzgGeneratorLicense.DePassLs:
          panelBlockBits.Enabled = true;

          dataGrdVwBlockGeneralParameters.ReadOnly = true;
          dataGrdVwBlockGeneralParameters.DefaultCellStyle.BackColor = SystemColors.Control;

          toolStripMenuItemInsert.Visible = toolStripMenuItemDelete.Visible = false;

          svBlockView.LicensePermissions = SVBlockView.EditEnableFlags.All;
          columnBitName.ReadOnly = false;

          break;
        case CzgGeneratorLicense.Free:
          dataGrdVwBlockGeneralParameters.ReadOnly = true;
          panelBlockBits.Enabled = true;
          toolStripMenuItemInsert.Visible = toolStripMenuItemDelete.Visible = false;
          svBlockView.LicensePermissions = SVBlockView.EditEnableFlags.ForFree;
          columnBitName.ReadOnly = true;
          break;
        case CzgGeneratorLicense.Pro:
          dataGrdVwBlockGeneralParameters.ReadOnly = true;
          panelBlockBits.Enabled = true;

          svBlockView.LicensePermissions = SVBlockView.EditEnableFlags.ForPro;

          columnBitName.ReadOnly = false;

         break;

        case CzgGeneratorLicense.Lt:
        case CzgGeneratorLicense.Max:
          dataGrdVwBlockGeneralParameters.ReadOnly = false;
          panelBlockBits.Enabled = true;
          toolStripMenuItemInsert.Visible = toolStripMenuItemDelete.Visible = true;
          svBlockView.LicensePermissions = SVBlockView.EditEnableFlags.All;
          columnBitName.ReadOnly = false;

          break;

        default:
          dataGrdVwBlockGeneralParameters.ReadOnly = true;
          toolStripMenuItemInsert.Visible = toolStripMenuItemDelete.Visible = panelBlockBits.Enabled = false;
          svBlockView.LicensePermissions = SVBlockView.EditEnableFlags.None;
          break;
      }
    }

    private void lstVwBlocks_SelectedIndexChanged(object sender, EventArgs e)
    {
      _needUpdate = true;
    }


    private void actRemoveBlocks_Update(object sender, EventArgs e)
    {
      var act = (Crad.Windows.Forms.Actions.Action)sender;
      // Pro and Lt may remove a selection only when every selected block is a virtual analog input
      // or virtual inputs block; Max may remove any selection. At least one block must be
      // selected.
      var state = (License == CzgGeneratorLicense.Pro || License == CzgGeneratorLicense.Lt) && GetSelectedBlocks().All(x => x is CzgVirtualAnalogInputBlock || x is CzgVirtualInputsBlock);
      act.Enabled = (License == CzgGeneratorLicense.Max || state) && GetSelectedBlocks().Count > 0;
      act.Enabled &= !(CZGConfig == null || !(CZGConfig.CzgVersion < (CZGLib.CZG.Version.CZGVersion) "5.0.0.0")) || !GetSelectedBlocks().All(b => b is CzgVirtualInputsBlock_5000);
    }

    private void actRemoveBlocks_Execute(object sender, EventArgs e)
    {
      var act = (Crad.Windows.Forms.Actions.Action)sender;
      // Re-evaluates the enabled state against the current license and selection at the moment of
      // execution before removing anything.
      actRemoveBlocks_Update(act, null);

      if (act.Enabled)
      {
        RemoveSelectedBlocks();
      }
    }

    #region Update view controls handlers

    /// <summary>
    /// Only column 1 holds editable values; the row picks the parameter: 0 name, 1 LZG block, 2
    /// cassette, 3 address, 4 console address, 5 SV Ethernet interface.
    /// </summary>
    private void dataGrdVwBlockGeneralParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (CurrentBlock == null || e.ColumnIndex != 1) return;
      var dataGridView = sender as DataGridView;
      if (dataGridView == null) return;

      switch (e.RowIndex)
      {
        case 0:
          ChangeCurrentBlockName((string)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          break;
        case 1:
          ChangeLzgBlock(CurrentBlock, (LzgBlock2)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          break;
        case 3:
          ChangeCurrentBlockAddress((int)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          break;
        case 2:
          ChangeBlockCassette(CurrentBlock, (LzgCassette)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          break;
        case 4:
          ChangeConsoleAddress((CzgESwitchKeysBlock)CurrentBlock, (int)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          // The block list is notified after a console address change.
          CZGConfig.BlockList.OnESwitchUpdate();
          break;
        case 5:
          ChangeEthernetInterfaceSv((CzgSvBlock)CurrentBlock, (CZGInterface)dataGridView[e.ColumnIndex, e.RowIndex].Value);
          break;
      }
    }

    private void dataGrdVwBlockGeneralParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      // Skips validation while disposing, when there are no blocks or no current block, for
      // read-only cells and outside the value column.
      if (Disposing || CZGConfig.BlockList.IsEmpty() || CurrentBlock == null) return;

      var dataGridView = sender as DataGridView;
      if ((dataGridView != null) && (dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)) return;

      if (e.ColumnIndex != 1) return;

      string errorMessage = null;
      switch (e.RowIndex)
      {
        // Имя блока
        case 0:
          errorMessage = CurrentBlock.CheckBlockName((string)e.FormattedValue);
          break;
        // Адрес блока
        case 3:
          errorMessage = CurrentBlock.CheckBlockAddress((string)e.FormattedValue);
          break;
      }

      // The check methods return null when the value is valid. A name error also cancels the edit,
      // restoring the old text, while an address error keeps the typed text; in both cases
      // e.Cancel keeps the cell in edit mode.
      if (errorMessage != null)
      {
        if(e.RowIndex == 0)
          dataGrdVwBlockGeneralParameters.CancelEdit();
        e.Cancel = true;

        MessageBox.Show(errorMessage + Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating__Введите_верное_значение_,
                        Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void dataGrdVwBlockGeneralParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      if (e.ColumnIndex == 1)
      {
        //Имя — никогда не должно начинаться с пробелов
        if (e.RowIndex == 0)
        {
          // Trim also removes trailing spaces; ParsingApplied tells the grid to use this value as
          // parsed.
          e.Value = e.Value.ToString().Trim();
          e.ParsingApplied = true;
        }
      }
    }

    /// <summary>
    /// For virtual operator keys, an underscore replaces any other message and cancels the edit.
    /// e.Cancel is not set, so the error is shown and stored as the cell's error text without
    /// holding focus in the cell.
    /// </summary>
    private void dataGrdVwBlockBits_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      var message = DataGrdVwBlockBitsCellValidator(e.ColumnIndex, e.RowIndex, e.FormattedValue);
      if (_isVInputOpKeys && e.FormattedValue.ToString().Contains("_"))
      {
        message = String.Format(CultureInfo.CurrentCulture, Resources.ESwitchKeys_NotAdmissibleSymbol_0, "_");
        dataGrdVwBlockBits.CancelEdit();
      }
      if (!String.IsNullOrEmpty(message))
      {
        Common.Common.ShowError(message);
        dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].ErrorText = message;
      }
    }

    public string DataGrdVwBlockBitsCellValidator(int column, int row, object value)
    {
      // Returns an empty string when there is no configuration or grid or the row is out of range.
      // Only the work DT, return DT and programmable columns are checked through GetErrorMessage;
      // every other column passes.
      return (CZGConfig == null || dataGrdVwBlockBits == null || row < 0 || row >= dataGrdVwBlockBits.RowCount)
               ? string.Empty
               : !(column != columnBlockBitWorkDtInMs.Index && column != columnBlockBitReturnDtInMs.Index && !ProgrammableColumns.Any(x => x.Index == column)) ? GetErrorMessage(value, row, column) : String.Empty;
    }

    /// <summary>
    /// Pasted text containing an underscore is reported and replaced by an empty string; any other
    /// text is returned unchanged.
    /// </summary>
    private string dataGrdVwBlockBits_clipboardContentValidator(string text)
    {
      if (text.Contains("_"))
      {
        Common.Common.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.ESwitchKeys_NotAdmissibleSymbol_0, "_"));
        text = String.Empty;
      }
      return text;
    }

    #endregion
  }
}
