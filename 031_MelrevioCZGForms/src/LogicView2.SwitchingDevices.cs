/*
 * Keeps four service elements of the logic scheme in step with the device configuration: a
 * switching-devices output buffer, a fault-location buffer, an SMV inputs buffer and an SV
 * diagnostic buffer. The Sync methods look up their element in LogicScheme.Elements by type or
 * ReceptionChainElement kind, delete it when CZGConfig has nothing for it, and otherwise create it
 * (moving it to a free spot) and refresh its outputs. They then link its connectors by labels, and
 * most of them raise SchemeChanged when the scheme was edited. The Add, Delete and Update SV
 * methods only forward to an existing SMV inputs element, so SyncSmvInputPropertiesBuffer must
 * have created it first.
 */
using System;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.SV;
using System.Drawing;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        #region БУФЕР ПЕРЕКЛЮЧАЮЩИХ УСТРОЙСТВ

        /// <summary>
        /// Makes sure there is at most one switching-devices buffer, with one output per
        /// LogicBufferOutCount slot of every IEC 61850 switch control, laid out in the order of the
        /// controls and their out indices.
        /// </summary>
        public void SyncSwitchingDevicesBuffer()
        {
            var allElements = LogicScheme.Elements.OfType<ReceptionChain>().ToList();
            var elements = allElements.Where(item => item.ReceptionChainElement == ReceptionChainElementType.SwitchingDevices).ToList();

            var changed = false;
            // Protocol is used as a 1-based index into ProgramProtocols, and only controls whose
            // originator protocol is IEC 61850 take part.
            var swDevs = CZGConfig.SwitchControls.Where(x => CZGConfig.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850).ToList();

            if (CZGConfig.Versions[CZGVersionType.Передаточный] < (CZGVersion)"4.5.0.9" || !swDevs.Any())
            {
                elements.ForEach(DeleteElement);
                if (elements.Any())
                {
                    RecomputeBoundsUsedByLogicSchemeElements();
                    SchemeChanged = true;
                }
                return;
            }

            // The first buffer is kept and any duplicates are deleted; with no buffer, the Except
            // call removes nothing.
            var buffer = elements.FirstOrDefault();
            elements.Except(new[] { buffer }).ToList().ForEach(DeleteElement);

            // Target output count, e.g. two controls with 3 and 5 outputs give 8, which sets a new
            // buffer's height to 8 divider heights.
            var swBufferOutCount = swDevs.Sum(x => x.LogicBufferOutCount);

            var changeSize = false;
            if (swDevs.Any() && buffer == null)
            {
                var size = new Size(400, Features.ImosDividerHeight*swBufferOutCount);
                buffer = new ReceptionChain(new Point(50, 50), size, true)
                             {
                                 ReceptionChainElement =
                                     ReceptionChainElementType.SwitchingDevices
                             };
                AddElement(buffer, false);
                // changeSize marks the buffer as newly created, so only it is moved to a free
                // position further down.
                changed = changeSize = true;
            }

            if (buffer == null)
                return;

            // Taken before any output is removed; a positive value is the surplus of outputs used
            // later to shrink the height.
            var delta = buffer.Outputs.Count - swBufferOutCount;
            buffer.Name = Melrevio.CZGForms.Properties.Resources.LogicView2_SwitchingDevices;
            // Drops outputs that carry no SwitchControlTag or belong to a control that is no
            // longer configured, deleting their connected line first.
            var toDelete = buffer.Outputs.Where(output => !(output.CzgTag is SwitchControlTag) || !swDevs.Contains(((SwitchControlTag)output.CzgTag).SwitchControl)).ToList();
            foreach (var output in toDelete)
            {
                if (output.ConnectedLine != null)
                    DeleteElement(output.ConnectedLine);
                buffer.RemoveOutput(output);
                changed = true;
            }

            var allTags = buffer.Outputs.Select(x => x.CzgTag).OfType<SwitchControlTag>();
            swDevs.ForEach(sw =>
                {
                    // The existing tags of this control are sorted by out index, then padded with
                    // new tags until tags[ind] exists for every slot from 0 to
                    // LogicBufferOutCount-1; every tag is refreshed with Update.
                    var tags = allTags.Where(x => x.SwitchControl == sw).OrderBy(x => x.SwCtrlOutIndex).ToList();

                    Enumerable.Range(0, sw.LogicBufferOutCount).ToList().ForEach(ind =>
                    {
                        if (tags.Count <= ind)
                        {
                            tags.Add(new SwitchControlTag(sw, ind));
                            changed = true;
                        }
                        tags[ind].Update();
                    });

                    // Tags past the control's current count are dropped, and the outputs still
                    // holding those tags are removed below.
                    if (sw.LogicBufferOutCount < tags.Count)
                        tags.RemoveRange(sw.LogicBufferOutCount, tags.Count - sw.LogicBufferOutCount);

                    var toDelete2 =
                        buffer.Outputs.Where(x => x.CzgTag is SwitchControlTag && ((SwitchControlTag)x.CzgTag).SwitchControl == sw && !tags.Contains((SwitchControlTag)x.CzgTag)).ToList();
                    if (toDelete2.Any())
                    {
                        toDelete2.ForEach(buffer.RemoveOutput);
                        changed = true;
                    }

                    tags.ForEach(tag =>
                    {
                        var output = buffer.Outputs.FirstOrDefault(o => o.CzgTag == tag);
                        // Output number is the control's start index plus the tag's out index,
                        // e.g. start 16 and index 2 give 18. New outputs get this number directly,
                        // while existing ones keep their label and InOutNumber.
                        var word = sw.LogicBufferOutStartIndex + tag.SwCtrlOutIndex;

                        if (output == null)
                            buffer.AddOutput(tag.OutName, word, tag.Name, word).CzgTag = tag;
                        else
                            output.UpdateProperties(output.Label, word, tag.Name, output.InOutNumber);
                    });
                });

            // Shrinks the height in proportion to the removed outputs, e.g. 10 outputs at height
            // 300 with delta 2 give 300 - 300*2/10 = 240; otherwise it only grows to fit the
            // target count.
            if (delta > 0)
                buffer.Height -= buffer.Height * delta / (buffer.Outputs.Count + delta);
            else if (buffer.Height < Features.ImosDividerHeight * swBufferOutCount)
                buffer.Height = Features.ImosDividerHeight * swBufferOutCount;

            if (changeSize)
                MoveElementDownToFreePosition(buffer, LogicScheme.Elements.Where(element => !element.IsFlex));
            // Connectors are placed before label linking so links attach to the final output
            // positions.
            buffer.RelocateConnectors();
            LogicScheme.LinkConnectorsOfElementByLabels(buffer);

            if (changed)
                SchemeChanged = true;

            // Bounds are recomputed on every call, even when nothing changed.
            RecomputeBoundsUsedByLogicSchemeElements();
        }

        #endregion

        /// <summary>
        /// Keeps the fault-location buffer with one output per configured line, named from the
        /// matrix; it does nothing when OMP is not supported.
        /// </summary>
        public void SyncSignalsRasOmp()
        {
            if (!CZGConfig.OMPSupported())
                return;

            var parametersLines = CZGConfig.WaveFaultLocationParameters.ParametersLines;

            var bufferAli = LogicScheme.Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.FaultLocationBlock);
            var hasParametersLines = CZGConfig.WaveFaultLocationParameters.ParametersLines.Count > 0;

            var changed = false;

            // The buffer is shown only when visible OMP is supported, lines exist and the client
            // is RAS; otherwise an existing buffer is deleted and the method returns.
            if (CZGConfig.VisibleOMPSupported() && hasParametersLines && CZGConfig.Client.IsRAS)
            {
                if (bufferAli == null)
                {
                    var size = new Size(200, Features.ImosDividerHeight * parametersLines.Count);
                    bufferAli = new ReceptionChain(new Point(500, 50), size, true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.FaultLocationBlock,
                        Name = Melrevio.Common.Properties.Resources.LogicView2_FaultLocation
                    };

                    AddElement(bufferAli, false);
                    this.MoveElementDownToFreePosition(bufferAli, LogicScheme.Elements.Where(element => !element.IsFlex));
                }
            }
            else if (bufferAli != null || !hasParametersLines)
            {
                DeleteElement(bufferAli);
                return;
            }

            if (bufferAli != null)
            {
                bufferAli.Word = 0;

                // Outputs are trimmed from the end and padded with blank ones until their count
                // equals the number of lines, so index i always stands for line i.
                while (bufferAli.Outputs.Count > parametersLines.Count)
                    bufferAli.RemoveOutput(bufferAli.Outputs[bufferAli.Outputs.Count - 1]);

                while (bufferAli.Outputs.Count < parametersLines.Count)
                    bufferAli.AddOutput(string.Empty, -1, string.Empty, -1);

                for (var index = 0; index <= bufferAli.Outputs.Count - 1; index++)
                {
                    var output = bufferAli.Outputs[index];

                    var name = CZGConfig.Matrix.ImosList.FirstOrDefault
                        (x => x.DiscreteSignal is CzgWaveFaultLinesSignal && ((CzgWaveFaultLinesSignal)x.DiscreteSignal).LineIndex == index)?.Name ?? string.Format(Melrevio.Common.Properties.Resources.WaveFaultLocationBlock_ReceptCircuit_WorkLine, index + 1);
                         
                    output.Name = name;

                    // Label and name both take the line name, and both numbers take the line
                    // index.
                    output.UpdateProperties(name, index, name, index);
                }

                bufferAli.RelocateConnectors();

                LogicScheme.LinkConnectorsOfElementByLabels(bufferAli);
            }
        }

        #region КОЛЛЕКТОР ВЫХОДОВ SMVIN

        public void SyncSmvInputPropertiesBuffer(bool afterLoading = false)
        {
            if (CZGConfig.Versions[CZGVersionType.Передаточный] < (CZGVersion)"4.5.0.2")
                return;

            var changed = false;
            var smvBuffer = LogicScheme.Elements.OfType<SmvInputsElement>().FirstOrDefault();
            var allBlocks = CZGConfig.BlockList.GetBlocksOfType(LzgBlockType2.SmvInput)
                                              .Where(block => block is CzgSvBlock)
                                              .Cast<CzgSvBlock>().ToList();

            if (allBlocks.Count == 0)
            {
                if (smvBuffer != null)
                {
                    DeleteElement(smvBuffer);
                    SchemeChanged = true;
                }
                return;
            }

            var cpSmv = CZGConfig.IsCpSvVersion();
            if (smvBuffer == null)
            {
                // Height allows 16 rows per block, e.g. 3 blocks give 48 divider heights.
                var size = new Size(CzgFeaturesSv.DefaultSizeBoxSv, Features.ImosDividerHeight * (allBlocks.Count << 4));
                smvBuffer = new SmvInputsElement(null, new Point(50, 50), size, !cpSmv) { Name = Melrevio.CZGForms.Properties.Resources.LogicView2_SyncSmvInputPropertiesBuffer_Буфер_свойств_блоков_SMV };
                AddElement(smvBuffer, false);
                changed = true;

                this.MoveElementDownToFreePosition(smvBuffer, LogicScheme.Elements.Where(element => !element.IsFlex));
            }

            // In CP SV mode the element receives every block; otherwise it is bound only to the
            // first block.
            if (cpSmv)
                smvBuffer.SmvAllBlocks = allBlocks;
            else
                smvBuffer.SmvBlock = allBlocks.First();
            // After loading a scheme, outputs are generated before connectors are linked by
            // labels.
            if (afterLoading)
                smvBuffer.AddOutputs();
            LogicScheme.LinkConnectorsOfElementByLabels(smvBuffer);
            RecomputeBoundsUsedByLogicSchemeElements();

            if (changed)
                SchemeChanged = true;
        }

        /// <summary>
        /// Skipped for Melrevio00 configurations; throws when no SMV inputs element exists in the
        /// scheme.
        /// </summary>
        public void AddSvOutPropertiesBuffer()
        {
            if (CZGConfig.IsMelrevio00())
                return;
            
            var smvBuffer = LogicScheme.Elements.OfType<SmvInputsElement>().FirstOrDefault();
            if (smvBuffer == null)
                throw new NullReferenceException("smvBuffer");

            smvBuffer.AddOutputs();
        }

        /// <summary>
        /// Same precondition as AddSvOutPropertiesBuffer; removes the element's outputs.
        /// </summary>
        public void DeleteSvOutPropertiesBuffer()
        {
            if (CZGConfig.IsMelrevio00())
                return;
            
            var smvBuffer = LogicScheme.Elements.OfType<SmvInputsElement>().FirstOrDefault();
            if (smvBuffer == null)
                throw new NullReferenceException("smvBuffer");

            smvBuffer.DeleteOutputs();
        }

        /// <summary>
        /// Same precondition as AddSvOutPropertiesBuffer; refreshes the element's outputs.
        /// </summary>
        public void UpdateSvOutPropertiesBuffer()
        {
            if (CZGConfig.IsMelrevio00())
                return;
            
            var smvBuffer = LogicScheme.Elements.OfType<SmvInputsElement>().FirstOrDefault();
            if (smvBuffer == null)
                throw new NullReferenceException("smvBuffer");

            smvBuffer.UpdateOutputs();
        }

        #endregion

        #region БУФЕР ДИАГНОСТИКИ SV

        /// <summary>
        /// Creates, removes or rebinds the SV diagnostic element for the CpuSV blocks, with no
        /// version check.
        /// </summary>
        public void SyncCpuSvInputPropertiesBuffer()
        {
            var changed = false;
            var cpuSvBuffer = LogicScheme.Elements.OfType<CpuSvInputsElement>().FirstOrDefault();
            var cpuSvBlocks = CZGConfig.BlockList.GetBlocksOfType(LzgBlockType2.CpuSV)
                                              .OfType<CzgCpuSvBlock>().ToList();

            if (cpuSvBlocks.Count == 0)
            {
                if (cpuSvBuffer != null)
                {
                    DeleteElement(cpuSvBuffer);
                    SchemeChanged = true;
                }
                return;
            }

            if (cpuSvBuffer == null)
            {
                // Sized for 16 rows per block across all blocks, e.g. 2 blocks give 32 divider
                // heights.
                var size = new Size(220, Features.ImosDividerHeight * (cpuSvBlocks.Count << 4));
                cpuSvBuffer = new CpuSvInputsElement(null, new Point(50, 50), size) { Name = Melrevio.CZGForms.Properties.Resources.LogicView2_SVDiagnosticBuffer };
                AddElement(cpuSvBuffer, false);
                changed = true;

                this.MoveElementDownToFreePosition(cpuSvBuffer, LogicScheme.Elements.Where(element => !element.IsFlex));
            }

            // Only the first block is bound, and the name is reapplied on every call, even for an
            // existing element.
            cpuSvBuffer.CpuSvBlock = cpuSvBlocks.First();
            cpuSvBuffer.Name = Melrevio.CZGForms.Properties.Resources.LogicView2_SVDiagnosticBuffer;
            LogicScheme.LinkConnectorsOfElementByLabels(cpuSvBuffer);

            if (changed)
                SchemeChanged = true;
        }

        #endregion
    }
}
