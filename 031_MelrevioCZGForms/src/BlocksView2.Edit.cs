/*
 * Removes the blocks selected in the block list from the device configuration. The selection is
 * confirmed block by block, then widened with the blocks that depend on it: supply, sync and
 * indication blocks tied to a CPU block, the paired CPU SV block, wave fault inputs and outputs,
 * LCD and operational key blocks, and power amplifiers. Removals that would leave a still-present
 * CPU, digital process or wave fault block without a block it needs are refused with an error. For
 * IEC 61850 configurations the user is asked about linked GOOSE entries and telemetry chains. The
 * removal itself runs as a command between BeginBatchChanging and EndBatchChanging, after which
 * the view is rebuilt and a nearby block becomes current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    //BlocksView2
    public partial class BlocksView2 : CzgDocumentView2
    {
        /// <summary>
        /// Удалить выделенные блоки
        /// </summary>
        private void RemoveSelectedBlocks()
        {
            // Without a configuration or block list there is nothing to remove, and this return
            // happens before the button is disabled, so its state is left untouched.
            if (CZGConfig?.BlockList == null)
            {
                return;
            }

            // The button stays disabled while the removal runs, so it cannot be started a second
            // time from the toolbar. Every early return below turns it back on.
            actRemoveBlocks.Enabled = false;

            // ToList gives a working copy that the following steps grow and shrink freely without
            // affecting the list view's selection.
            var delBlocks = GetSelectedBlocks().ToList();

            if (CZGConfig.CzgVersion >= (CZGLib.CZG.Version.CZGVersion) "5.0.0.0")
            {
                delBlocks.RemoveAll(b => b is CzgVirtualInputsBlock_5000);
            }

            // The loop runs over a snapshot array because declined blocks are removed from
            // delBlocks inside it. Only the user's own selection is asked about here; blocks added
            // later as dependents get no question of their own.
            foreach (var block in delBlocks.ToArray())
            {
                if (Common.Common.ShowInfoYesNoWarning(string.Format(Common.Properties.Resources.BlockRemoveMessageWarning, block.Name)) != DialogResult.Yes)
                    delBlocks.Remove(block);
            }

            // Reached when every block was declined.
            if (delBlocks.Count == 0)
            {
                actRemoveBlocks.Enabled = true;
                return;
            }

            #region Удаление блока of CpuBlock && CpuLz4Block ppc
            // Only the first block of each of these types is used in the dependency checks below,
            // even when several are selected.
            var cpuBlock = delBlocks.OfType<CzgCpuBlock>().FirstOrDefault();
            var cpu_sv_block = delBlocks.OfType<CzgCpuSvBlock>().FirstOrDefault();
            var svBlock = delBlocks.OfType<CzgSvBlock>().FirstOrDefault();
            var digitalProcessBlock = delBlocks.OfType<CzgDigitalProcessBlock>().FirstOrDefault();
            if (cpuBlock != null)
            {
                CZGConfig.Network.InitializationData();

                // The supply/control, sync and indication blocks are added only when they exist,
                // are not already queued and the CPU block reports that it uses them. This keeps
                // the CPU's companion blocks from outliving it.
                if (CZGConfig.BlockList.SupplyAndControlBlock != null)
                    if (!delBlocks.Contains(CZGConfig.BlockList.SupplyAndControlBlock))
                        if (cpuBlock.HasControlBlock)
                            delBlocks.Add(CZGConfig.BlockList.SupplyAndControlBlock);

                var sync = CZGConfig.BlockList.OfType<CzgSyncBlock>().FirstOrDefault();
                if (sync != null)
                    if (!delBlocks.Contains(sync))
                        if (cpuBlock.HasSyncBlock)
                            delBlocks.Add(sync);

                var ind = CZGConfig.BlockList.OfType<CzgIndicationBlock>().FirstOrDefault();
                if (ind != null)
                    if (!delBlocks.Contains(ind))
                        if (cpuBlock.HasIndicationBlock)
                            delBlocks.Add(ind);
            }

            // Both values are only recorded here. The changes they stand for are applied inside
            // the command action, together with the removal itself.
            CzgWaveFaultCalcBlock waveFaultToClear = null;
            var lowerOscillFrequency = false;
            if (CZGConfig.CzgVersion >= (CZGLib.CZG.Version.CZGVersion) "4.5.0.7")
            {
                //   if cpu === and sv === in lz4 then add cpu_sv to cpu and sv blocks to delete
                if (cpuBlock?.LzgBlock.CpuSVBlockIndex >= 0 && CZGConfig.LZGConfig.CpuSvBlocks.Count > cpuBlock.LzgBlock.CpuSVBlockIndex)
                {
                    // The condition above keeps the index in range: with two CPU SV entries, index
                    // 1 passes and index 2 is skipped. A null cpuBlock makes the lifted comparison
                    // false.
                    var cpu_svLzgBlock = CZGConfig.LZGConfig.CpuSvBlocks[cpuBlock.LzgBlock.CpuSVBlockIndex];
                    // The CZG block is found by comparing its LzgBlock with the CPU SV entry.
                    var cpu_svCzg = CZGConfig.BlockList.FirstOrDefault(b => b.LzgBlock == cpu_svLzgBlock);

                    delBlocks.Add(cpu_svCzg);
                    // Once the CPU SV block is gone, an oscillography frequency of 2 is lowered to
                    // 1 inside the removal command. Other values stay as they are.
                    lowerOscillFrequency = CZGConfig.Soft.OscillFrequency == 2;
                }
                //   if cpu_sv === and cpu 
                if (cpu_sv_block != null && CZGConfig.BlockList.CpuBlock != null && CZGConfig.BlockList.CpuBlock.LzgBlock.CpuSVBlockIndex >= 0 &&
                    CZGConfig.LZGConfig.CpuSvBlocks[CZGConfig.BlockList.CpuBlock.LzgBlock.CpuSVBlockIndex] == cpu_sv_block.LzgBlock)
                    delBlocks.Add(CZGConfig.BlockList.CpuBlock);

                //Удаление блока формирователя осциллограмм 
                //(вместе с ним удаляются блоки входных и выходных сигналов)
                if (CZGConfig.TWFLSupported())
                {
                    // Removing a wave fault calculation block also removes its input and output
                    // blocks. These are looked up in the block list by Equals, so only blocks
                    // still present there are added.
                    var waveFaultBlock = delBlocks.OfType<CzgWaveFaultCalcBlock>().FirstOrDefault();
                    if (waveFaultBlock != null)
                    {
                        waveFaultToClear = waveFaultBlock;

                        var inputBlock = CZGConfig.BlockList.FirstOrDefault(x => x.Equals(waveFaultBlock.InputBlock));
                        var outputBlock = CZGConfig.BlockList.FirstOrDefault(x => x.Equals(waveFaultBlock.OutputBlock));
                        if (inputBlock != null) delBlocks.Add(inputBlock);
                        if (outputBlock != null) delBlocks.Add(outputBlock);
                    }

                    //При удалении платы ЛЦД удаляются входные сигналы ключей ЛЦД из блока INDETOR
                    CzgESwitchKeysBlock eSwitchLcdKeysBlock = CZGConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
                    // The indication block and the first LCD keys block are coupled both ways.
                    // Queuing either one pulls in the other.
                    if (CZGConfig.BlockList.IndicationBlock != null &&
                        eSwitchLcdKeysBlock != null &&
                        delBlocks.Contains(CZGConfig.BlockList.IndicationBlock))
                        delBlocks.Add(eSwitchLcdKeysBlock);
                    if(delBlocks.Contains(eSwitchLcdKeysBlock) && !delBlocks.Contains(CZGConfig.BlockList.IndicationBlock))
                        delBlocks.Add(CZGConfig.BlockList.IndicationBlock);
                }
            }

            // These checks apply when the configuration's CPU block stays. Each one refuses a
            // removal the CPU still relies on, re-enables the button and returns. They run after
            // the automatic additions, so a block pulled in by a rule above is refused as well.
            if (cpuBlock == null && CZGConfig.BlockList.CpuBlock != null)
            {
                if (delBlocks.Any(block => block is CzgSupplyAndControlBlock) &&
                    CZGConfig.BlockList.CpuBlock.HasControlBlock)
                {
                    // The dialog title is the removal caption with its {0} placeholder emptied.
                    MessageBox.Show(Resources.BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_питания, Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    actRemoveBlocks.Enabled = true;
                    return;
                }
                if (delBlocks.Any(block => block is CzgSyncBlock) &&
                    CZGConfig.BlockList.CpuBlock.HasSyncBlock)
                {
                    MessageBox.Show(Resources.BlocksView2_RemoveSelectedBlocks_Невозможно_удалить_блок_синхронизации, Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", ""),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    actRemoveBlocks.Enabled = true;
                    return;
                }

                if (delBlocks.Any(block => block is CzgIndicationBlock) &&
                    CZGConfig.BlockList.CpuBlock.HasIndicationBlock)
                {
                    MessageBox.Show(Resources.BlocksView2_RemoveSelectedBlocks_IndicationBlockCanNotRemoved, Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", ""),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    actRemoveBlocks.Enabled = true;
                    return;
                }
                if (delBlocks.Any(block => block is CzgCpuSvBlock) &&
                    CZGConfig.BlockList.CpuBlock.HasSVBlock)
                {
                    MessageBox.Show(Resources.BlocksView2_RemoveSelectedBlocks_SVBlockCanNotRemoved, Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", ""),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    actRemoveBlocks.Enabled = true;
                    return;
                }
            }

            var dropPowerSignalStates = false;
            if (CZGConfig.DIUSupported())
            {
                // Removing the digital process block takes every power amplifier block with it.
                // Removing only the amplifier it uses is refused. That amplifier is the one whose
                // zero-based Index equals PowerBlockIndex minus one, so PowerBlockIndex 3 guards
                // Index 2.
                var z = CZGConfig.BlockList.DigitalProcessBlock;
                if (z != null)
                {
                    if (digitalProcessBlock != null)
                    {
                        delBlocks.AddRange(CZGConfig.BlockList.PowerAmplifierBlock);

                        // The power signal states are dropped later, in the command action.
                        dropPowerSignalStates = true;
                    }
                    else if (delBlocks.Any(block => (block is CzgPowerAmplifierBlock && block.LzgBlock.Index == z.LzgBlock.PowerBlockIndex - 1)))
                    {
                        Common.Common.ShowError(Resources.BlocksView2_RemoveSelectedBlocks_PowerBlockCanNotRemoved, Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", ""),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        actRemoveBlocks.Enabled = true;
                        return;
                    }
                }
            }
            #endregion

            #region Удаление ключей except cpu plate Если удаляется блок индикации но ключи используются для других устройств (2 блока)
            // This may be replaced at 208. It is used at 281 to strip the indication circuits from
            // the IEC 61850 data sets.
            var indicationBlock = delBlocks.OfType<CzgIndicationBlock>().FirstOrDefault();
            var VInput_OpKeys = CZGConfig.BlockList.OfType<CzgVirtualInputsBlock>().Where(x => x.LzgName.Equals("VInput_OpKeys")).ToList();
            var eSwitchKeys = CZGConfig.BlockList.ESwitchKeysBlocksInd;
            // When the indication block being removed has a non-zero OperationalKey, every
            // operational key virtual input and indication eSwitch keys block not yet queued is
            // added.
            if (indicationBlock != null && indicationBlock.LzgBlock.OperationalKey != 0)
            {
                foreach (var inp in VInput_OpKeys)
                    if (!inp.In(delBlocks))
                        delBlocks.Add(inp);
                foreach (var inp in eSwitchKeys)
                    if (!inp.In(delBlocks))
                        delBlocks.Add(inp);
            }


            // This is the reverse direction: if any key block is queued, the indication block and
            // all operational key inputs join the set. The eSwitch key blocks are not all added by
            // this branch.
            if ((VInput_OpKeys.Any() && VInput_OpKeys.FirstOrDefault(vi => vi.In(delBlocks)) != null) ||
                (eSwitchKeys.Any() && eSwitchKeys.FirstOrDefault(es => es.In(delBlocks)) != null))
            {
                var ind = CZGConfig.BlockList.IndicationBlock;
                if (ind != null && !ind.In(delBlocks))
                {
                    delBlocks.Add(CZGConfig.BlockList.IndicationBlock);
                    indicationBlock = CZGConfig.BlockList.IndicationBlock;
                }
                foreach (var inp in VInput_OpKeys)
                {
                    if (!inp.In(delBlocks))
                        delBlocks.Add(inp);
                }
            }
            #endregion 

            #region Search Of WaveFault input/output blocks
            // A digital block serving as the wave fault block's input or output may not be removed
            // unless the wave fault block goes too. The block numbers are one-based and Index is
            // zero-based, so input number 4 guards Index 3. With no wave fault block, both numbers
            // fall back to 0 and the comparison is against -1.
            if (!delBlocks.OfType<CzgWaveFaultCalcBlock>().Any() && delBlocks.OfType<CzgDigitalBlock>().Any(x => x.LzgBlock.Index.In((((CzgWaveFaultCalcBlock)CZGConfig.BlockList.WaveFaultBlock)?.LzgBlock.InputBlockNumber ?? 0) - 1, (((CzgWaveFaultCalcBlock)CZGConfig.BlockList.WaveFaultBlock)?.LzgBlock.OutputBlockNumber ?? 0) - 1)))
            {
                Common.Common.ShowError(Resources.BlocksView2_RemoveSelectedBlocks_WaveFaultInputsOutputBlocksDeleteError, new string[] { Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_.Replace("{0}", "") });
                actRemoveBlocks.Enabled = true;
                return;
            }
            #endregion

            #region Демонстрация диалога удаления

            // res stays None unless the GOOSE question below is asked. It is handed to the command
            // through WithArguments.
            var res = DialogResult.None;
            if (CZGConfig.Iec61850Settings != null)
            {
                bool delBlockFound = false;
                // Looks for incoming GOOSE packet entries that reference a removed GOOSE virtual
                // input block as Block1 or Block2.
                foreach (var block in delBlocks.OfType<CzgDigitalBlock>().Where(x => x.LzgName.Equals("VInput_GOOSE")).ToList())
                {
                    foreach (var packet in CZGConfig.Iec61850Settings.InGooseSettings.PacketSettings)
                    {
                        var v = packet.DataEntries.Any(x=>(x.Block1 == block || x.Block2 == block));
                        if (!v)
                        {
                            continue;
                        }
                        delBlockFound = true;
                    }
                }

                if (delBlockFound)
                {
                    // The three buttons are remove all, remove only the block, and cancel. Only
                    // cancel aborts.
                    res = Common.Common.ShowInfoYesNoCancel(Resources.BlocksView2_RemoveSelectedBlocks_DeleteConfirm, new[] { Resources.RemoveAll, Resources.RemoveOnlyBlock, Resources.Cancel });
                    if (res == DialogResult.Cancel)
                    {
                        actRemoveBlocks.Enabled = true;
                        return;
                    }
                }

                var test = false;
                // The telemetry chain check looks only at the chains' VAnalogInput blocks. The
                // GOOSE check that follows tests Block1 against every removed block, not just the
                // analog ones.
                if (delBlocks.Any(bl => bl is CzgVirtualAnalogInputBlock))
                {
                    test = CZGConfig.ChainList.Where(chain => chain is CzgTelemetryChain).Cast<CzgTelemetryChain>().FirstOrDefault(x => delBlocks.Any(z => z == x.VAnalogInput?.Block)) != null;

                    foreach (var pack in CZGConfig.Iec61850Settings.InGooseSettings.PacketSettings)
                    {
                        var res2 = pack.DataEntries.Any(x => delBlocks.Any(bl => bl == x.Block1));
                        if (!res2)
                        {
                            continue;
                        }
                        test = true; break;
                    }
                }

                // Yes continues with the removal; any other answer re-enables the button and
                // aborts.
                if (test)
                    if (Common.Common.ShowInfoYesNo(Resources.BlocksView2_RemoveSelectedBlocks_Обнаружены_связанные_цепи_телеметрии_или_входящие_аналоговые_GOOSE_для_удаляемого_блока__Удалить_блок__При_этом_буду_удалены_цепи_телеметрии_и_входящие_GOOSE_) == DialogResult.Yes)
                    { }
                    else
                    {
                        actRemoveBlocks.Enabled = true;
                        return;
                    }

                // The indication block's circuits are removed from every data set here, before the
                // command runs.
                if (indicationBlock != null)
                    indicationBlock.Circuits.ToList().ForEach(circuit =>
                    {
                        if (circuit != null)
                        {
                            CZGConfig.Iec61850Settings.DataSets.ToList().ForEach(dataSet => dataSet?.Remove(circuit));
                        }
                    });
            }
            #endregion

            #region actionrem

            // Builds the caption argument as "Name(LzgName)" pairs joined by ", ". For example,
            // blocks A on X and B on Y give "A(X), B(Y)".
            string name = String.Empty;
            for (int sz = 0; sz < delBlocks.Count; ++sz)
            {
                var block = delBlocks[sz];
                name += block.Name + "(" + block.LzgBlock.Name + ")";

                if (sz < delBlocks.Count - 1)
                    name += ", ";
            }

            // Remembers the first selected list position before the selection is cleared at 319.
            // It stays 0 if nothing is selected.
            int indx = 0;
            for (int i = 0; i < lstVwBlocks.Items.Count; i++)
            {
                var lstItem = lstVwBlocks.Items[i];
                if (lstItem.Selected)
                {
                    indx = lstItem.Index;
                    break;
                }
            }

            // Any pending cell edit in both grids is discarded and edit mode is left before the
            // blocks behind the grids are removed.
            dataGrdVwBlockGeneralParameters.CancelEdit();
            dataGrdVwBlockGeneralParameters.EndEdit();
            dataGrdVwBlockBits.CancelEdit();
            dataGrdVwBlockBits.EndEdit();
            lstVwBlocks.SelectedItems.Clear();

            // BeginBatchChanging is paired with EndBatchChanging at 445, so the block list changes
            // made by the command are grouped.
            CZGConfig.BlockList.BeginBatchChanging();
            ExecuteCommand(Resources.BlocksView2_RemoveSelectedBlocks_Удаление_блоков__0_, new[] { name }).WithArguments(res)
                .Action(_ =>
                {
                    // The deferred wave fault clear, oscillography frequency change and power
                    // signal cleanup from the checks above are applied here.
                    waveFaultToClear?.Clear();
                    if (lowerOscillFrequency)
                        CZGConfig.Soft.OscillFrequency = 1;
                    if (dropPowerSignalStates)
                        CZGConfig.DspStates.Where(state => state.IsPowerSignal).ToList().Each(x => CZGConfig.DspStates.Remove(x));

                    #region Блок циклограммы
                    foreach (var block in delBlocks)
                    {
                        #region Блоки  питания/синхронизации/вычислительный блок

                        // The dedicated slots for the sync, supply/control and CPU blocks are
                        // nulled before the block leaves the list, so these properties do not keep
                        // referring to a removed block.
                        if (block is CzgSyncBlock)
                            CZGConfig.BlockList.SyncBlock = null;

                        else if (block is CzgSupplyAndControlBlock)
                            CZGConfig.BlockList.SupplyAndControlBlock = null;

                        else if (block is CzgCpuBlock)
                            CZGConfig.BlockList.CpuBlock = null;

                        #endregion

                        CZGConfig.BlockList.Remove(block);
                    }

                    #endregion

                    #region Коррекция некоторых настроек устройства в соответствиии с выбранными блоками

                    #region Избавляемся от raw данных для новых сигналов в iec61850 списке
                    if (CZGConfig.Iec61850Settings != null)
                    {
                        // Each removed mir bit input block is taken out of both MMS block lists
                        // and out of every signal list that holds it. Flags record which
                        // collections actually changed.
                        var mirBitBlocks = CZGConfig.Iec61850Settings.InMmsSettings.MirBitInputBlocks;
                        var mirBitSizeBlocks = CZGConfig.Iec61850Settings.InMmsSettings.MirBitInputSizeBlocks;
                        var mirBitInputLists = CZGConfig.Iec61850Settings.InMmsSettings.InOutMirBitSignalLists;

                        bool isBitBlocksChanged = false;
                        bool isBitSizeBlocksChanged = false;
                        bool isInOutLogicBitBlocksChanged = false;

                        foreach (var block in delBlocks.OfType<CzgMirBitInputBlock>())
                        {
                            if (mirBitBlocks.Contains(block))
                            {
                                mirBitBlocks.Remove(block);
                                isBitBlocksChanged = true;
                            }

                            if (mirBitSizeBlocks.Contains(block))
                            {
                                mirBitSizeBlocks.Remove(block);
                                isBitSizeBlocksChanged = true;
                            }

                            // The matching signal lists are collected first, then edited.
                            var listToBitRemove =
                                mirBitInputLists.Where(p => p.MirBitBlocks.Contains(block)).ToList();

                            foreach (var bitInputList in listToBitRemove)
                            {
                                bitInputList.MirBitBlocks.Remove(block);
                                isInOutLogicBitBlocksChanged = true;
                            }
                        }

                        // The lists are written back to their properties only when they changed,
                        // using the same list objects that were read above.
                        if (isBitBlocksChanged) CZGConfig.Iec61850Settings.InMmsSettings.MirBitInputBlocks = mirBitBlocks;
                        if (isBitSizeBlocksChanged)
                            CZGConfig.Iec61850Settings.InMmsSettings.MirBitInputSizeBlocks = mirBitSizeBlocks;
                        if (isInOutLogicBitBlocksChanged)
                        {
                            // LongChange and ResetLongChange run over the signal lists only when
                            // at least one of them lost a block.
                            mirBitInputLists.ForEach(p => p.MirBitBlocks.LongChange());
                            mirBitInputLists.ResetLongChange();
                        }


                        // Analog input blocks get the same treatment as the mir bit blocks above,
                        // with their own change flags.
                        var analogBlocks = CZGConfig.Iec61850Settings.InMmsSettings.AnalogInputBlocks;
                        var analogSizeBlocks = CZGConfig.Iec61850Settings.InMmsSettings.AnalogInputSizeBlocks;
                        var analogInputLists = CZGConfig.Iec61850Settings.InMmsSettings.InOutAnalogSignalLists;

                        bool isAnalogBlocksChanged = false;
                        bool isAnalogSizeBlocksChanged = false;
                        bool isInOutLogicAnalogBlocksChanged = false;

                        foreach (var block in delBlocks.OfType<CzgAnalogInputBlock>())
                        {
                            if (analogBlocks.Contains(block))
                            {
                                analogBlocks.Remove(block);
                                isAnalogBlocksChanged = true;
                            }

                            if (analogSizeBlocks.Contains(block))
                            {
                                analogSizeBlocks.Remove(block);
                                isAnalogSizeBlocksChanged = true;
                            }

                            var listToDelete =
                                analogInputLists.Where(p => p.AnalogBlocks.Contains(block)).ToList();

                            foreach (var analogInputList in listToDelete)
                            {
                                analogInputList.AnalogBlocks.Remove(block);
                                isInOutLogicAnalogBlocksChanged = true;
                            }
                        }

                        if (isAnalogBlocksChanged) CZGConfig.Iec61850Settings.InMmsSettings.AnalogInputBlocks = analogBlocks;
                        if (isAnalogSizeBlocksChanged)
                            CZGConfig.Iec61850Settings.InMmsSettings.AnalogInputSizeBlocks = analogSizeBlocks;
                        if (isInOutLogicAnalogBlocksChanged)
                        {
                            analogInputLists.ForEach(p => p.AnalogBlocks.LongChange());
                            analogInputLists.ResetLongChange();
                        }

                    }
                    #endregion
                    #endregion
                });

            CZGConfig.BlockList.EndBatchChanging();

            // After the view is rebuilt, the block at the remembered position becomes current,
            // clamped to the last item. For example, position 5 in a list now holding 4 items
            // selects index 3.
            UpdateView();

            if (lstVwBlocks.Items.Count > 0)
            {
                int add = indx < lstVwBlocks.Items.Count ? indx : lstVwBlocks.Items.Count - 1;
                CurrentBlock = GetListItemBlock(lstVwBlocks.Items[add]);
            }
            else
                CurrentBlock = null;
            #endregion

            // Subscribers are notified with a null sender and null arguments.
            BlockRemoveHandler?.Invoke(null, null);
        }
    }
}
