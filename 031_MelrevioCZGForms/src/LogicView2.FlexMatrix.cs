/*
 * Keeps the flex-logic part of the logic scheme in step with the matrix configuration. One routine
 * reconciles the single FlexMatrixInputs element with the configuration's flex imoses, and the
 * other reconciles the ReceptionChain element of kind FlexMatrixOutput with the flex entries of
 * CZGOffMatrix. Each routine creates its element inside the first FlexLogicContainer when flex
 * logic is on and the element is missing, and deletes it when flex logic is off. Otherwise it
 * binds connectors to configuration objects through CzgTag, drops connectors whose object is gone
 * and adds connectors for new objects. Linking of inputs is gated by whether the element has a
 * CzgMatrix, and linking of outputs by the IsFlexMatrixOutputsConnectedWithCzg flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGForms.Properties;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        #region SyncFlexImos

        /// <summary>
        /// Синхронизировать flex входы матрицы между схемой и конфигурацией.
        /// </summary>
        private void SyncFlexImos(bool updateBounds = true)
        {
            var czgMatrix = CZGConfig.GetComponent<ICzgMatrix>();
            var container = Elements.OfType<FlexLogicContainer>().FirstOrDefault();
            var flexMatrixInputs = Elements.OfType<FlexMatrixInputs>().FirstOrDefault();
            // A new element is placed at a fixed offset from the container's corner, 360 wide and
            // 16 high; its real height is set further down from the input count.
            if (flexMatrixInputs == null && CZGConfig.UseFlexLogic && container != null)
            {
                flexMatrixInputs = new FlexMatrixInputs(new Point(container.Left + 450, container.Top + 50), new Size(360, 16));
                AddElement(flexMatrixInputs, false);
            }
            // Switching flex logic off removes the element and ends the sync, so none of the later
            // steps run.
            if (flexMatrixInputs != null && !CZGConfig.UseFlexLogic)
            {
                DeleteElement(flexMatrixInputs);
                return;
            }

            if (flexMatrixInputs == null)
                return;

            // Per-input height in scaled pixels, e.g. Height 100, ScaleY 1.0 and 5 inputs give 20;
            // with no inputs ImosDividerHeight is used, and the clamp keeps it at least 1 when the
            // height is smaller than the count.
            var oldHeight = flexMatrixInputs.Inputs.Count > 0 ? (int)(flexMatrixInputs.Height*flexMatrixInputs.ScaleY)/flexMatrixInputs.Inputs.Count : CZGLib.Features.ImosDividerHeight;
            if (oldHeight < 1)
                oldHeight = 1;

            // An unlinked element is bound by position once; after that, sync only removes inputs
            // whose imos is no longer in the matrix. The element is then read again through
            // GetFlexMatrixInputs.
            if (!FlexLogicMatrixInputsLinkedWithCzg())
            {
                LinkFlexLogicMatrixInputsWithCzg();
                flexMatrixInputs = GetFlexMatrixInputs();
            }
            else
            {
                var removedInputs = flexMatrixInputs.Inputs.Where(item => !czgMatrix.ContainsImos((ICzgImos)item.CzgTag)).ToList();
                foreach (var input in removedInputs)
                {
                    flexMatrixInputs.RemoveInput(input, true);
                    SchemeChanged = true;
                }
                if (removedInputs.Any())
                    LogInfo(string.Format(Resources.LogicViewForm_SyncImos_In_the_scheme_of_logic_matrix_inputs_is_removed___0_, string.Join(", ", removedInputs.Select(input => input.Label))));
            }
            // Despite the name, this is the first flex imos in Imoses order; its Index is the base
            // from which each flex imos's offset inside the flex block is counted.
            var lastFlexImos = czgMatrix.Imoses.FirstOrDefault(imos => imos is CzgImos2 && ((CzgImos2)imos).IsFlex);
            var flexImoses = czgMatrix.Imoses.Where(imos => imos is CzgImos2 && ((CzgImos2)imos).IsFlex).ToList();
            int firstIndex = lastFlexImos == null ? 0 : lastFlexImos.Index;
            // Indexes firstIndex to firstIndex+FlexImosCount-1 are kept only where the offset fits
            // flexImoses, mapped to flexImoses by offset, and any imos already tagged on an input
            // is skipped. E.g. firstIndex 10, FlexImosCount 4 and 3 flex imoses use offsets 0 to 2
            // and drop index 13.
            foreach (var czgImoses in Enumerable.Range(firstIndex, czgMatrix.FlexImosCount).Where(index => (index - firstIndex) >= 0 && (index - firstIndex) < flexImoses.Count).Select(index => flexImoses[index-firstIndex]).Except(flexMatrixInputs.Inputs.Select(item => item.CzgTag).Cast<ICzgImos>()).ToList())
            {
                // Inserting at the offset within the flex block keeps the connector order aligned
                // with imos Index.
                var newInput = flexMatrixInputs.InsertInput(czgImoses.Index - firstIndex, czgImoses.Name, true);
                newInput.CzgTag = czgImoses;
                SchemeChanged = true;
                LogInfo(Resources.LogicViewForm_SyncImos_Добавлен_вход_матрицы_);
            }
            // New height is count times the larger of the old per-input height and
            // ImosDividerHeight, divided by ScaleY back into unscaled units; e.g. 6 inputs, old
            // 20, divider 16, ScaleY 2 give 60.
            flexMatrixInputs.Height = (int)(flexMatrixInputs.Inputs.Count > 0 ? (flexMatrixInputs.Inputs.Count*Math.Max(oldHeight, CZGLib.Features.ImosDividerHeight))/flexMatrixInputs.ScaleY : CZGLib.Features.ImosDividerHeight);
            flexMatrixInputs.CorrectSize();
            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();
            // By this point each input carries an ICzgImos tag, either from linking or from
            // insertion above.
            foreach (var connector in flexMatrixInputs.Inputs)
                UpdateLogicImosPropertiesByCzgImos(connector, (ICzgImos)connector.CzgTag);
            flexMatrixInputs.RelocateConnectors();
            DeleteUnusedLines();
            if (CZGConfig.UseFlexLogic && container != null)
                UpdateSchemeView(container.Bounds);
        }

        /// <summary>
        /// Проверяет, связаны ли входы элемента flex матрица с конфигурацией
        /// </summary>
        private bool FlexLogicMatrixInputsLinkedWithCzg()
        {
            var fmi = GetFlexMatrixInputs();
            // Only an assigned CzgMatrix counts as linked; a missing element also yields false.
            return fmi?.CzgMatrix != null;
        }

        /// <summary>
        /// Связать входы элемента матрица с конфигурацией
        /// </summary>
        private void LinkFlexLogicMatrixInputsWithCzg()
        {
            var fmi = GetFlexMatrixInputs();
            var elemHeight = CZGLib.Features.ImosDividerHeight;
            // Per-input height comes from the current unscaled size, e.g. 64 high with 4 inputs
            // gives 16; a zero result is raised to 1.
            if (fmi.Inputs.Count > 0)
            {
                elemHeight = fmi.Size.Height/fmi.Inputs.Count;
                if (elemHeight == 0) elemHeight = 1;
            }
            var czgMatrix = CZGConfig.GetComponent<ICzgMatrix>();
            fmi.CzgMatrix = czgMatrix;
            // Only surplus inputs whose tag matches no imos are removed, so the count can still
            // exceed FlexImosCount afterwards.
            if (fmi.Inputs.Count > czgMatrix.FlexImosCount)
            {
                foreach (var input in fmi.Inputs.Where(inp => !czgMatrix.Imoses.Any(imos => inp.CzgTag == imos)).ToList())
                    fmi.RemoveInput(input, true);
                LogInfo(Resources.LogicViewForm_LinkLogicMatrixInputsWithCzg_Из_логического_элемент__Входы_матрицы__удалены_лишние_входы);
            }
            var lastFlexImos = czgMatrix.Imoses.FirstOrDefault(imos => imos is CzgImos2 && ((CzgImos2)imos).IsFlex);
            int firstIndex = lastFlexImos == null ? 0 : lastFlexImos.Index;
            // Inputs are bound strictly by position: input i gets the imos at firstIndex+i and
            // that index as InOutNumber, replacing any earlier tag.
            for (int i = 0; i < fmi.Inputs.Count; i++)
            {
                int index = firstIndex + i;
                fmi.Inputs[i].CzgTag = czgMatrix.GetImos(index);
                fmi.Inputs[i].InOutNumber = index;
            }
            // Height is rebuilt from the per-input height and the number of inputs left after
            // removal.
            fmi.Height = fmi.Inputs.Count*elemHeight;
            fmi.RelocateConnectors();
        }

        #endregion SyncFlexImos

        #region SyncFlexMatrixOutputs

        /// <summary>
        /// Синхронизировать выходы flex матрицы между схемой и конфигурацией
        /// </summary>
        private void SyncFlexMatrixOutputs()
        {
            var matrImoses = CZGConfig.GetComponent<CZGOffMatrix>();
            var container = Elements.OfType<FlexLogicContainer>().FirstOrDefault();
            var lgcElem = Elements.OfType<ReceptionChain>().FirstOrDefault(rc => rc.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput);
            // A new output element is 19 pixels per flex output, or 20 when there are none.
            if (lgcElem == null && CZGConfig.UseFlexLogic && container != null)
            {
                int flexOutputCount = matrImoses.Count(output => output.IsFlex);
                lgcElem = new ReceptionChain(new Point(container.Left + 50, container.Top + 50), new Size(180, flexOutputCount > 0 ? 19*flexOutputCount : 20), true)
                {
                    ReceptionChainElement = ReceptionChainElementType.FlexMatrixOutput,
                    Name = Resources.FlexMatrixOutName
                };
                AddElement(lgcElem, true);
            }
            if (lgcElem != null && !CZGConfig.UseFlexLogic)
            {
                DeleteElement(lgcElem);
                return;
            }
            if (lgcElem == null)
                return;
            // An empty off matrix removes the element even while flex logic is on.
            if (matrImoses.Count == 0)
            {
                DeleteElement(lgcElem);
                return;
            }
            // Binding of existing outputs to the configuration is done once; the flag is set at
            // the end even if some outputs stay unbound.
            if (!IsFlexMatrixOutputsConnectedWithCzg)
            {
                // Word and bit are folded into one bit number: word shifted left by 4 plus the
                // bit, e.g. Word 2 and bit 3 give 35. Word is reset to 0 so this conversion is not
                // applied again.
                if (lgcElem.Word > 0)
                {
                    var word = lgcElem.Word;
                    lgcElem.Word = 0;
                    foreach (var output in lgcElem.Outputs)
                        if (output.BitNumber >= 0)
                            output.BitNumber = (word << 4) + output.BitNumber;
                    SchemeChanged = true;
                }
                // Outputs with a bit number are bound only when the block circuit found by that
                // bit maps to a matrix output whose ShortName equals the label; usedMatrixCircuits
                // stops one matrix output being bound twice.
                var usedMatrixCircuits = new List<CZGOffMatrixOutput>();
                foreach (var output in lgcElem.Outputs.Where(item => item.BitNumber >= 0))
                {
                    ICzgOutputBlockCircuit czgOffCircuit = GetOutputBlockCircuitByBit(output.BitNumber);
                    if (czgOffCircuit == null)
                        continue;
                    CZGOffMatrixOutput matrixOutput = matrImoses.GetOffCircuitByBlockCircuit(czgOffCircuit);
                    if (matrixOutput != null && matrixOutput.ShortName == output.Label && !usedMatrixCircuits.Contains(matrixOutput))
                    {
                        output.CzgTag = matrixOutput;
                        usedMatrixCircuits.Add(matrixOutput);
                    }
                }
                // Outputs without a bit number (-1) take the flex matrix output at their own
                // position among all outputs, and InOutNumber becomes that output's index in the
                // whole matrix.
                foreach (var output in lgcElem.Outputs.Where(item => item.BitNumber == -1))
                {
                    int index = lgcElem.Outputs.IndexOf(output);
                    var czgOutputImos = matrImoses.Where(offMatr => offMatr.IsFlex).ElementAtOrDefault(index);
                    if (!usedMatrixCircuits.Contains(czgOutputImos))
                    {
                        output.CzgTag = czgOutputImos;
                        output.InOutNumber = matrImoses.IndexOf(czgOutputImos);
                        usedMatrixCircuits.Add(czgOutputImos);
                    }
                }
                if (lgcElem.Outputs.Any(x => x.CzgTag == null))
                    LogError(string.Format(Resources.LogicView2_SyncFlexMatrixOutputs_Error_synchronizing_element__0__, Resources.FlexMatrixOutName));
                IsFlexMatrixOutputsConnectedWithCzg = true;
            }
            // Iterates over a copy because RemoveOutput changes Outputs; untagged connectors and
            // those whose matrix output is no longer a flex entry are removed.
            foreach (var connector in lgcElem.Outputs.ToList())
            {
                var matrixOutput = connector.CzgTag as CZGOffMatrixOutput;
                if (matrixOutput == null || !matrImoses.Where(offMatr => offMatr.IsFlex).Contains(matrixOutput))
                {
                    lgcElem.RemoveOutput(connector);
                    SchemeChanged = true;
                    LogInfo(string.Format(Resources.LogicView2_SyncFlexMatrixOutputs_Use_the_element_0___1_, Resources.FlexMatrixOutName, connector.InOutName));
                }
            }
            // After removal every remaining connector holds a CZGOffMatrixOutput, so the cast
            // holds; flex entries missing from this list get new connectors with empty labels and
            // -1 numbers.
            var lgcOutputs = lgcElem.Outputs.Select(item => item.CzgTag).Cast<CZGOffMatrixOutput>().ToList();
            foreach (var newMatrixOutput in matrImoses.Where(offMatr => offMatr.IsFlex).Except(lgcOutputs))
            {
                var newOutput = lgcElem.AddOutput(string.Empty, -1, string.Empty, -1);
                newOutput.CzgTag = newMatrixOutput;
                LogInfo(string.Format(Resources.LogicView2_SyncFlexMatrixOutputs_Added_output_element_0___1_, Resources.FlexMatrixOutName, newMatrixOutput.Name));
            }
            // Connector properties are filled from the bound matrix outputs, which also covers the
            // newly added blank connectors.
            foreach (var connector in lgcElem.Outputs)
                UpdateLogicMatrixOutputFromCzgOffCircuit(connector, (CZGOffMatrixOutput)connector.CzgTag);
            lgcElem.RelocateConnectors();
            DeleteUnusedLines();
            // Lines are reattached to the element's connectors by matching labels after the
            // connector set has changed.
            LogicScheme.LinkConnectorsOfElementByLabels(lgcElem, null);
        }

        #endregion SyncFlexMatrixOutputs
    }
}
