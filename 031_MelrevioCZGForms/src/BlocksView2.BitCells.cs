/*
 * Validates, normalizes and applies edits made in the circuit grid of a block view. While a cell
 * is being edited, CellParsing trims names and rounds and clamps numbers to a limit from GetLimit,
 * and GetErrorMessage checks the typed value against that limit and against the paired threshold
 * of the same circuit. Once the edit ends, CellEndEdit maps the grid row to a block and circuit
 * index and hands the new value to the matching Change… method, sometimes for every selected cell
 * in the column. DragOver accepts LzgBlock2 data as a copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        #region GetErrorMessage, GetLimit
        /// <summary>
        /// Returns null when the text parses and fits, otherwise a message. The range starts at
        /// 0–9999, is replaced by the GetLimit range when one exists, and is then narrowed by the
        /// circuit's other threshold.
        /// </summary>
        private string GetErrorMessage(object formattedValue, int rowIndex, int columnIndex)
        {
            // These defaults stay when GetLimit returns null, for example when the current block
            // is not a CzgDigitalBlock.
            int iMin = 0, iMax = 9999;
            var limit = GetLimit(columnIndex, rowIndex);
            if (limit != null)
            {
                // The cast truncates toward zero, so a limit of 99.9 is checked as 99.
                iMin = (int)limit.Min;
                iMax = (int)limit.Max;
            }

            // Для выходов и входов срабатывания - новый лимит. Зависит от значения другой ячейки конкретного рестпа или входа
            var circuitBlock = CurrentBlock as CzgDigitalBlock;
            CzgDigitalBlockCircuit circuit = null;
            if (circuitBlock != null && circuitBlock.Circuits.Count > rowIndex)
            {
                // The circuit is taken by direct index into the current block's Circuits, unlike
                // GetLimit, which goes through GetCircuitByRowIndex.
                circuit = circuitBlock.Circuits[rowIndex];
                // The threshold may not fall below the release threshold, and the release
                // threshold may not rise above the threshold. For example, with ReleaseThreshold
                // 40, the lower bound of the threshold column becomes 40 whatever the limit said.
                if (columnIndex == clmnThreshold.Index) iMin = circuit.ReleaseThreshold;
                if (columnIndex == clmnReleaseThreshold.Index) iMax = circuit.Threshold;
            }

            string errMsg = null;
            double value;
            if (DataParser.TryParseDouble((formattedValue ?? string.Empty).ToString(), out value))
            {
                if (value < iMin || value > iMax)
                    errMsg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ValueMustBeInRange,
                                           iMin, iMax);
                // These checks run after the range check, so their message replaces the range
                // message when both apply.
                if (circuit != null)
                {
                    if (columnIndex == clmnThreshold.Index && value < circuit.ReleaseThreshold)
                        errMsg = Properties.Resources.BlocksView2_ThresholdInputErrorMsg;
                    else
                        if (columnIndex == clmnReleaseThreshold.Index && value > circuit.Threshold)
                            errMsg = Properties.Resources.BlocksView2_ReleaseThresholdInputErrorMsg;
                }
            }
            else
                errMsg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ValueMustBeInRange,
                                           iMin, iMax);

            // Any message makes the grid abandon the edit, so the cell keeps its previous value.
            if (!string.IsNullOrEmpty(errMsg))
                dataGrdVwBlockBits.CancelEdit();

            return errMsg;
        }
        #endregion

        #region dataGrdVwBlockBits_CellParsing
        private void dataGrdVwBlockBits_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == columnBitName.Index && e.RowIndex >= 0)
            {
                // Names are stored trimmed, and a null value becomes an empty string.
                e.Value = (e.Value ?? string.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == columnBlockBitWorkDtInMs.Index ||
                e.ColumnIndex == columnBlockBitReturnDtInMs.Index ||
                // Нужно смотреть параметры на предмет редактирования шаблониграммных значений
                ProgrammableColumns.Any(x => x.Index == e.ColumnIndex))
            {
                // Округление значения и попадание в диапазон
                var limit = GetLimit(e.ColumnIndex, e.RowIndex);
                double newValue;
                if (limit != null && DataParser.TryParseDouble(e.Value.ToString(), out newValue))
                {
                    // Example: with limit Min 0, Max 1000 and zero fractional digits, input 1234.6
                    // rounds to 1235 and is then clamped to 1000.
                    newValue = Math.Round(newValue, limit.GetFractionalDigits);
                    newValue = Math.Min(limit.Max, Math.Max(limit.Min, newValue));
                    // The double is converted to the column's own ValueType, so int columns
                    // receive an int and later int casts in CellEndEdit hold.
                    e.Value = Convert.ChangeType(newValue, dataGrdVwBlockBits.Columns[e.ColumnIndex].ValueType, CultureInfo.InvariantCulture);
                    e.ParsingApplied = true;
                }
                else
                    dataGrdVwBlockBits.CancelEdit();
            }
        }

        #endregion

        /// <summary>
        /// Maps a grid column to an entry of CZGConfig.LZGConfig.LimitsList. Returns null when the
        /// current block is not a CzgDigitalBlock or the row lies past its circuits.
        /// </summary>
        public LzgLimitRange GetLimit(int columnIndex, int rowIndex)
        {
            if (CurrentBlock is CzgDigitalBlock && ((CzgDigitalBlock)CurrentBlock).Circuits.Count > rowIndex)
            {
                // The circuit's type decides which limit key the return-time column uses.
                var circuit = GetCircuitByRowIndex((CzgDigitalBlock)CurrentBlock, rowIndex);
                string elementName = string.Empty;

                // The work-time limit name comes from the block's LzgBlock when it is a
                // CzgSupplyAndControlBlock; other blocks use a fixed key.
                if (columnIndex == columnBlockBitWorkDtInMs.Index)
                {
                    var block = CurrentBlock as CzgSupplyAndControlBlock;
                    if (block != null)
                        elementName = ((CzgSupplyAndControlBlock)CurrentBlock).LzgBlock.LimitOperDt;
                    else
                        elementName = "Module_BinaryInput_2";
                }
                else if (columnIndex == columnBlockBitReturnDtInMs.Index)
                    elementName = circuit is CzgReceptBlockCircuit2 ?
                        CurrentBlock is CzgSupplyAndControlBlock ?
                            ((CzgSupplyAndControlBlock)CurrentBlock).LzgBlock.LimitReturnDt
                            : "Module_BinaryInput_3"
                        : "Module_BinaryOutput_5";
                else if (columnIndex == clmnThreshold.Index)
                    elementName = "Module_BinaryInput_4";
                else if (columnIndex == clmnReleaseThreshold.Index)
                    elementName = "Module_BinaryInput_5";
                else if (columnIndex == clmnStartImpulsVoltage.Index)
                    elementName = "Module_BinaryInput_6";
                else if (columnIndex == clmnRestartImpulsVoltage.Index)
                    elementName = "Module_BinaryInput_7";
                else if (columnIndex == clmnCurrentDuration.Index)
                    elementName = "Module_BinaryInput_8";
                else if (columnIndex == clmnCurrentAmp.Index)
                    elementName = "Module_BinaryInput_9";
                else if (columnIndex == clmnTriggeredCurrent.Index)
                    elementName = "Module_BinaryInput_10";
                else if (columnIndex == clmnUnTriggeredCurrent.Index)
                    elementName = "Module_BinaryInput_11";

                // The `as` cast yields null when the stored entry is not an LzgLimitRange.
                return CZGConfig.LZGConfig.LimitsList[elementName] as LzgLimitRange;
            }
            return null;
        }


        /// <summary>
        /// Rows span the first digital block and then its extended blocks, CircuitCount rows each.
        /// Every column is routed to one Change… method for the circuit behind the edited row.
        /// </summary>
        private void dataGrdVwBlockBits_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var firstExtendedBlock = CurrentBlock as CzgDigitalBlock ??
                    CurrentBlock.ExtendedBlocks.FirstOrDefault();
            if (e.RowIndex < 0 || firstExtendedBlock == null) return;

            // Example: with CircuitCount 8, row 19 gives bitIndex 3 and eBlockIndex 2, which
            // selects ExtendedBlocks[1].
            int bitIndex = e.RowIndex % firstExtendedBlock.CircuitCount;
            int eBlockIndex  = e.RowIndex / firstExtendedBlock.CircuitCount;
            
            CzgDigitalBlock block = firstExtendedBlock;
            // Row block 0, or an index past the extended blocks, falls back to the first block.
            if (eBlockIndex > 0 && eBlockIndex <= firstExtendedBlock.ExtendedBlocks.Count &&
                firstExtendedBlock.ExtendedBlocks.Count > 0)
                block = firstExtendedBlock.ExtendedBlocks[eBlockIndex - 1];

            var gridView = (DataGridView)sender;
            DataGridViewCell dgCell = gridView[e.ColumnIndex, e.RowIndex];
            // Negative int values are reset to 0 in the cell before they are applied.
            if (dgCell.ValueType == typeof(int) && (int)dgCell.Value < 0)
                dgCell.Value = 0;

            // The batch-changing flag is passed only to the name change.
            var isInBatchChanging = CZGConfig.BlockList.InBatchChanging;

            if (e.ColumnIndex == columnBitName.Index)
            {
                ChangeCurrentBlockBitName(block, bitIndex, (string)dgCell.Value, isInBatchChanging);
            }
            else if (e.ColumnIndex == ColumnRelay.Index)
            {
                ChangeCurrentBlockBitRelay(block, bitIndex, (bool)dgCell.Value);
            }
            else if (e.ColumnIndex == columnBlockBitWorkDtInMs.Index)
            {
                // Сбрасывание состояния обработки ошибок для ячеек
                // Здесь можно расширить в случае если нужно будет обработать некоторые условия для ячеек
                gridView[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
                
                var circuit = block.Circuits[bitIndex];
                var recept = circuit as CzgReceptBlockCircuit2;
                if (recept != null)
                {
                    // Every selected cell in the same column is mapped to its circuit relative to
                    // the first block, and only recept circuits are kept.
                    var receptCircuits = gridView.SelectedCells
                        .Cast<DataGridViewCell>()
                        .Where(item => item.ColumnIndex == e.ColumnIndex)
                        .Select(item => GetCircuitByRowIndex(firstExtendedBlock, item.RowIndex))
                        .OfType<CzgReceptBlockCircuit2>()
                        .ToArray();
                    // When more than one recept circuit is selected, all of them receive the
                    // value. Otherwise only the edited circuit does.
                    ChangeReceptCircuitsWorkDt(receptCircuits.Length > 1 ? receptCircuits : new[] { recept },
                        TimeSpan.FromMilliseconds((int)dgCell.Value));
                }
            }
            else if (e.ColumnIndex == columnBlockBitReturnDtInMs.Index)
            {
                // Сбрасывание состояния обработки ошибок для ячеек
                // Здесь можно расширить в случае если нужно будет обработать некоторые условия для ячеек
                gridView[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;

                var circuit = block.Circuits[bitIndex];
                // The circuit list is collected before the type test, so the edited circuit's type
                // decides which selected circuits are kept. Circuits of the other type are
                // dropped.
                List<CzgDigitalBlockCircuit> circuits = gridView.SelectedCells
                    .Cast<DataGridViewCell>()
                    .Where(item => item.ColumnIndex == e.ColumnIndex)
                    .Select(item => GetCircuitByRowIndex(firstExtendedBlock, item.RowIndex))
                    .ToList();
                if (circuit is CzgRelayBlockCircuit)
                {
                    var relayCircuits = circuits.OfType<CzgRelayBlockCircuit>().ToArray();
                    ChangeRelayCircuitReturnDt(relayCircuits.Length > 1 ? relayCircuits : new[] { circuit as CzgRelayBlockCircuit },
                        TimeSpan.FromMilliseconds((int)dgCell.Value));
                }
                else if (circuit is CzgReceptBlockCircuit2)
                {
                    var receptCircuits = circuits.OfType<CzgReceptBlockCircuit2>().ToArray();
                    ChangeReceptCircuitReturnDt(receptCircuits.Length > 1 ? receptCircuits : new[] { circuit as CzgReceptBlockCircuit2 },
                        TimeSpan.FromMilliseconds((int)dgCell.Value));
                }
            }
            else if (e.ColumnIndex == columnBlockBitBelonging.Index) // Это выходы
            {
                var circuit = block.Circuits[bitIndex];
                // Belonging is applied only to digital output circuits, and edits on other
                // circuits are ignored.
                if (circuit is CzgDigitalOutputBlockCircuit)
                {
                    ChangeRelayCircuitBelonging(circuit as CzgDigitalOutputBlockCircuit,
                        (Belonging)dgCell.Value);
                }
            }
            else if (e.ColumnIndex == clmnPulse.Index)
            {
                // Pulse flags apply only when the current block itself is a virtual inputs block.
                // The circuit is taken from the block that holds the edited row.
                var digitalBlock = CurrentBlock as CzgVirtualInputsBlock;
                if (digitalBlock != null)
                {
                    var circuit = block.Circuits[bitIndex] as CzgReceptBlockCircuit2;
                    if (circuit != null)
                    {
                        ChangeReceptCircuitsImpulse(circuit, (bool)dgCell.Value);
                    }
                }
            }
            else if (e.ColumnIndex == clmnThreshold.Index)
            {
                // The threshold, voltage, current and preset columns index the block by bitIndex,
                // like the columns above.
                var circuit = block.Circuits[bitIndex];
                // The unboxing casts depend on the column ValueType set in CellParsing: int for
                // these columns, double for the two current columns below.
                ChangeReceptCircuitsThreshold(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnReleaseThreshold.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsReleaseThreshold(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnStartImpulsVoltage.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsStartImpulsVoltage(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnRestartImpulsVoltage.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsRestartImpulsVoltage(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnCurrentDuration.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsCurrentDuration(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnCurrentAmp.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsCurrentAmp(circuit, (int)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnTriggeredCurrent.Index)
            {
                var circuit = block.Circuits[bitIndex];
                // The triggered and untriggered current columns hold doubles, so they are unboxed
                // as double.
                ChangeReceptCircuitsTriggeredCurrent(circuit, (double)dgCell.Value);
            }
            else if (e.ColumnIndex == clmnUnTriggeredCurrent.Index)
            {
                var circuit = block.Circuits[bitIndex];
                ChangeReceptCircuitsUnTriggeredCurrent(circuit, (double)dgCell.Value);
            }
            else if (e.ColumnIndex == columnPresetDIBlocks.Index)
            {
                var circuit = block.Circuits[bitIndex];
                // The preset column holds a CzgProgrammableValue and passes it to the circuit
                // unchanged.
                ChangeReceptCircuitsSettingsTemplateCurrent(circuit, (CzgProgrammableValue)dgCell.Value);
            }
        }

        private void BlocksView2_DragOver(object sender, DragEventArgs e)
        {
            // Only the first available format is read, including formats the data object can
            // convert to.
            object item = e.Data.GetData(e.Data.GetFormats(true)[0]);
            if (item is LzgBlock2)
            {
                // For any other data, the effect is left as it was.
                e.Effect = DragDropEffects.Copy;
            }
        }
    }
}
