/*
 * Removes deleted blocks from the configuration together with the settings that point at them,
 * keeps the console-address helpers for key blocks, and dispatches cell formatting for the
 * control-mode grid. RemoveBlocks works through IEC 61850 GOOSE input packets, telemetry chains,
 * service signal slots, off-matrix circuits, sensor chains, matrix rows for key blocks, and serial
 * and Ethernet protocols. The service signal blocks are captured before the deleted blocks leave
 * BlockList, and that captured list later decides whether the slots are reset. The caller's dialog
 * answer only changes how digital block packet entries are handled, and the method ends by
 * enabling actRemoveBlocks again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        #region Сущности

        #region Блоки

        /// <summary>
        /// Maps a grid column to the action that formats its cells; columns without an entry keep
        /// default formatting.
        /// </summary>
        private readonly Dictionary<DataGridViewColumn, Action<CommonBlockViewItem2, DataGridViewCellFormattingEventArgs>> columnCellStyle =
            new Dictionary<DataGridViewColumn, Action<CommonBlockViewItem2, DataGridViewCellFormattingEventArgs>>(); 
        #endregion

        #endregion

        #region Удаление блоков

        /// <summary>
        /// Удаление блоков из конфигурации вместе со связанными с ними настройками
        /// </summary>
        private void RemoveBlocks(DialogResult dr, List<CzgBlock2> delBlocks, CzgIndicationBlock indicationBlock, CzgCpuBlock cpuBlock, CzgSvBlock svBlock)
        {
            if (CZGConfig.Iec61850Settings != null)
            {
                PacketSettingsList packetSettings = CZGConfig.Iec61850Settings.InGooseSettings.PacketSettings;
                foreach (CzgDigitalBlock block in delBlocks.OfType<CzgDigitalBlock>().Where(x => FilterRemovedDigitalBlock(x)).ToList())
                {
                    // Yes drops the packet entries for the block and then any packet left empty;
                    // No keeps the entries but clears their bindings to the block; any other
                    // answer leaves the packets as they are.
                    switch (dr)
                    {
                        case DialogResult.Yes:
                            packetSettings.Each(x => x.RemoveEntriesByRemovingBlock(block));
                            packetSettings.RemoveEmptyPacketSettings();
                            break;
                        case DialogResult.No:
                            packetSettings.Each(ps => ps.ClearBindingsDataEntries(block));
                            break;
                    }
                }

                // Virtual analog inputs lose their packet entries whatever the answer was, and
                // each telemetry chain fed by one is removed with its whole chain group.
                foreach (CzgVirtualAnalogInputBlock block in delBlocks.OfType<CzgVirtualAnalogInputBlock>().ToList())
                {
                    packetSettings.Each(x => x.RemoveEntriesByRemovingBlock(block));
                    packetSettings.RemoveEmptyPacketSettings();
                    // The matching chains are collected into a list first because ChainList
                    // changes inside the loop.
                    List<CzgTelemetryChain> chains = CZGConfig.ChainList.OfType<CzgTelemetryChain>()
                        .Where(chain => chain.VAnalogInput != null && (object)chain.VAnalogInput.Block == block).ToList();
                    foreach (CzgTelemetryChain chain in chains)
                    {
                        CZGConfig.ChainList.RemoveChainGroup(chain.ChainGroup);
                    }
                }
            }

            ServiceSignalsAssignment service = CZGConfig.ServiceSignalsAssignment;
            // Evaluated before the loop below removes the deleted blocks from BlockList.
            List<CzgBlock2> signalBlocks = service.SignalBlocks_Param.Select(x => GetParameterBlock(x)).Where(x => IsAssignedBlock(x)).ToList();

            foreach (CzgBlock2 block in delBlocks)
            {
                // A test relay owned by a deleted block is cleared so the soft settings do not
                // keep a reference to it.
                if (CZGConfig.Soft != null && CZGConfig.Soft.TestRelay != null && (object)CZGConfig.Soft.TestRelay.Owner == block)
                    CZGConfig.Soft.TestRelay = null;
                CZGConfig.BlockList.Remove(block);
            }

            foreach (CZGOffMatrixOutput output in CZGConfig.OffMatrix)
            {
                // Collected into a list first so BlockCircuits is not changed while it is being
                // enumerated.
                List<ICzgOutputBlockCircuit> circuits = output.BlockCircuits.Where(x => x.Block.In<ICzgBlock>(delBlocks)).ToList();
                foreach (ICzgOutputBlockCircuit circuit in circuits)
                {
                    output.BlockCircuits.Remove(circuit);
                }
            }

            if (signalBlocks.Any())
            {
                // SignalBlocks_Param and SignalBlockBitIndexes_Param are walked by one shared
                // index. If slot 2 holds a deleted block, slot 2 gets a null block and bit index
                // -1.
                Enumerable.Range(0, service.SignalBlocks_Param.Count).ToList().Each(ind =>
                {
                    if (delBlocks.Contains(service.SignalBlocks_Param[ind].Value))
                    {
                        service.SetCzgParameterValue<CzgBlock2>(service.SignalBlocks_Param[ind], null);
                        service.SetCzgParameterValue<int>(service.SignalBlockBitIndexes_Param[ind], -1);
                    }
                });
            }

            if (indicationBlock != null)
            {
                CZGConfig.IndicationMeasurings.RemoveRange(CZGConfig.IndicationMeasurings.Where(x => IsRemovedIndicationMeasuring(x)));
                // A nonzero operational key means electronic keys were in use, so they are removed
                // and any ElectronicKey control or group-switch source falls back to Setting.
                if (indicationBlock.LzgBlock.OperationalKey != 0)
                {
                    CZGConfig.ElectronicKeysSettings.ElectronicKeyList.RemoveAll();
                    if (CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.ElectronicKey)
                        CZGConfig.ControlModeSource.ControlMode = CzgControlSourceMode.Setting;
                    if (CZGConfig.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ElectronicKey)
                    {
                        CZGConfig.SettingSuiteList.SwitchGroupSource = CzgSwitchGroupSourceMode.Setting;
                        // After the list-level source changes, each setting suite is reset to
                        // match it.
                        CZGConfig.SettingSuiteList.Each(ResetSwitchGroupSource);
                    }
                    CZGConfig.IndicationMeasurings.RemoveRange(CZGConfig.IndicationMeasurings.Where(x => IsOperationalKeyMeasuring(x)));
                }
            }

            // The chain list is snapshotted before RemoveChain changes it.
            CZGConfig.ChainList.Where(ch => ch.SensorOutput != null && delBlocks.Contains((CzgBlock2)ch.SensorOutput.Sensor))
                .ToList().ForEach(RemoveChain);

            foreach (CzgESwitchKeysBlock keysBlock in delBlocks.OfType<CzgESwitchKeysBlock>())
            {
                List<ESwitchKeyButtonName> listButton = keysBlock.GetButtons(true, true);
                if (listButton.IsEmpty())
                    continue;

                // The IMOS row is found from the first button's address, with a null button
                // matched as an empty string. If no row matches, the index is -1 and the block is
                // skipped.
                int imosIndex = CZGConfig.Matrix.ImosList
                    .FirstOrDefault(x => x.FSAddress.Equals(listButton.FirstOrDefault()?.ImosAddress ?? string.Empty))?.Index ?? -1;
                if (imosIndex == -1)
                    continue;

                // For the block whose ID is IndBlockID, the row count is the number of
                // operational-key IMOS entries; otherwise it is the number of buttons. For
                // example, 4 buttons found at index 10 pass 10 and 4.
                CZGConfig.Matrix.RemoveRangeRowAt(imosIndex,
                    (keysBlock.LzgBlock as LzgESwitchKeyBlock)?.ID == IndBlockID
                        ? CZGConfig.Matrix.ImosList.Count(x => IsOperationalKeyImos(x))
                        : listButton.Count);

                // The serial protocol is only dropped once no non-LCD key blocks remain, and then
                // only the first removable one.
                if (!(CZGConfig.BlockList.ESwitchKeysBlocksNotLcd.Count > 0))
                {
                    CzgSerialProtocol protocol = CZGConfig.SerialProtocols.FirstOrDefault(x => IsRemovableSerialProtocol(x));
                    if (protocol != null)
                        CZGConfig.SerialProtocols.Remove(protocol);
                }
            }

            bool removeEthernetProtocol;
            // A CPU block with HirshmannExists forces Ethernet removal. A null cpuBlock takes the
            // other branch, where removal needs a software-compatible LzgSensorSmv2 on the SV
            // block and no SV sensor blocks left.
            if (!(cpuBlock?.LzgBlock.HirshmannExists ?? false))
            {
                LzgSensorSmv2 sensorSmv = svBlock?.LzgBlock as LzgSensorSmv2;
                removeEthernetProtocol = sensorSmv != null && sensorSmv.IsSoftwareCompatibility && CZGConfig.BlockList.SVSensorBlocks.IsEmpty();
            }
            else
            {
                removeEthernetProtocol = true;
            }

            if (removeEthernetProtocol)
            {
                // Only the first matching Ethernet protocol is removed.
                CzgEthernetProtocol protocol = CZGConfig.EthernetProtocols.FirstOrDefault(x => IsRemovableEthernetProtocol(x));
                if (protocol != null)
                    CZGConfig.EthernetProtocols.Remove(protocol);
            }

            actRemoveBlocks.Enabled = true;
        }

        #endregion

        #region Адреса пультов

        /// <summary>
        /// The IndBlockID block is excluded, so only other key blocks that already use
        /// consoleAddress count.
        /// </summary>
        private static bool IsOtherKeysBlockWithConsoleAddress(CzgESwitchKeysBlock block, int consoleAddress)
        {
            return (block.LzgBlock as LzgESwitchKeyBlock)?.ID != IndBlockID && block.ConsoleAddress.Equals(consoleAddress);
        }

        /// <summary>
        /// The other block is parked on bufferAddress first, so at no step do both blocks hold
        /// consoleAddress. For example, block 3 taking 5 from the block on 5: that block goes to
        /// the buffer, the first block gets 5, and the other then gets swapAddress.
        /// </summary>
        private static void SwapConsoleAddress(CzgESwitchKeysBlock block, int consoleAddress, CzgESwitchKeysBlock blockWithSameAddress, int bufferAddress, int swapAddress)
        {
            blockWithSameAddress.ConsoleAddress = bufferAddress;
            block.ConsoleAddress = consoleAddress;
            blockWithSameAddress.ConsoleAddress = swapAddress;
        }

        #endregion

        #region Обработчики матрицы КУ

        private void dataGridControlModeBlocks_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // Header rows (-1) and out-of-range indexes are ignored.
            if( e.RowIndex < 0 || e.RowIndex >= dataGridControlModeBlocks.Rows.Count) return;
            Action<CommonBlockViewItem2, DataGridViewCellFormattingEventArgs> action;
            DataGridViewColumn column = dataGridControlModeBlocks.Columns.OfType<DataGridViewColumn>().FirstOrDefault(x => x.Index == e.ColumnIndex);
            if (column == null || !columnCellStyle.TryGetValue(column, out action)) return;
            // Rows not bound to a CommonBlockViewItem2 are left unformatted.
            var blockItem = dataGridControlModeBlocks.Rows[e.RowIndex].DataBoundItem as CommonBlockViewItem2;
            if( blockItem == null) return;

            action(blockItem, e );
        }

        #endregion
    }
}
