/*
 * Adds a library block to the open configuration and colors the cells of the block-bits grid. A
 * drag-drop hands the dropped library block to AddBlockFromLibraryDirectly. That method gets a
 * configuration block for it and checks rules that depend on the block's kind. Each branch either
 * shows an error and returns before the view is refreshed, or adds the block through
 * ExecuteCommand so the add can be undone. After an add, the view is refreshed and the new block
 * is selected. Cell formatting finds the circuit for each row with GetCircuitByRowIndex, then
 * chooses the cell's background from its read-only and changed state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Crad.Windows.Forms.Actions;

using WeifenLuo.WinFormsUI.Docking;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Matrix;

using Melrevio.CzgServices.TransactionService;

using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        #region AddBlock
        /// <summary>
        /// Adds one library block: checks kind-specific limits, then runs the add as a named
        /// undoable command. The CPU branch uses AddCpuBlock; every other successful branch uses
        /// BlockList.Add.
        /// </summary>
        public void AddBlockFromLibraryDirectly(LzgBlock2 lzgBlock)
        {
            if (CZGConfig == null || lzgBlock == null) return;

            #region Проверяем есть ли блоки или конфигурация
            // Stops unless the block is in this configuration's library block list, using the !=
            // comparison on each item.
            if (CZGConfig.LZGConfig.BlockList.All(item => item != lzgBlock)) return;
            #endregion

            //если можно то добавляем
            var czgBlock = CZGConfig.BlockList.GetAppendAddBlock(lzgBlock);
            // A null result means the list refuses this block, and the method returns without any
            // message.
            if (czgBlock == null) return;

            //Создаем команду добавления блока
            var command = new CzgCommand(string.Format(Resources.BlocksView2_AddBlock_Добавление_блока, czgBlock.LzgBlock.Name));

            {
                //если добавлям блок ЦПУ
                //если у процессорного блока установлены галочки "управления", "синхронизации", "индикации" или "SV" то проверяем 
                //наличие соотвесвующих блоков и выводим ошибку,
                //если их нет то добавляем без создания доп. блоков
                var cpuBlock = czgBlock as CzgCpuBlock;
                // A CPU block can carry built-in control, sync, indication or SV functions. Each
                // such function conflicts with a matching separate block already in the
                // configuration.
                if (cpuBlock != null)
                {
                    LzgCpuBlock lzgCpuBlock = cpuBlock.LzgBlock;
                    // The function indices are 1-based references to library blocks, so 0 means
                    // the CPU has no such function. For example, ControlBlockIndex 3 points at the
                    // library block with Index 2, as the other branches compare Index + 1.
                    if (lzgCpuBlock.ControlBlockIndex > 0 && CZGConfig.BlockList.OfType<CzgSupplyAndControlBlock>().Any())
                    {
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_блок_питания_и_управления);
                        return;
                    }
                    if (lzgCpuBlock.SyncBlockIndex > 0 && CZGConfig.BlockList.OfType<CzgSyncBlock>().Any())
                    {
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_блок_синхронизации_времени);
                        return;
                    }
                    if (lzgCpuBlock.BlockIndicationIndex > 0 && CZGConfig.BlockList.OfType<CzgIndicationBlock>().Any())
                    {
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_IndicationBlockMustBeRemoved);
                        return;
                    }
                    if (lzgCpuBlock.CpuSVBlockIndex > 0 && CZGConfig.BlockList.OfType<CzgCpuSvBlock>().Any())
                    {
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_SvBlockMustBeRemoved);
                        return;
                    }

                    // CPU blocks go through AddCpuBlock rather than the plain Add used by the
                    // other branches.
                    ExecuteCommand(Resources.BlocksView2_AddBlock_Добавление_блока, czgBlock.LzgBlock.Name).Action(() =>
                    {
                        CZGConfig.BlockList.AddCpuBlock(cpuBlock);
                    });
                }
                else if (czgBlock is CzgSensorBlock2 lfSensorBlock && lfSensorBlock.LzgBlock.IsTwflSensor
                    || ((czgBlock is CzgDigitalInputsBlock) || (czgBlock is CzgDigitalOutputsBlock)) &&
                    czgBlock.LzgBlock.Index.In((CZGConfig.LZGConfig.WaveFaultCalcBlocks.FirstOrDefault()?.InputBlockNumber ?? 0) - 1, (CZGConfig.LZGConfig.WaveFaultCalcBlocks.FirstOrDefault()?.OutputBlockNumber ?? 0) - 1)
                    )
                {
                    // Rejects two cases: a sensor block flagged IsTwflSensor, or a digital input
                    // or output block whose 0-based Index equals the first wave-fault calc block's
                    // 1-based InputBlockNumber or OutputBlockNumber minus one. For example,
                    // InputBlockNumber 4 blocks Index 3. With no wave-fault calc block, both
                    // numbers become -1.
                    Common.Common.ShowError(string.Format(CZGLib.Properties.Resources.BlocksView2_ErrorAddBlock, CZGLib.Properties.Resources.BlocksView2_AddBlock_ErrorWaveFaultInputsOutputsBlocks), Resources.BlocksView2_AddBlock_Добавление_блока);
                    return;
                }
                else if (czgBlock is CzgSvBlock svBlock)
                {
                    //проверка карт CPU_SV нет ли их в списке
                    LzgCpuBlock lzgCpuBlock = CZGConfig.LZGConfig.CpuBlocks.FirstOrDefault(x => x.CpuSVBlockIndex.Equals(svBlock.LzgBlock.Index + 1));
                    //если есть то ошибка
                    if (lzgCpuBlock != null)
                    {
                        // A library CPU whose CpuSVBlockIndex equals this SV block's Index + 1
                        // already provides this SV function, so adding it separately is refused
                        // and that CPU is named in the error.
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_ControlBlockCanBeAddedWithCpuBlock, lzgCpuBlock.Name);
                        return;
                    }

                    //если нет то ищем неиспользованый интерфейс
                    var interfaceCollection = CZGConfig.InterfaceList.Where(x => x.IsSmvInputBlock).ToArray();
                    // If no interface is flagged as an SMV input, the SV block keeps whatever
                    // interface it already had.
                    if (!interfaceCollection.IsEmpty())
                    {
                        // Prefers the first SMV input interface that no SV sensor block is bound
                        // to yet.
                        var unusedCzgInterface = interfaceCollection
                                                    .FirstOrDefault(x => !CZGConfig.BlockList.SVSensorBlocks.Any(svblock => svblock.EhtInterface == x));
                        // When every SMV interface is already used, the block shares the first one
                        // rather than being left without an interface.
                        svBlock.EhtInterface = unusedCzgInterface ?? interfaceCollection.FirstOrDefault();
                    }

                    ExecuteCommand(Resources.BlocksView2_AddBlock_Добавление_блока, czgBlock.LzgBlock.Name).Action(() =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    });
                }
                else if (czgBlock is CzgSensorBlock2 sBlock)
                {
                    if (sBlock.LzgBlock.IsTwflSensor)
                    {
                        Common.Common.ShowError(String.Format(CZGLib.Properties.Resources.BlocksView2_ErrorAddBlock, CZGLib.Properties.Resources.BlocksView2_AddBlock_ErrorWaveFaultLfSensorBlocks), Resources.BlocksView2_AddBlock_Добавление_блока);
                        return;
                    }

                    // The limit counts only existing sensor blocks with IsWithSensor. With 8
                    // already present, 8 >= 8, so a ninth is refused, and only while
                    // IncorrectMeasSensorSupported is true.
                    if (CZGConfig.IncorrectMeasSensorSupported() && CZGConfig.BlockList.Count(b => b is CzgSensorBlock2 c && c.IsWithSensor) >= 8)
                    {
                        Common.Common.ShowError(String.Format(CZGLib.Properties.Resources.BlocksView2_ErrorAddBlock, CZGLib.Properties.Resources.Blocks_SensorBlockMaxCount), Resources.BlocksView2_AddBlock_Добавление_блока);
                        return;
                    }

                    ExecuteCommand(Resources.BlocksView2_AddBlock_Добавление_блока, czgBlock.LzgBlock.Name).Action(() =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    });
                }
                else if (czgBlock is CzgESwitchKeysBlock && CZGConfig.BlockList.OfType<CzgESwitchKeysBlock>().Count(x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID != IndBlockID) >= 2)
                {
                    // Counts e-switch key blocks whose library ID is not IndBlockID; a library
                    // block of another type gives a null ID and is counted. A third such block is
                    // refused. With fewer than two present, the block moves on to the later
                    // branches and, unless it is a digital process block, is added by the final
                    // else.
                    Common.Common.ShowError(CZGLib.Properties.Resources.BlockView2_ESwitchKey_ConfigNotContieneMoreTwoECK);
                    return;
                }
                else if (czgBlock is CzgWaveFaultCalcBlock)
                {
                    // This overload takes only the command's name; the prepared command object
                    // itself is not executed here.
                    ExecuteCommand(command.Name, () =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    });
                }
                else if (czgBlock is CzgIndicationBlock || czgBlock is CzgSupplyAndControlBlock || czgBlock is CzgSyncBlock)
                {
                    // Only one of these three casts succeeds, and it picks which CPU index the
                    // next lookup compares against.
                    CzgIndicationBlock czgIndicationBlock = czgBlock as CzgIndicationBlock;
                    CzgSyncBlock czgSyncBlock = czgBlock as CzgSyncBlock;
                    CzgSupplyAndControlBlock czgSupplyCzgBlock = czgBlock as CzgSupplyAndControlBlock;

                    // Looks for a library CPU that already provides this function, by matching its
                    // 1-based index to this block's Index + 1. The result is null when none
                    // matches.
                    var lzgCpuBlockWithControlBlockError = czgIndicationBlock != null ?
                        CZGConfig.LZGConfig.CpuBlocks.FirstOrDefault(x => x.BlockIndicationIndex.Equals(czgIndicationBlock.LzgBlock.Index + 1)) :
                        (czgSupplyCzgBlock != null ?
                            CZGConfig.LZGConfig.CpuBlocks.FirstOrDefault(x => x.ControlBlockIndex.Equals(czgSupplyCzgBlock.LzgBlock.Index + 1)) :
                            (czgSyncBlock != null ? CZGConfig.LZGConfig.CpuBlocks.FirstOrDefault(x => x.SyncBlockIndex.Equals(czgSyncBlock.LzgBlock.Index + 1)) : null));

                    // When such a CPU exists, the separate block is refused and that CPU is named
                    // in the error.
                    if (lzgCpuBlockWithControlBlockError != null)
                    {
                        Common.Common.ShowError(Resources.BlocksView2_BlocksView2_DragDrop_ControlBlockCanBeAddedWithCpuBlock, lzgCpuBlockWithControlBlockError.Name);
                        return;
                    }

                    ExecuteCommand(Resources.BlocksView2_AddBlock_Добавление_блока, czgBlock.LzgBlock.Name).Action(() =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    });
                }
                else if (czgBlock.LzgBlock is LzgDigitalProcessBlock process)
                {
                    // Digital process blocks are added by name only, like wave-fault calc blocks.
                    ExecuteCommand(command.Name, () =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    });
                }
                else
                {
                    // Only this branch executes the prepared command object directly, so it can
                    // attach an AfterUndo handler.
                    command.Action = () =>
                    {
                        CZGConfig.BlockList.Add(czgBlock);
                    };
                    // After undoing this add, BlockRemoveHandler is raised with null arguments so
                    // its listeners react as they do to a removal.
                    command.AfterUndo += (o, args) => BlockRemoveHandler?.Invoke(null, null);
                    ExecuteCommand(command);
                }
            }
            // Reached only when a branch did not return, that is after an add was issued, so the
            // view then shows and selects the new block.
            UpdateView();
            CurrentBlock = czgBlock;
        }

        private void BlocksView2_DragDrop(object sender, DragEventArgs e)
        {
            // Reads the drop data in its first offered format, including converted formats.
            // Anything other than a library block leaves e.Effect unchanged.
            object item = e.Data.GetData(e.Data.GetFormats(true)[0]);
            var currentLzgBlock = item as LzgBlock2;
            if (CZGConfig == null || currentLzgBlock == null) return;

            // Copy is set because the library keeps its block; a new configuration block is made
            // from it.
            e.Effect = DragDropEffects.Copy;
            AddBlockFromLibraryDirectly(currentLzgBlock);
        }

        private void Action_BeforeExecute(object sender, CancelEventArgs e)
        {
            // Refreshes the action's enabled state just before it runs and cancels the run if the
            // action is now disabled, so a stale enabled state cannot trigger it.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.DoUpdate();
            if (!action.Enabled) e.Cancel = true;
        }

        #endregion

        #region CellFormatting

        /// <summary>
        /// Colors each cell of the bits grid: read-only cells get the read-only color, cells with a
        /// changed parameter get the changed color, and all others are white.
        /// </summary>
        private void dataGrdVwBlockBits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header rows have negative indices and need no formatting.
            if (e.RowIndex < 0 || CurrentBlock == null) return;

            // When the current block is not a digital block, its first extended block supplies the
            // rows.
            var ps = (CurrentBlock as CzgDigitalBlock)
                     ?? (CurrentBlock?.ExtendedBlocks.FirstOrDefault());
            if (ps == null) return;

            // Rows past the block's own circuits map onto its extended blocks; null means the row
            // has no circuit.
            var circuit = GetCircuitByRowIndex(ps, e.RowIndex);
            // && binds before ||, so formatting is skipped for rows past all circuits of an
            // IndBlockID e-switch key block, or for any row without a circuit.
            if (ps.LzgBlock is LzgESwitchKeyBlock { ID: IndBlockID } &&
                e.RowIndex >= ps.CircuitCount + ps.ExtendedBlocks.Sum(x => x.CircuitCount) || circuit == null)
                return;

            bool changed = false;
            // Starts from the read-only flag of the cell in dataGrdVwBlockBits.
            var isReadOnly = dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].ReadOnly;
            var dgv = (DataGridView)sender;

            // The delay columns and programmable columns are also shown as read-only when that
            // cell in the sender grid is read-only.
            if ((e.ColumnIndex == columnBlockBitWorkDtInMs.Index || e.ColumnIndex == columnBlockBitReturnDtInMs.Index ||
                ProgrammableColumns.Any(x => x.Index == e.ColumnIndex)) && dgv[e.ColumnIndex, e.RowIndex].ReadOnly)
            {
                isReadOnly = true;
            }

            // A name is locked when its IMOS is reserved by the setting suites. The cell's own
            // ReadOnly flag is set, so the lock stays after formatting.
            if (e.ColumnIndex == columnBitName.Index)
            {
                var digitalBlock = CurrentBlock as CzgDigitalBlock;
                CzgImos2 imos = null;
                if (digitalBlock != null && circuit is CzgReceptBlockCircuit2 receptCircuit)
                    imos = receptCircuit.GetImos;
                if (imos != null && CZGConfig.SettingSuiteList.CheckReservedImosName(imos))
                    dgv[e.ColumnIndex, e.RowIndex].ReadOnly = isReadOnly = true;

                // Each column below maps to its parameter's IsChanged flag. A circuit type without
                // that parameter yields false.
                changed = circuit.Name_Param.IsChanged;
            }
            else if (e.ColumnIndex == ColumnRelay.Index) changed = circuit.Relay_Param.IsChanged;
            else if (e.ColumnIndex == columnBlockBitWorkDtInMs.Index) changed = (circuit as CzgReceptBlockCircuit2)?.WorkDt_Param.IsChanged ?? false;
            else if (e.ColumnIndex == columnBlockBitReturnDtInMs.Index) changed = circuit is CzgRelayBlockCircuit cz ? cz.ReturnDt_Param.IsChanged :
                    circuit is CzgReceptBlockCircuit2 cd ? cd.ReturnDt_Param.IsChanged : false;
            else if (e.ColumnIndex == columnBlockBitBelonging.Index) changed = (circuit as CzgDigitalOutputBlockCircuit)?.Belonging_Param.IsChanged ?? false;
            else if (e.ColumnIndex == clmnPulse.Index) changed = (CurrentBlock as CzgVirtualInputsBlock)?.Circuits[e.RowIndex]?.Impulse_Param.IsChanged ?? false;
            else if (e.ColumnIndex == clmnThreshold.Index) changed = circuit.ThresholdParam.IsChanged;
            else if (e.ColumnIndex == clmnReleaseThreshold.Index) changed = circuit.ReleaseThresholdParam.IsChanged;
            else if (e.ColumnIndex == clmnStartImpulsVoltage.Index) changed = circuit.StartImpulsVoltageParam.IsChanged;
            else if (e.ColumnIndex == clmnRestartImpulsVoltage.Index) changed = circuit.RestartImpulsVoltageParam.IsChanged;
            else if (e.ColumnIndex == clmnCurrentDuration.Index) changed = circuit.CurrentDurationParam.IsChanged;
            else if (e.ColumnIndex == clmnCurrentAmp.Index) changed = circuit.CurrentAmpParam.IsChanged;
            else if (e.ColumnIndex == clmnTriggeredCurrent.Index) changed = circuit.TriggeredCurrentParam.IsChanged;
            else if (e.ColumnIndex == clmnUnTriggeredCurrent.Index) changed = circuit.UnTriggeredCurrentParam.IsChanged;
            else if (e.ColumnIndex == columnPresetDIBlocks.Index) changed = circuit.SettingsTemplateParam.IsChanged;

            // Read-only takes priority over changed, so a changed but locked cell still gets the
            // read-only color.
            e.CellStyle.BackColor = isReadOnly
                ? CZGLib.Features.ReadOnlyCellBackColor
                : changed
                    ? Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue
                    : System.Drawing.Color.White;
        }

        /// <summary>
        /// Maps a grid row to a circuit. Rows first cover the block's own circuits, and each
        /// extended block then takes CircuitCount rows. The zero-count guard prevents dividing by
        /// zero.
        /// </summary>
        private CzgDigitalBlockCircuit GetCircuitByRowIndex(CzgDigitalBlock block, int rowIndex)
        {
            //если схемы не созданы
            if (block.CircuitCount == 0)
                return null;

            //если схема в пределах основного числа блоков
            if (rowIndex < block.CircuitCount)
                return block.Circuits[rowIndex];

            //иначе ищем схему в расширенных блоках
            var decRowIndex = rowIndex - block.CircuitCount;

            //top & left
            var topIndex = decRowIndex / block.CircuitCount;
            // Example: with CircuitCount 8, row 19 gives an offset of 11, so topIndex is 1 and
            // leftIndex is 3.
            var leftIndex = decRowIndex % block.CircuitCount;

            //индекс по верху (левая граница)
            if (topIndex >= block.ExtendedBlocks.Count)
                return null;

            //индекс по слева (верхняя граница)
            if (leftIndex >= block.ExtendedBlocks[topIndex].Circuits.Count)
                return null;

            // Continuing that example, row 19 returns ExtendedBlocks[1].Circuits[3]. Out-of-range
            // rows return null rather than throwing.
            return block.ExtendedBlocks[topIndex].Circuits[leftIndex];
        }

        #endregion

    }
}
