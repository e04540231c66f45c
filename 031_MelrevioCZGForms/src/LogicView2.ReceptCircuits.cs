/*
 * Keeps the logic scheme's reception-chain element in step with the configuration's custom
 * reception circuits, and relates output-matrix circuits to digital output bits. SyncPrcList
 * creates the element from the library template if it is missing. It re-tags the element's outputs
 * by position when they are not yet linked, then removes stale outputs, adds missing ones and lets
 * UpdateProperties recompute labels (via GetReceptCircuitsLabels), bit numbers and height. The
 * remaining members find an output block circuit by bit, refresh a matrix output from an
 * off-matrix circuit, and copy chain output labels back to off-matrix entries inside batch-change
 * brackets.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGForms{
    public partial class LogicView2 : LogicViewForm{
        /// <summary> Синхронизация списка приёмных цепей </summary>
        public override void SyncPrcList(bool updateBounds = true) {
            var logicEl = GetReceptCircuitsElement();
            var czgReceptCircuitList = CZGConfig.BlockList.CustomReceptCircuits;

            // With no custom reception circuits in the configuration, any existing element is
            // deleted and nothing else is synchronized.
            if(czgReceptCircuitList.IsEmpty()) {
                if(logicEl != null) DeleteElement(logicEl);
                return;
            }

            // The library template is read only when a logic library is present.
            var logicLibraryElement = LogicLibrary == null
                                          ? null
                                          : LogicLibrary.GetReceptCircuits();

            // A missing element is cloned from the library template, placed at (50, 50) and then
            // pushed down to a free position among the non-flex elements.
            if(logicEl == null && logicLibraryElement != null) {
                logicEl = LogicEditor.Graph.Commons.CloneElement(logicLibraryElement);

                AddElement(logicEl, false);
                logicEl.MoveTo(new System.Drawing.Point(50, 50));
                MoveElementDownToFreePosition(logicEl, ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.Where(p => !p.IsFlex), true);
            }

            // No existing element and no template means there is nothing to synchronize.
            if(logicEl == null) return;

            // The name and configuration are reassigned on every call, not only when the element
            // is created.
            logicEl.Name = Melrevio.CZGForms.Properties.Resources.ReceptionChainsProperties_DiscreteInputs;
            logicEl.Config = CZGConfig;

            // An element counts as unlinked when its first output has no circuit tag; such outputs
            // are bound to circuits purely by position.
            if(!ReceptCircuitsElementLinkedWithCzg(logicEl)) {
                // The element's word offset is folded into the bit numbers, 16 bits per word: Word
                // 2 adds 32, so bit 3 becomes 35. Negative bit numbers are left alone.
                if(logicEl.Word != 0) {
                    int difference = logicEl.Word;
                    logicEl.Word = 0;

                    foreach(var bconn in logicEl.Outputs.Where(bconn => bconn.BitNumber >= 0)) bconn.BitNumber += difference << 4;
                }

                while(logicEl.Outputs.Count > czgReceptCircuitList.Count) logicEl.RemoveOutputAt(logicEl.Outputs.Count - 1);
                // After surplus outputs are trimmed from the end, output i is tagged with
                // configuration circuit i.
                for(int outputIndex = 0; outputIndex < logicEl.Outputs.Count; outputIndex++) {
                    var output = logicEl.Outputs[outputIndex];
                    output.CzgTag = czgReceptCircuitList[outputIndex];
                }
            }

            // The order is remove, then add, then update. Outputs whose tag is no longer
            // configured are dropped first, so UpdateProperties only sees outputs for current
            // circuits.
            RemoveUnusedLogicCircuits(logicEl, CZGConfig.BlockList.CustomReceptCircuits);
            AddReceptCircuitsOutputs(logicEl, CZGConfig.BlockList.CustomReceptCircuits);
            UpdateProperties(logicEl, CZGConfig.BlockList.ReceptCircuits, updateBounds);
            logicEl.RelocateConnectors();
            logicEl.AutoResizeHeight();
            // Runs after outputs may have been removed, so lines left without an endpoint can be
            // cleared before connectors are relinked by label.
            base.DeleteUnusedLines();
            ((LogicEditor.Graph.LogicScheme)LogicScheme).LinkConnectorsOfElementByLabels(logicEl, null);
        }

        /// <summary> Обновление имени, номера бита и т.п. для всех выходов элемента </summary>
        private void UpdateProperties(LogicEditor.Graph.LogicElements.ReceptionChain receptCircuitsLogicElement, ICollection<CzgReceptBlockCircuit2> czgReceptCircuitList, bool updateBounds) {
            /** Словарь, содержит псевдонимы приёмных цепей: 
              * ключ - индекс приёмной цепи, значение - псевдоним приёмной цепи
              * Может возникать ситуация, что ключ - несуществующий индекс,
              * в этом случае нужно присваивать имя из выхода элемента.
              */
            var receptCircuitLabels = GetReceptCircuitsLabels(receptCircuitsLogicElement, czgReceptCircuitList);

            // Даскретные блоки, содержащие приёмные цепи
            var discreteReceptBlockList = CZGConfig.BlockList.GetDigitalInputsBlocks.SelectMany(item => item.InputBufferCircuits)
                .ToList();

            // Приёмные цепи ПФФ не следует учитывать
            if(CZGConfig.CzgVersion >= "5.0.0.0") discreteReceptBlockList.RemoveAll(c => !(c is CzgReceptBlockCircuit2));

            // When the loop moves to a new owner block whose input buffer holds fewer than
            // WordBitsCount circuits, the shortfall is added here, so the next block starts on a
            // new word. With 16-bit words and a previous block of 12 circuits, 4 is added.
            // Supply-and-control blocks add no padding.
            int additionalSpace = 0; // Переменная, которая нужна для разведения приёмных цепей на вход по байтам
            CzgDigitalBlock prevOwnerBlock = null;
            var correctedCircuits = new List<string>();

            // A block with more than one added block also contributes the circuits of its extended
            // blocks, after its own circuits.
            foreach(var currentBlock in CZGConfig.BlockList.GetDigitalInputsBlocksWithControlBlock) {
                var descendantBlockCircuitsList = ((LzgBlock2)currentBlock.LzgBlock).AddedBlockCount <= 1
                        ? currentBlock.Circuits
                        : currentBlock.Circuits.Concat(currentBlock.ExtendedBlocks.SelectMany(x => x.Circuits));

                foreach(var receptCircuit in descendantBlockCircuitsList.OfType<CzgReceptBlockCircuit2>()) {
                    // The index is the circuit's position in the passed list; circuits absent from
                    // it are skipped.
                    var czgReceptCircuitIndex = czgReceptCircuitList.ToList().IndexOf(receptCircuit);

                    if(czgReceptCircuitIndex < 0) continue;

                    var output = receptCircuitsLogicElement.Outputs.FirstOrDefault(x => x.CzgTag == receptCircuit);

                    if(prevOwnerBlock != null && prevOwnerBlock != receptCircuit.Owner
                        && prevOwnerBlock.InputBufferCircuits.Count < Features.WordBitsCount
                        && !(prevOwnerBlock is CzgSupplyAndControlBlock)) {
                        additionalSpace += Features.WordBitsCount - prevOwnerBlock.InputBufferCircuits.Count;
                    }
                    prevOwnerBlock = receptCircuit.Owner;

                    var newBitNumber = currentBlock is CzgSupplyAndControlBlock
                            ? receptCircuit.Index
                            : CZGConfig.CzgVersion >= "5.0.0.0"
                                ? 32 + discreteReceptBlockList.IndexOf(receptCircuit)
                                : 16 + discreteReceptBlockList.IndexOf(receptCircuit) + additionalSpace;
                    string newLabel;

                    // When no label was produced for this index, the output keeps its current
                    // label.
                    if(!receptCircuitLabels.TryGetValue(czgReceptCircuitIndex, out newLabel))
                        newLabel = output.Label;

                    // Fully unchanged outputs are skipped, so SchemeChanged and the log reflect
                    // real edits only.
                    if(string.CompareOrdinal(output.Label, newLabel) == 0
                        && output.BitNumber == newBitNumber
                        && string.CompareOrdinal(output.InOutName, receptCircuit.Name) == 0
                        && output.InOutNumber == czgReceptCircuitIndex) {
                        continue;
                    }

                    output.UpdateProperties(newLabel, newBitNumber, receptCircuit.Name, czgReceptCircuitIndex, null, true);
                    SchemeChanged = true;
                    // Corrected labels are collected and logged once, after the loop.
                    correctedCircuits.Add(newLabel);
                }
            }

            // With more than 6 outputs, each output gets the current scaled height divided by the
            // output count, but never less than ImosDividerHeight. The element height becomes
            // count times that value, divided back by ScaleY. Six or fewer outputs give a fixed
            // height of 100.
            var autoOutputHeight = receptCircuitsLogicElement.Outputs.Count > 6
                ? (receptCircuitsLogicElement.Height * receptCircuitsLogicElement.ScaleY / receptCircuitsLogicElement.Outputs.Count)
                : Features.ImosDividerHeight;

            receptCircuitsLogicElement.Height = receptCircuitsLogicElement.Outputs.Count > 6 ?
                (int)(receptCircuitsLogicElement.Outputs.Count * Math.Max(autoOutputHeight, Features.ImosDividerHeight) / receptCircuitsLogicElement.ScaleY)
                : 100;

            // Bounds recomputation is optional so callers can defer it.
            if(updateBounds) base.RecomputeBoundsUsedByLogicSchemeElements();

            if (correctedCircuits.Any())
                LogInfo(string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.LogicView2_SyncPrcList_Receiving_chains_corrected__0_, string.Join(", ", correctedCircuits)));
        }

        /// <summary>
        /// Returns labels keyed by circuit index. Outputs whose tag is not in the list are stored
        /// under extra keys, which shifts the keys of later outputs.
        /// </summary>
        private Dictionary<int, string> GetReceptCircuitsLabels(LogicEditor.Graph.LogicElements.ReceptionChain receptCircuitsLogicElement, 
                                                                ICollection<CzgReceptBlockCircuit2> czgReceptCircuitList) {
            var labels = new Dictionary<int, string>();

            if (CZGConfig.CzgVersion >= "4.1.1.0") {
                var czgImos = CZGConfig.Matrix.ImosList;
                var czgImosRList = czgImos.Where(p => p.DiscreteSignal is CzgReceptCircuitDiscreteSignal).ToList();
                // czgImosRList and czgImosRCircuits are parallel: the same position refers to the
                // same IMOS entry.
                var czgImosRCircuits     = czgImosRList.Select(item => ((CzgReceptCircuitDiscreteSignal)(object)item.DiscreteSignal).ReceptCircuit).ToList();
                var czgReceptCircuitList2 = czgReceptCircuitList.ToList();

                var additionalIndex = 0;
                foreach(var output in receptCircuitsLogicElement.Outputs) {
                    var labelName = output.Label;

                    var index = czgReceptCircuitList2.IndexOf((CzgReceptBlockCircuit2)output.CzgTag);
                    // An output whose tag is not in the list keeps its label under key
                    // labels.Count, and every later key shifts by one. If the first output is
                    // unknown it takes key 0, and the output at index 0 then lands at key 1.
                    if(index < 0) {
                        labels[labels.Count] = labelName;
                        additionalIndex++;
                        continue;
                    }

                    var indexOfCircuitInR = czgImosRCircuits.IndexOf((CzgReceptBlockCircuit2)output.CzgTag);
                    // A non-empty FSAddress of the matching IMOS entry overrides the output's own
                    // label.
                    if(indexOfCircuitInR >= 0 && indexOfCircuitInR < czgImosRList.Count && !string.IsNullOrEmpty(czgImosRList[indexOfCircuitInR].FSAddress))
                        labelName = czgImosRList[indexOfCircuitInR].FSAddress;

                    // Проверка, что такая метка сигнала есть среди дискретных сигналов
                    if (!string.IsNullOrEmpty(labelName) && !labelName.StartsWith("none") && czgImos.Count(imos => labelName == imos.FSAddress) > 1) {
                        // A label shared by more than one IMOS entry gets "_rename" appended until
                        // no IMOS address matches. Labels starting with "none" are exempt. The new
                        // name is written back to the circuit's IMOS entry and used here only when
                        // that entry exists.
                        var newLabelName = labelName + "_rename";
                        while (czgImos.Any(imos => newLabelName == imos.FSAddress) ) newLabelName += "_rename";

                        if (indexOfCircuitInR >= 0 && indexOfCircuitInR < czgImosRList.Count)
                            czgImosRList[indexOfCircuitInR].FSAddress = labelName = newLabelName;
                    }
                    
                    // The key is shifted by the number of unknown outputs seen so far.
                    labels[index + additionalIndex] = labelName;
                }
            } else {
                // Labels are assigned by output position alone, without looking at circuit tags.
                for(int i = 0; i < receptCircuitsLogicElement.Outputs.Count; i++) labels[i] = Melrevio.CZGForms.Properties.Resources.LogicView2_SyncPrcList_П + (i + 1);
            }

            return labels;
        }

        /// <summary> Удаление неиспользуемых выходов </summary>
        private void RemoveUnusedLogicCircuits(LogicEditor.Graph.LogicElements.ReceptionChain receptCircuitsLogicElement, ICollection<CzgReceptBlockCircuit2> czgReceptCircuitList) {
            // Materialized into a list first, because removing outputs while enumerating Outputs
            // would change the collection being iterated.
            var remove = receptCircuitsLogicElement.Outputs.Where(outputItem => !CZGConfig.BlockList.CustomReceptCircuits.Contains((CzgReceptBlockCircuit2)outputItem.CzgTag)).ToList();

            foreach(var output in remove) receptCircuitsLogicElement.RemoveOutput(output);
        }

        private void AddReceptCircuitsOutputs(LogicEditor.Graph.LogicElements.ReceptionChain receptCircuitsLogicElement, ICollection<CzgReceptBlockCircuit2> czgReceptCircuitList) {
            // Set difference by tag, so new outputs are appended in configuration order and
            // duplicate circuits are added once.
            var newCircuits = CZGConfig.BlockList.CustomReceptCircuits.Except(receptCircuitsLogicElement.Outputs.Select(outputItem => (CzgReceptBlockCircuit2)outputItem.CzgTag)).ToList();

            foreach(var circuit in newCircuits) receptCircuitsLogicElement.AddEmptyOutput().CzgTag = circuit;
        }

        private static bool ReceptCircuitsElementLinkedWithCzg(LogicEditor.Graph.LogicElements.ReceptionChain receptCircuitsLogicElement) {
            // Only the first output is checked; an element with no outputs counts as linked.
            return receptCircuitsLogicElement.Outputs.IsEmpty() || receptCircuitsLogicElement.Outputs[0].CzgTag != null;
        }

        /// <summary> Получить блок выходной цепи по биту </summary>
        protected override ICzgOutputBlockCircuit GetOutputBlockCircuitByBit(int bitNumber) {
            // Output blocks occupy consecutive bit ranges of OutputsWordsCount words each. If the
            // first block has 2 words, it covers bits 0–31, and bit 35 maps to index 3 of the
            // second block.
            int bitStartIndex = 0;

            foreach(var outputsBlock in CZGConfig.BlockList.DigitalOutputCircuitBlockList) {
                if(bitNumber >= bitStartIndex && bitNumber < bitStartIndex + outputsBlock.OutputsWordsCount * Features.WordBitsCount) {
                    return outputsBlock.OutputBufferCircuits[bitNumber - bitStartIndex] as ICzgOutputBlockCircuit; // может и null
                }

                // The shift advances the start by 16 bits per word.
                bitStartIndex += outputsBlock.OutputsWordsCount << 4;
            }

            // Bits beyond every block yield null.
            return null;
        }

        protected override void UpdateLogicMatrixOutputFromCzgOffCircuit(LogicEditor.Graph.LogicElements.BlockConnector logicMatrixOutput, CZGOffMatrixOutput offCircuit) {
            // Uses the configuration that owns the off circuit, not CZGConfig.
            var czgConfig = (CzgConfig2)offCircuit.Owner.Owner;
            var czgBlockCircuit = GetBlockCircuitOfOffCircuit(offCircuit);
            // Without a block circuit the bit number becomes -1.
            var newBlockBit = czgBlockCircuit == null ? -1
                            : czgConfig.BlockList.GetDigitalOutputCircuitBit(czgBlockCircuit);

            // The output is updated, and SchemeChanged set, only when the label, bit, name or
            // index differs.
            if (string.CompareOrdinal(logicMatrixOutput.Label, offCircuit.ShortName) != 0
                || logicMatrixOutput.BitNumber != newBlockBit
                || string.CompareOrdinal(logicMatrixOutput.InOutName, offCircuit.Name) != 0
                || logicMatrixOutput.InOutNumber != offCircuit.Index) {

                logicMatrixOutput.UpdateProperties(offCircuit.ShortName, newBlockBit, offCircuit.Name, offCircuit.Index, null, true);
                SchemeChanged = true;
            }
        }

        /// <summary>
        /// Returns null when the off circuit has no block circuits.
        /// </summary>
        private CzgDigitalOutputBlockCircuit GetBlockCircuitOfOffCircuit(CZGOffMatrixOutput offCircuit) {
            CzgDigitalOutputBlockCircuit czgBlockCircuit = null;
            var digitalOutputCircuitBlocks = CZGConfig.BlockList.DigitalOutputCircuits;

            // Сортируем, чтобы учитывалось расположение цепей в блоках вывода очереди
            var allCommonElementsBlocks = offCircuit.BlockCircuits
                .Cast<CzgDigitalOutputBlockCircuit>().OrderBy(digitalOutputCircuitBlocks.IndexOf).ToList();

            // Circuits are ordered by their position in DigitalOutputCircuits; any circuit not
            // found there gets -1 and sorts first. The first circuit without SignalFixing wins,
            // otherwise the first circuit of all.
            if(allCommonElementsBlocks.Count > 0) {
                // Сначала ищем среди незафиксированных цепей вывод, не зафиксированный сигнализацией
                czgBlockCircuit = allCommonElementsBlocks.FirstOrDefault(item => !item.SignalFixing)
                               ?? allCommonElementsBlocks.FirstOrDefault();
            }
            return czgBlockCircuit;
        }

        /// <summary>
        /// Copies labels by position from the chain's outputs to the non-flex off-matrix entries.
        /// </summary>
        private void UpdateCZGMatrixOutputsFromLogicOne(LogicEditor.Graph.LogicElements.ReceptionChain receptionChain){
            // Changes are bracketed as one batch; the finally block ends the batch even if an
            // assignment throws.
            CZGConfig.OffMatrix.BeginBatchChanging();
            try{
                var list = CZGConfig.OffMatrix.Where(off => !off.IsFlex).ToList();
                int index = 0;
                foreach(var czgOffMatr in list){
                    // Once the outputs run out, the remaining entries are left untouched.
                    if(index >= receptionChain.Outputs.Count) continue;
                    LogicEditor.Graph.LogicElements.BlockConnector logicOutput = receptionChain.Outputs[index];
                    // ShortName is assigned only when it differs, which avoids needless change
                    // notifications.
                    if(String.CompareOrdinal(czgOffMatr.ShortName, logicOutput.Label) != 0){
                        czgOffMatr.ShortName = logicOutput.Label;
                    }
                    index++;
                }
            }
            finally{
                CZGConfig.OffMatrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Works like the non-flex variant, but over the flex entries and also copying Name from
        /// InOutName.
        /// </summary>
        private void UpdateCZGFlexMatrixOutputsFromLogicOne(LogicEditor.Graph.LogicElements.ReceptionChain receptionChain){
            CZGConfig.OffMatrix.BeginBatchChanging();
            try{
                var list = CZGConfig.OffMatrix.Where(off => off.IsFlex).ToList();
                int index = 0;
                foreach(var czgOffMatr in list){
                    if(index >= receptionChain.Outputs.Count) continue;
                    LogicEditor.Graph.LogicElements.BlockConnector logicOutput = receptionChain.Outputs[index];
                    // If either the label or the name differs, both are rewritten.
                    if(String.CompareOrdinal(czgOffMatr.ShortName, logicOutput.Label) != 0 || String.CompareOrdinal(czgOffMatr.Name, logicOutput.InOutName) != 0){
                        czgOffMatr.ShortName = logicOutput.Label;
                        czgOffMatr.Name = logicOutput.InOutName;
                    }
                    index++;
                }
            }
            finally{
                CZGConfig.OffMatrix.EndBatchChanging();
            }
        }
    }
}
