/*
 * Refreshes the parameter panel for the selected block: it fills the general-parameters grid, then
 * shows, hides and configures the sub-views that match the block's runtime type. The grid's rows
 * are used by position: 0 name, 1 logic type, 2 cassette, 3 address, 4 console address and 5
 * interface. Read-only state depends on License, the CZGConfig version and the block list. Each
 * branch may overwrite a caption string, and the last writer sets lblBlockOtherParameters. The
 * dirty-state handler is removed at the start and added back only for e-switch blocks, and the
 * _isVInputOpKeys field is recomputed on every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels.BlockView2;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using static Melrevio.CZGLib.Features;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        private void UpdateCurrentBlockParametersView()
        {
            // With no block selected, the pending edit is discarded. Validation is switched off
            // while the container is hidden, so hiding it does not validate the abandoned cell.
            if (CurrentBlock == null)
            {
                dataGrdVwBlockGeneralParameters.CancelEdit();
                dataGrdVwBlockGeneralParameters.CausesValidation = false;
                splitContainer2.Visible = false;
                dataGrdVwBlockGeneralParameters.CausesValidation = true;
                return;
            }

            // Pending edits are committed before any cell value below is overwritten.
            dataGrdVwBlockGeneralParameters.EndEdit();
            // Detached so the value writes below do not raise the handler; it is re-attached
            // further down only when the block is an e-switch block.
            dataGrdVwBlockGeneralParameters.CurrentCellDirtyStateChanged -= dataGrdVwBlockGeneralParameters_CurrentCellDirtyStateChanged;

            splitContainer2.Visible = true;
            dataGrdVwBlockBits.Visible = true;

            // The console-address row starts hidden and is shown again only for e-switch blocks
            // that do not have the IndBlockID id.
            dataGrdVwBlockGeneralParameters.Rows[4].Visible = false;

            // Under the Designer license without hard-logic editing, both grids become read-only
            // except for virtual-input and virtual-analog-input blocks. Under other licenses
            // ReadOnly is not touched here.
            if (License == CzgGeneratorLicense.Designer && !CZGConfig.Project.EditHardLogic)
            {
                dataGrdVwBlockGeneralParameters.ReadOnly = dataGrdVwBlockBits.ReadOnly =
                    !(CurrentBlock is CzgVirtualInputsBlock) && !(CurrentBlock is CzgVirtualAnalogInputBlock);
            }

            dataGrdVwBlockGeneralParameters[1, 0].Value = CurrentBlock.Name;

            // Shading follows the ReadOnly state just decided, so a locked grid is visibly grey.
            dataGrdVwBlockBits.DefaultCellStyle.BackColor =
                dataGrdVwBlockBits.ReadOnly ? Features.ReadOnlyCellBackColor : Color.White;

            dataGrdVwBlockGeneralParameters.DefaultCellStyle.BackColor =
                dataGrdVwBlockGeneralParameters.ReadOnly ? Features.ReadOnlyCellBackColor : Color.White;

            var cbcLogicType = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 1];

            // E-switch blocks only get the read-only shade on the logic-type cell; the cell's
            // ReadOnly flag is decided further down.
            if (CurrentBlock is CzgESwitchKeysBlock)
                cbcLogicType.Style.BackColor = Features.ReadOnlyCellBackColor;

            // The value is cleared before DataSource is replaced, so the old value is never
            // checked against the new item list.
            cbcLogicType.Value = null;

            var isVInputOpKeys = CurrentBlock.LzgName.Equals("VInput_OpKeys");

            // Offers every configured LZG block compatible with the current one, shown as "name
            // (type title)", with the LzgBlock itself kept as the item's payload.
            var blockList = CZGConfig.LZGConfig.BlockList.Where(item => item.CompatibleWith(CurrentBlock?.LzgBlock))
                .Select(item => new LzgBlockItem()
                {
                    Name = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", item.Name, item.BlockTypeDescription.Title),
                    LzgBlock = item
                })
                .ToList();

            // The VInput_OpKeys entry is offered only to a block that already is VInput_OpKeys. If
            // the entry is absent, FirstOrDefault returns null and Remove finds nothing to remove.
            if (!isVInputOpKeys)
                blockList.Remove(blockList.FirstOrDefault(x => x.LzgBlock.Name.Equals("VInput_OpKeys")));

            cbcLogicType.DataSource = blockList;

            cbcLogicType.Value = CurrentBlock.LzgBlock;

            // A single compatible choice or an OpKeys block locks the cell, and DisplayStyle
            // Nothing hides the drop-down button.
            cbcLogicType.ReadOnly = (cbcLogicType.Items.Count == 1) | isVInputOpKeys;
            cbcLogicType.DisplayStyle = cbcLogicType.ReadOnly ? DataGridViewComboBoxDisplayStyle.Nothing : DataGridViewComboBoxDisplayStyle.ComboBox;

            if (CurrentBlock.IsPhysical)
            {
                dataGrdVwBlockGeneralParameters.Rows[2].Visible = true;
                dataGrdVwBlockGeneralParameters.Rows[3].Visible = true;
                var cbcCassette = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 2];
                cbcCassette.Value = CurrentBlock.Cassette;

                var cbcAddress = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 3];
                cbcAddress.Value = null;

                // Address range length: 32 when the configuration supports BI blocks; otherwise 24
                // for digital input, digital input transform and digital output transform blocks;
                // 21 for all other types.
                var blockMaxAddressCount = CZGConfig.BlockBISupported()
                    ? 32
                    : CurrentBlock.BlockType.In(LzgBlockType2.InputDigitalTransform,
                        LzgBlockType2.InputDigital,
                        LzgBlockType2.OutputDigitalTransform)
                        ? 24
                        : 21;

                // Example: FirstBlockAddress 10 with length 21 offers addresses 10 to 30.
                cbcAddress.DataSource = Enumerable.Range(CurrentBlock.Cassette.FirstBlockAddress, blockMaxAddressCount).ToList();
                cbcAddress.Value = CurrentBlock.BlockAddress;

                // The cell is editable only under the Constructor or EditorSettings license, and
                // only for Control, ControlSwitchgear and BPS blocks, Sync blocks when the CPU
                // block has a sync block, or Supply blocks when the CPU block has a control block.
                // Example: a Sync block without a CPU block is locked under any license.
                if ((CurrentBlock.BlockType != LzgBlockType2.Control
                     && CurrentBlock.BlockType != LzgBlockType2.ControlSwitchgear
                     && (CurrentBlock.BlockType != LzgBlockType2.Sync || CZGConfig.BlockList.CpuBlock == null || !CZGConfig.BlockList.CpuBlock.HasSyncBlock)
                     && (CurrentBlock.BlockType != LzgBlockType2.Supply || CZGConfig.BlockList.CpuBlock == null || !CZGConfig.BlockList.CpuBlock.HasControlBlock)
                     && CurrentBlock.BlockType != LzgBlockType2.BPS)
                    || (License != CzgGeneratorLicense.Constructor
                        && License != CzgGeneratorLicense.EditorSettings))
                {
                    cbcCassette.ReadOnly = true;
                    cbcCassette.Style.BackColor = Features.ReadOnlyCellBackColor;
                    cbcCassette.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                    cbcAddress.ReadOnly = true;
                    cbcAddress.Style.BackColor = Features.ReadOnlyCellBackColor;
                    cbcAddress.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                }
                else
                {
                    cbcCassette.ReadOnly = false;
                    // Editable cells take the owning column's default back colour instead of the
                    // read-only shade.
                    cbcCassette.Style.BackColor = cbcCassette.OwningColumn.DefaultCellStyle.BackColor;
                    cbcCassette.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    
                    cbcAddress.ReadOnly = false;
                    cbcAddress.Style.BackColor = cbcAddress.OwningColumn.DefaultCellStyle.BackColor;
                    cbcAddress.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                }
            }
            else
            {
                // Non-physical blocks have no cassette or address.
                dataGrdVwBlockGeneralParameters.Rows[2].Visible = false;
                dataGrdVwBlockGeneralParameters.Rows[3].Visible = false;
            }

            if (CZGConfig.CzgVersion >= "4.5.0.0"
                && ((CurrentBlock.BlockType.In(LzgBlockType2.Cpu, LzgBlockType2.Sync, LzgBlockType2.Supply)
                    || CurrentBlock.BlockType == LzgBlockType2.BPS)))
            {
                var cb = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 1];
                cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                cb.ReadOnly = true;
                cb.Style.BackColor = Features.ReadOnlyCellBackColor;
            }

            // Caption for the lower panel; branches below overwrite it, and it is applied once
            // near the end.
            string lblBlockOtherParannatersText = String.Empty;

            // The digital part is the block itself or its first extended digital block, and may be
            // null. supplyBlock is non-null only when that part is a supply-and-control block.
            CzgDigitalBlock digitalBlock = CurrentBlock as CzgDigitalBlock ?? CurrentBlock.ExtendedBlocks.FirstOrDefault<CzgDigitalBlock>();
            var supplyBlock = digitalBlock as CzgSupplyAndControlBlock;

            panelSettingsTemplate.Visible = false;
            // The bit grid applies to the listed digital kinds, and to supply blocks only when
            // they contain digital input circuits.
            if (digitalBlock != null && (digitalBlock is CzgDigitalInputsOutputsBlock
                                          || digitalBlock is CzgDigitalInputsBlock || digitalBlock is CzgDigitalOutputsBlock
                                          || digitalBlock is CzgOutputVirtualBlock || digitalBlock is CzgVirtualInputsBlock
                                          || digitalBlock is CzgESwitchKeysBlock
                                          || (supplyBlock != null && supplyBlock.ContainDigitalInputCircuits)))
            {
                lblBlockOtherParannatersText = Resources.BlocksView2_UpdateCurrentBlockParametersView_Сигналы_блока;
                panelBlockBits.Visible = true;
                var vInput = digitalBlock as CzgVirtualInputsBlock;
                var diInput = digitalBlock as CzgDigitalInputsBlock;
                var diOutput = digitalBlock as CzgDigitalInputsOutputsBlock;

                // True when either the DI block or the DI/O block has a programmable digital input
                // type above None.
                var diBlocknOrInto = diInput != null && diInput.LzgBlock.ProgrammableDigitalInputsType > ProgrammableDigitalInputType.None ||
                                     diOutput != null && ((LzgDigitalInputsOutputsBlock)diOutput.LzgBlock).ProgrammableDigitalInputsType > ProgrammableDigitalInputType.None;

                // clmnPulse.Visible still holds the value from before this refresh here, because
                // it is reassigned further down.
                panelBase.Visible = vInput != null && !clmnPulse.Visible;

                // The template panel needs programmable inputs or a non-empty supply DI template,
                // plus configured programmable values, Ver4510 and block support. The combo box is
                // refreshed after the visibility is set.
                panelSettingsTemplate.Visible = (diBlocknOrInto || (supplyBlock != null && supplyBlock.LzgBlock.DITemplate != null && supplyBlock.LzgBlock.DITemplate.Count > 0)) &&
                                                (CZGConfig.ProgrammableValues.Count > 0 && Ver4510) && digitalBlock.ProgrammedInputSupport;
                UpdateComboBoxSettingsTemplate();

                // The pulse column is locked only when the license is neither Constructor nor
                // Adjuster and the block is not a virtual-inputs block.
                clmnPulse.ReadOnly = License != CzgGeneratorLicense.Constructor && (vInput == null && License != CzgGeneratorLicense.Adjuster);
                checkBoxImpulseMode.Checked = vInput != null && vInput.IsImpulseMode;

                // These blocks rebuild their circuits first, so the row count below reads the
                // current list.
                if (digitalBlock is CzgVirtualInputsBlock_5000)
                    digitalBlock.UpdateCircuits();

                dataGrdVwBlockBits.CancelEdit();

                // Supply blocks list only their non-relay circuits. Other blocks get circuits
                // times AddedBlockCount; for example 16 circuits with AddedBlockCount 2 give 32
                // rows.
                dataGrdVwBlockBits.RowCount = supplyBlock != null
                    ? supplyBlock.Circuits.Count(x => !x.Relay)
                    : (digitalBlock.Circuits.Count*digitalBlock.LzgBlock.AddedBlockCount);

                columnBlockBitBelonging.Visible = false;
                ProgrammableColumns.Each(x => x.Visible = digitalBlock.ProgrammedInputSupport
                                                          && (CZGConfig.CzgVersion >= "4.5.0.9"
                                                              && CZGConfig.CzgVersion < "4.5.1.1"));

                // && binds before ?:, so when programmable DI or a supply template exists and
                // Ver4510 holds, the flag is whether a template after index 0 is selected;
                // otherwise it is false.
                bool lexecomboBoxSettingsTemplateEnabled = (diBlocknOrInto || supplyBlock?.LzgBlock.DITemplate != null) && Ver4510 ? comboBoxSettingsTemplate.SelectedIndex > 0 : false;
                SetProgrammableSettingsReadOnly(lexecomboBoxSettingsTemplateEnabled);
                // The work-delay column is shown for DI and DI/O blocks, and for supply blocks
                // that support programmed inputs or time delays.
                columnBlockBitWorkDtInMs.Visible = diInput != null ||
                                                   diOutput != null ||
                                                   (supplyBlock != null && (supplyBlock.ProgrammedInputSupport ||
                                                                            supplyBlock.IsAllowTimeDelay));
                // The return-delay column covers the same blocks, plus digital output and e-switch
                // blocks.
                columnBlockBitReturnDtInMs.Visible = (digitalBlock is CzgDigitalOutputsBlock ||
                                                      digitalBlock is CzgESwitchKeysBlock) ||
                                                     diOutput != null ||
                                                     diInput != null ||
                                                     (supplyBlock != null && (supplyBlock.ProgrammedInputSupport || supplyBlock.IsAllowTimeDelay));

                clmnPulse.Visible = digitalBlock.LzgName == "VInput" && CZGConfig.CzgVersion >= "5.0.0.0";
                // Auto-sizing is turned off while rows are filled and restored after
                // UpdateBlockCircuits, so columns are not resized for every cell written.
                columnBit.AutoSizeMode = columnBitName.AutoSizeMode = columnBlockBitWorkDtInMs.AutoSizeMode = columnBlockBitReturnDtInMs.AutoSizeMode =
                    ColumnRelay.AutoSizeMode = columnBlockBitBelonging.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // The as-cast yields null for non-DI LZG blocks, and null == true is false, so the
                // column is then hidden.
                if (CZGConfig.IsProgrammedInputSupport() && (digitalBlock.LzgBlock as LzgDigitalInputsBlock)?.ProgrammedInputSupport == true)
                {
                    columnPresetDIBlocks.Visible = true;
                    UpdateColumnPresetDIBlocks();
                }
                else
                {
                    columnPresetDIBlocks.Visible = false;
                }

                var eSwitch = digitalBlock as CzgESwitchKeysBlock;
                if (eSwitch != null)
                {
                    // E-switch blocks are the only case that re-attaches the handler removed at
                    // the start of this method.
                    dataGrdVwBlockGeneralParameters.CurrentCellDirtyStateChanged += dataGrdVwBlockGeneralParameters_CurrentCellDirtyStateChanged;

                    // E-switch blocks hide cassette and address even though the physical branch
                    // above may have shown them.
                    dataGrdVwBlockGeneralParameters.Rows[3].Visible = dataGrdVwBlockGeneralParameters.Rows[2].Visible = false;

                    // A block with the IndBlockID id also hides the whole bit grid. Other e-switch
                    // blocks get the console-address row, with GetMaxCountBlock addresses starting
                    // at the cassette's first address.
                    if ((eSwitch.LzgBlock as LzgESwitchKeyBlock)?.ID == IndBlockID)
                    {
                        dataGrdVwBlockGeneralParameters.Rows[3].Visible = dataGrdVwBlockBits.Visible = false;
                    }
                    else
                    {
                        dataGrdVwBlockGeneralParameters.Rows[4].Visible = true;
                        var cbcAdress = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 4];
                        cbcAdress.Value = null;
                        cbcAdress.DataSource = Enumerable.Range(CurrentBlock.Cassette.FirstBlockAddress, eSwitch.GetMaxCountBlock).ToList();
                        cbcAdress.Value = eSwitch.ConsoleAddress;
                        // Locked when this switch is a Y114/115X unit, or when there are at least
                        // two non-Ind e-switch blocks and any e-switch block in the list is such a
                        // unit.
                        var readOnlyCell = eSwitch.IsY114Or115X || (CZGConfig.BlockList.ESwitchKeysBlocksNotInd.Count >= 2 && CZGConfig.BlockList.OfType<CzgESwitchKeysBlock>().Any(x => x.IsY114Or115X));
                        cbcAdress.ReadOnly = readOnlyCell;
                        cbcAdress.DisplayStyle = readOnlyCell ? DataGridViewComboBoxDisplayStyle.Nothing : DataGridViewComboBoxDisplayStyle.ComboBox;
                        // In the read-only case, the chained assignment also paints the logic-type
                        // cell with SystemColors.Control.
                        cbcAdress.Style.BackColor = readOnlyCell ? cbcLogicType.Style.BackColor = SystemColors.Control : Color.White;
                    }
                }

                // Runs after RowCount and every column visibility are set, so each row is filled
                // against the final layout.
                UpdateBlockCircuits(digitalBlock);

                columnBit.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                columnBitName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                columnBlockBitWorkDtInMs.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                columnBlockBitReturnDtInMs.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                ColumnRelay.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                columnBlockBitBelonging.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                // Supply rows already exclude relays, so the relay column appears only for
                // non-supply blocks that contain relay circuits.
                dataGrdVwBlockBits.Columns[ColumnRelay.Index].Visible = digitalBlock.Circuits.OfType<CzgRelayBlockCircuit>().Any() && supplyBlock == null;
            }
            else
            {
                panelBlockBits.Visible = false;
            }

            // Switchgear control blocks replace the template panel with their own grid, and the
            // combo box is refreshed after the panel is hidden.
            CzgSwitchgearControlBlock czgSwitchgearControlBlock;
            if ((czgSwitchgearControlBlock = digitalBlock as CzgSwitchgearControlBlock) != null)
            {
                dataGridViewSwitchgearControl.Visible = true;
                panelSettingsTemplate.Visible = false;
                UpdateComboBoxSettingsTemplate();
                lblBlockOtherParannatersText = Resources.BlocksView2_Modules;

                // The handler is detached while the column's data source changes. Removing it
                // before adding it also keeps repeated refreshes from subscribing it twice.
                dataGridViewSwitchgearControl.CellEndEdit -= dataGridViewSwitchgearControl_CellEndEdit;

                // Offers physical values whose unit matches the block's unit, keyed by name, with
                // a "none" entry holding null at index 0.
                var list = CZGConfig.PhysicalValueList.Where(x => x.Value.Unit == czgSwitchgearControlBlock.Unit)
                    .Select(x => new KeyValuePair<string, IPhysicalValue>(x.Value.Name, x.Value)).ToList();

                list.Insert(0, new KeyValuePair<string, IPhysicalValue>(Resources.BlocksView2_None, null));
                columnDelaysOutRelay.DataSource = list;

                dataGridViewSwitchgearControl.CellEndEdit += dataGridViewSwitchgearControl_CellEndEdit;

                UpdatePresetDIColumn();
                UpdateSwitchgearControlBlock(czgSwitchgearControlBlock);
            }
            else
            {
                dataGridViewSwitchgearControl.Visible = false;
            }

            var block = CurrentBlock as CzgIndicationBlock;
            if (block != null)
            {
                // The view is reassigned only when a different block is selected, so reselecting
                // the same block keeps the view's current state.
                if (indicationBlockBitsView.IndicationBlock == null || !indicationBlockBitsView.IndicationBlock.Equals(block))
                {
                    indicationBlockBitsView.IndicationBlock = block;
                }

                lblBlockOtherParannatersText = Resources.BlocksView2_UpdateCurrentBlockParametersView_Сигналы_блока;
                indicationBlockBitsView.Visible = true;
                indicationBlockBitsView.UpdateCurrentGroupView();
            }
            else
            {
                // Non-indication blocks still refresh the view's bit grid before it is hidden.
                indicationBlockBitsView.UpdateDataGrdVwBlockBits();
                indicationBlockBitsView.Visible = false;
            }

            // The transceiver view receives three as-casts; each property is null unless the block
            // is of that type.
            if (CurrentBlock.LzgBlock.BlockType.In(LzgBlockType2.Transceiver, LzgBlockType2.MainProcessor, LzgBlockType2.ReserveFOL))
            {
                transceiverBlockView.Visible = true;
                transceiverBlockView.Dock = DockStyle.Fill;
                transceiverBlockView.TransceiverBlock = CurrentBlock as CzgTransceiverBlock;
                transceiverBlockView.DigitalProcessBlock = CurrentBlock as CzgDigitalProcessBlock;
                transceiverBlockView.LineInterfaceBlock = CurrentBlock as CzgLineInterfaceBlock;
            }
            else
            {
                transceiverBlockView.Visible = false;
            }

            var sensorBlock = CurrentBlock as CzgSensorBlock2;
            if (sensorBlock != null)
            {
                // The ADC splash view needs the configuration to support incorrect-measurement
                // sensors, a non-SMV2 block and a fitted sensor. It is enabled only for the All or
                // Full generator version, and the bit panel then docks to the top to share the
                // space.
                if (CZGConfig.IncorrectMeasSensorSupported() && !(CurrentBlock is CzgSensorBlockSMV2) && sensorBlock.IsWithSensor)
                {
                    adcSplashSensor.Visible = true;
                    adcSplashSensor.Dock = DockStyle.Fill;
                    adcSplashSensor.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion;
                    adcSplashSensor.Block = sensorBlock;
                    panelBlockBits.Dock = DockStyle.Top;
                    adcSplashSensor.UpdateView();
                }
                else
                {
                    adcSplashSensor.Visible = false;
                    panelBlockBits.Dock = DockStyle.Fill;
                }

                
                // The three sensor kinds are exclusive: an SMV2 network sensor, an SV block, or an
                // ordinary ADC sensor. Each one clears and hides the other views.
                if (CurrentBlock is CzgSensorBlockSMV2 networkBlock)
                {
                    lblBlockOtherParannatersText = string.Empty;
                    networkSensorBlockView.SensorBlock = networkBlock;
                    networkSensorBlockView.Visible = true;
                    sensorAdcChannelsParametersEditor.SensorBlock = null;
                    sensorAdcChannelsParametersEditor.Visible = false;
                    svBlockView.Visible = false;
                    panelSVParams.Visible = false;
                }
                else if (CurrentBlock is CzgSvBlock)
                {
                    lblBlockOtherParannatersText = string.Empty;
                    // The SV parameter panel is shown only when the configuration does not report
                    // the input-SV UI version.
                    if (!CZGConfig.IsEnableInputSvUiVersion())
                    {
                        panelSVParams.Visible = true;
                        svBlockView.Dock = DockStyle.Fill;
                        svBlockView.Block = CurrentBlock as CzgSvBlock;
                        svBlockView.Visible = true;
                    }
                    else
                    {
                        svBlockView.Visible = panelSVParams.Visible = false;
                    }
                }
                else
                {
                    lblBlockOtherParannatersText = CZGConfig.CzgVersion < "4.5.0.5"
                        ? Resources.BlocksView2_UpdateCurrentBlockParametersView_Параметры_каналов_АЦП
                        : string.Empty;
                    sensorAdcChannelsParametersEditor.SensorBlock = sensorBlock;
                    sensorAdcChannelsParametersEditor.Visible = CZGConfig.CzgVersion < "4.5.0.5";
                    networkSensorBlockView.SensorBlock = null;
                    networkSensorBlockView.Visible = false;
                    svBlockView.Visible = false;
                    panelSVParams.Visible = false;
                }

            // The cassette row is hidden for SV blocks on CP-SV versions. For every other sensor
            // block it is made visible, even where the physical check above hid it.
            dataGrdVwBlockGeneralParameters.Rows[2].Visible =
                    !(CurrentBlock is CzgSvBlock) || !(CZGConfig?.IsCpSvVersion() ?? false);
            }
            else
            {
                // Non-sensor blocks clear the sensor references as well as hiding the views, so no
                // view keeps a previous block.
                adcSplashSensor.Visible = false;
                networkSensorBlockView.SensorBlock = null;
                sensorAdcChannelsParametersEditor.SensorBlock = null;
                sensorAdcChannelsParametersEditor.Visible = false;
                networkSensorBlockView.Visible = false;
                svBlockView.Visible = false;
                panelSVParams.Visible = false;
            }

            // The null-conditionals yield null for both arguments when no wave-fault block exists.
            var isWaveSystem = digitalBlock.In(CZGConfig.BlockList?.WaveFaultBlock?.InputBlock, 
                                               CZGConfig.BlockList?.WaveFaultBlock?.OutputBlock);

            // Stricter than the local isVInputOpKeys: it also requires a virtual-inputs block and
            // an indication block in the block list.
            _isVInputOpKeys = CurrentBlock is CzgVirtualInputsBlock && CurrentBlock.LzgName.Equals("VInput_OpKeys") &&
                              CZGConfig.BlockList != null && CZGConfig.BlockList.IndicationBlock != null;
                              
            if (_isVInputOpKeys)
            {
                panelBase.Visible = false;
                // For OpKeys blocks the name column (index 1) is editable only under Constructor;
                // otherwise it is locked for wave-system blocks.
                dataGrdVwBlockBits.Columns[1].ReadOnly = License != CzgGeneratorLicense.Constructor;
                dataGrdVwBlockBits.Columns[1].DefaultCellStyle.BackColor = License == CzgGeneratorLicense.Constructor ? Color.White : Features.ReadOnlyCellBackColor;
            }
            else
            {
                dataGrdVwBlockBits.Columns[1].ReadOnly = isWaveSystem;
                dataGrdVwBlockBits.Columns[1].DefaultCellStyle.BackColor = isWaveSystem ? Features.ReadOnlyCellBackColor : Color.White;
            }

            if (CurrentBlock is CzgVirtualAnalogInputBlock czgVInBlock)
            {
                virtualAnalogBlockView.Visible = true;
                virtualAnalogBlockView.VirtualAnalogBlock = czgVInBlock;
                virtualAnalogBlockView.Dock = DockStyle.Fill;
            }
            else
            {
                virtualAnalogBlockView.Visible = false;
            }

            if (CurrentBlock is CzgWaveFaultCalcBlock)
            {
                waveBlockView.Dock = DockStyle.Fill;
                waveBlockView.Block = CurrentBlock as CzgWaveFaultCalcBlock;
                waveBlockView.Visible = true;
                // This is set after the other branches, so a wave-fault block's caption wins over
                // any earlier text.
                lblBlockOtherParannatersText = Resources.WaveFaultLocationSensorBlocks;
            }
            else
            {
                waveBlockView.Visible = false;
            }

            // The caption is applied only after every branch has had the chance to overwrite it.
            lblBlockOtherParameters.Text = lblBlockOtherParannatersText;
            if (CZGConfig.IsCpSvVersion() && CurrentBlock is CzgSvBlock block_sv)
            {
                // Lazily excludes the current block, so its own interface stays selectable.
                // Example: interfaces A, B and C, with B used by another SV block, offers A and C.
                var allsvBlocks = CZGConfig.BlockList.SVSensorBlocks.Where(x => x != CurrentBlock);

                dataGrdVwBlockGeneralParameters.Rows[5].Visible = true;
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell) dataGrdVwBlockGeneralParameters[1, 5];
                cell.DataSource = CZGConfig.InterfaceList.Where(x => x.IsSmvInputBlock && !allsvBlocks.Any(svblock => svblock.EhtInterface == x)).Select(czgInterface => new CZGInterfaceViewModel(czgInterface))
                .ToList();
                cell.Value = block_sv.EhtInterface;
            }
            else
            {
                // The interface row is used only for SV blocks on CP-SV versions.
                dataGrdVwBlockGeneralParameters.Rows[5].Visible = false;
            }
        }
    }
}
