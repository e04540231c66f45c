/*
 * Keeps two reception-chain buffers in the logic scheme in step with the DSP and SSF state signals
 * marked UseInLogic in the configuration, creating, reshaping, relabelling or deleting each buffer
 * as needed. The two sync methods run the same steps over different lists. The command overrides
 * keep the configuration's LogicElements list in step when scheme elements are added or removed.
 * OnElementPropertiesChanged passes an edited scheme element's properties back to its linked CZG
 * model object, choosing the update routine by element type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using LogicEditor;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;
using CzgPulseGenerator = Melrevio.CZGLib.CZG2.Logic.PulseGenerator;
using CzgChRom = Melrevio.CZGLib.CZG2.Logic.ChRom;
using CzgTrigger = Melrevio.CZGLib.CZG2.Logic.Trigger;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        private void SyncDspStatesBuffer()
        {
            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.2") return;
            var isChanged = false;
            // Only the first DspStates chain found is synchronised; any further chain of that kind
            // is left as it is.
            var dspStatesBuffer = ((LogicScheme)LogicScheme).Elements.OfType<ReceptionChain>().FirstOrDefault(item =>
                item.ReceptionChainElement == ReceptionChainElementType.DspStates);

            //Если для логики не задано ни одного сигнала, удаляем буфер
            var dspStatesList = CZGConfig.DspStates.Where(x => x.UseInLogic).ToList();
            // With no signals in use, the buffer is deleted and the method returns before any
            // reshaping below.
            if (dspStatesList.IsEmpty())
            {
                if (dspStatesBuffer != null)
                {
                    DeleteElement(dspStatesBuffer);
                    SchemeChanged = true;
                }
                return;
            }

            //создаём буфер если его нет
            if (dspStatesBuffer == null)
            {
                // One ImosDividerHeight row per signal at a width of 200, so three signals give a
                // height of three rows.
                var newBufferSize = new Size(200, Features.ImosDividerHeight * dspStatesList.Count);
                dspStatesBuffer = new ReceptionChain(new Point(50, 50), newBufferSize, true)
                {
                    ReceptionChainElement = ReceptionChainElementType.DspStates,
                    Name = Resources.LogicView2_SyncDspStatesBuffer_EventsFP
                };

                // The buffer is added at (50,50) first, then pushed down to a free spot among the
                // non-flex elements.
                AddElement(dspStatesBuffer, false);
                isChanged = true;
                MoveElementDownToFreePosition(dspStatesBuffer,
                    ((LogicScheme)LogicScheme).Elements.Where(element => !((LogicSchemeObject)element).IsFlex), true);
            }

            // The name is reassigned on every call, not only when the buffer is created.
            dspStatesBuffer.Name = Resources.LogicView2_SyncDspStatesBuffer_EventsFP;
            // A positive diff means there are more outputs than signals, a negative one means
            // fewer. When the counts match, no outputs are added or removed, and the loop below
            // only re-tags and relabels them by position.
            var diff = dspStatesBuffer.Outputs.Count - dspStatesList.Count;
            if (diff != 0)
            {
                //удаляем выходы которые ведут на несущеcтвующие сигналы
                var outputsToRemove = dspStatesBuffer.Outputs
                    .Where(output => !dspStatesList.Contains<object>(output.CzgTag)).ToList();
                foreach (var output in outputsToRemove)
                {
                    if (output == null) continue;
                    // The wire on an output is deleted before the output itself, so no line is
                    // left pointing at a removed connector.
                    if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                    dspStatesBuffer.RemoveOutput(output);
                    isChanged = true;
                }

                if (dspStatesBuffer.Outputs.Count < dspStatesList.Count)
                {//вставляем выходы по месту
                    // These are signals with no tagged output. Each is inserted at its index in
                    // the filtered list. For example, with signals [A,B,C] and outputs [A,C], B is
                    // missing and a new output goes in at index 1. It gets tag B in the loop
                    // below.
                    var outputsToInsert = dspStatesList.Where(dspStateSignal =>
                        dspStatesBuffer.Outputs.FirstOrDefault(output => output.CzgTag == dspStateSignal)
                        == null).ToList();
                    foreach (var dspStateSignal in outputsToInsert)
                    {
                        dspStatesBuffer.InsertOutput(dspStatesList.IndexOf(dspStateSignal), true);
                        isChanged = true;
                    }
                }

                // Trims outputs from the end until the output count equals the signal count.
                while (dspStatesList.Count < dspStatesBuffer.Outputs.Count)
                {
                    var outputToRemove = dspStatesBuffer.Outputs.Last();
                    if (outputToRemove == null) continue;
                    if (outputToRemove.ConnectedLine != null) DeleteElement(outputToRemove.ConnectedLine);
                    dspStatesBuffer.RemoveOutput(outputToRemove);
                    isChanged = true;
                }
            }

            //обновляем выходы в соответствии с сигналами DSP
            for (var i = 0; i < dspStatesList.Count; i++)
            {
                // The number passed is the signal's index in the full DspStates list, not in the
                // filtered one. If DspStates is [X, Y] and only Y is used, output 0 gets number 1.
                // The label and InOutNumber of the output are kept.
                dspStatesBuffer.Outputs[i].UpdateProperties(dspStatesBuffer.Outputs[i].Label,
                    CZGConfig.DspStates.IndexOf(dspStatesList[i]),
                    dspStatesList[i].Name, dspStatesBuffer.Outputs[i].InOutNumber, null, true);
                // The tag is set so the next sync can match this output to its signal by identity.
                dspStatesBuffer.Outputs[i].CzgTag = dspStatesList[i];
            }

            //Размер буфера
            dspStatesBuffer.Word = 0;
            // When outputs were dropped, the height shrinks in proportion, using integer division.
            // For example, a height of 100 with 5 old outputs and 3 signals gives diff 2 and
            // removes 100*2/5 = 40, leaving 60. Otherwise the height only grows, up to one row per
            // signal.
            if (diff > 0)
                dspStatesBuffer.Height -=
                    dspStatesBuffer.Height * diff / (dspStatesList.Count + diff);
            else if (dspStatesBuffer.Height < Features.ImosDividerHeight * dspStatesList.Count)
                dspStatesBuffer.Height = Features.ImosDividerHeight * dspStatesList.Count;

            // Connectors are placed again after the height change, and only then linked by label.
            dspStatesBuffer.RelocateConnectors();
            ((LogicScheme)LogicScheme).LinkConnectorsOfElementByLabels(dspStatesBuffer);
            // Renaming, re-tagging or resizing alone does not mark the scheme as changed.
            if (isChanged) SchemeChanged = true;
        }

        private void SyncSsfStatesBuffer()
        {
            // Same steps as SyncDspStatesBuffer, applied to the SSF state list and the SsfStates
            // chain.
            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.2") return;
            var isChanged = false;
            var ssfStatesBuffer = ((LogicScheme)LogicScheme).Elements.OfType<ReceptionChain>().FirstOrDefault(item =>
                item.ReceptionChainElement == ReceptionChainElementType.SsfStates);

            //Если для логики не задано ни одного сигнала, удаляем буфер
            var ssfStatesList = CZGConfig.SSFStates.Where(x => x.UseInLogic).ToList();
            if (ssfStatesList.IsEmpty())
            {
                if (ssfStatesBuffer != null)
                {
                    DeleteElement(ssfStatesBuffer);
                    SchemeChanged = true;
                }

                return;
            }

            //создаём буфер если его нет
            if (ssfStatesBuffer == null)
            {
                // One row per used SSF signal, matching the DSP buffer's layout.
                var newBufferSize = new Size(200, Features.ImosDividerHeight * ssfStatesList.Count);
                ssfStatesBuffer = new ReceptionChain(new Point(50, 50), newBufferSize, true)
                {
                    ReceptionChainElement = ReceptionChainElementType.SsfStates,
                    Name = Resources.LogicView2_SyncSsfStatesBuffer_EventsCP
                };

                AddElement(ssfStatesBuffer, false);
                isChanged = true;
                MoveElementDownToFreePosition(ssfStatesBuffer, ((LogicScheme)LogicScheme).Elements.Where(element => !((LogicSchemeObject)element).IsFlex),
                    true);
            }

            ssfStatesBuffer.Name = Resources.LogicView2_SyncSsfStatesBuffer_EventsCP;
            var diff = ssfStatesBuffer.Outputs.Count - ssfStatesList.Count;
            if (diff != 0)
            {
                //удаляем выходы которые ведут на несущеcтвующие сигналы
                var outputsToRemove = ssfStatesBuffer.Outputs
                    .Where(output => !ssfStatesList.Contains<object>(output.CzgTag)).ToList();
                foreach (var output in outputsToRemove)
                {
                    if (output == null) continue;
                    if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                    ssfStatesBuffer.RemoveOutput(output);
                    isChanged = true;
                }

                if (ssfStatesBuffer.Outputs.Count < ssfStatesList.Count)
                {//вставляем выходы по месту
                    var outputsToInsert = ssfStatesList.Where(ssfStateSignal =>
                            ssfStatesBuffer.Outputs.FirstOrDefault(output => output.CzgTag == ssfStateSignal)
                            == null)
                        .ToList();
                    foreach (var ssfStateSignal in outputsToInsert)
                    {
                        // Inserting in list order keeps each new output at its signal's position.
                        ssfStatesBuffer.InsertOutput(ssfStatesList.IndexOf(ssfStateSignal), true);
                        isChanged = true;
                    }
                }

                while (ssfStatesList.Count < ssfStatesBuffer.Outputs.Count)
                {
                    var outputToRemove = ssfStatesBuffer.Outputs.Last();
                    if (outputToRemove == null) continue;
                    if (outputToRemove.ConnectedLine != null) DeleteElement(outputToRemove.ConnectedLine);
                    ssfStatesBuffer.RemoveOutput(outputToRemove);
                    isChanged = true;
                }
            }

            //обновляем выходы в соответствии с сигналами ССФ
            for (var i = 0; i < ssfStatesList.Count; i++)
            {
                // The index is taken from the full SSFStates list, so unused signals still count
                // toward the number.
                ssfStatesBuffer.Outputs[i].UpdateProperties(ssfStatesBuffer.Outputs[i].Label,
                    CZGConfig.SSFStates.IndexOf(ssfStatesList[i]),
                    ssfStatesList[i].Name, ssfStatesBuffer.Outputs[i].InOutNumber, null, true);
                ssfStatesBuffer.Outputs[i].CzgTag = ssfStatesList[i];
            }

            //Размер буфера
            ssfStatesBuffer.Word = 0;
            // Same proportional shrink or minimum-height growth as the DSP buffer.
            if (diff > 0)
                ssfStatesBuffer.Height -=
                    ssfStatesBuffer.Height * diff / (ssfStatesList.Count + diff);
            else if (ssfStatesBuffer.Height < Features.ImosDividerHeight * ssfStatesList.Count)
                ssfStatesBuffer.Height = Features.ImosDividerHeight * ssfStatesList.Count;

            ssfStatesBuffer.RelocateConnectors();
            ((LogicScheme)LogicScheme).LinkConnectorsOfElementByLabels(ssfStatesBuffer);
            // The scheme is flagged only when the buffer was created or outputs were added or
            // removed.
            if (isChanged) SchemeChanged = true;
        }

        protected override void AddElementsIntoLogicSchemeCommand_Executing(IList<LogicSchemeElement> addingElements)
        {
            try
            {
                // The finally block makes sure EndBatchChanging runs even if the base add or the
                // config update throws.
                LogicElements.BeginBatchChanging();
                base.AddElementsIntoLogicSchemeCommand_Executing(addingElements);
                // New scheme elements are registered in the configuration after the base command
                // has added them.
                AddDynamicLogicElementsToConfig(addingElements, "");
            }
            finally
            {
                LogicElements.EndBatchChanging();
            }
        }

        /// <summary>
        /// The CZG objects are gathered before the base removal runs, then split by IsFlex.
        /// Non-flex objects are taken out of LogicElements. Flex objects stay in the list and are
        /// only marked unused.
        /// </summary>
        protected override void RemoveSelectedElementsCommand_Executing(IList<LogicSchemeElement> removingElements)
        {
            //перед удалением
            var removingCzgLogicalElements = removingElements.OfType<LogicalElement>().Select(item => item.CzgLogicalElement).Where(item => item != null).ToList();
            var notFlexRemovingCzgLogicalElements = removingCzgLogicalElements.Where(elem => !elem.IsFlex).ToList();
            var flexRemovingCzgLogicalElements = removingCzgLogicalElements.Where(elem => elem.IsFlex).ToList();

            base.RemoveSelectedElementsCommand_Executing(removingElements);

            //после удаления
            LogicElements.BeginBatchChanging();
            // A removed user element takes its whole subscheme with it. All its nested logical
            // elements are found and handled with the same flex / non-flex split.
            foreach (var subschemeElement in removingElements.OfType<UserLogicalElement>())
            {
                //элементы схем
                var subSchemeCzgElements = GetAllElementsOfType<LogicalElement>(((LogicScheme)subschemeElement.Subscheme).Elements)
                    .Select(item => item.CzgLogicalElement).Where(item => item != null).ToList();
                var notFlexElements = subSchemeCzgElements.Where(elem => !elem.IsFlex).ToList();
                var flexElements = subSchemeCzgElements.Where(elem => elem.IsFlex).ToList();
                // Flex objects are released by clearing IsUseInFlexLogic instead of being removed.
                flexElements.ForEach(flexElem => flexElem.IsUseInFlexLogic = false); //переобъявить flex
                LogicElements.RemoveAll(notFlexElements.Contains);
            }

            flexRemovingCzgLogicalElements.ForEach(flexElem => flexElem.IsUseInFlexLogic = false); //переобъявить flex

            // Removal matches by Contains on the list captured before the base call.
            LogicElements.RemoveAll(notFlexRemovingCzgLogicalElements.Contains);
            LogicElements.EndBatchChanging();
            // After the flex flags are cleared, the flex library view, if open, is refreshed with
            // the current trigger counts.
            _flexLogicLibraryForm?.UpdateView(GetFlexRTriggersCount(), GetFlexFTriggersCount());
        }

        /// <summary>
        /// Returns null if the document, host application or library form is missing.
        /// </summary>
        protected override LogicLibraryControl GetLogicLibraryControl() =>
            CzgDocument?.HostApplication?.LogicLibraryForm?.LogicLibraryControl;

        public override void OnElementPropertiesChanged(LogicSchemeObject element)
        {
            // The base handling runs first. The CZG update is skipped for non-logical elements or
            // when no configuration is loaded.
            base.OnElementPropertiesChanged(element);
            if (!(element is LogicalElement logicalElement) || CZGConfig == null) return;
            var czgLogicalElement = logicalElement.CzgLogicalElement;
            // Cases are tested from top to bottom, so an element that matches several patterns is
            // handled only by the first one.
            switch (element)
            {
                case DTElement dt:
                    UpdateCzgDTFromLogicDT(czgLogicalElement, dt);
                    break;
                case MonostableConstantBase monostableConstant:
                    UpdateCZGTMOFromLogicTMO(czgLogicalElement, monostableConstant);
                    break;
                case ProgramLining programLining:
                    UpdateCZGProgramLiningFromLogicProgramLining(czgLogicalElement, programLining);
                    break;
                case CounterElement counter:
                    UpdateCZGCounterFromLogicCounter(czgLogicalElement, counter);
                    break;
                case ReceptionChain chain:
                {
                    // Only matrix-output chains update the CZG model. Other chain kinds, including
                    // the state buffers above, fall through.
                    if (chain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput)
                    {
                        UpdateCZGMatrixOutputsFromLogicOne(chain);
                    }
                    else if (chain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput)
                    {
                        UpdateCZGFlexMatrixOutputsFromLogicOne(chain);
                    }

                    break;
                }
                case PulseGenerator pulseGenerator:
                    // The linked CZG object must be a PulseGenerator, otherwise the cast throws.
                    UpdateCzgPulseGeneratorFromLogicOne((CzgPulseGenerator)czgLogicalElement, pulseGenerator);
                    break;
                case ChRom chRom:
                    // The linked CZG object must be a ChRom, otherwise the cast throws.
                    UpdateCzgChRomFromLogicOne((CzgChRom)czgLogicalElement, chRom);
                    break;
                case FunctionalBlockElement functionalBlockElement:
                    // The CZG side here is the element's own FunctionalBlock, not the linked CZG
                    // logical element.
                    UpdateCzgFunctionalBlockFromLogicOne(functionalBlockElement.FunctionalBlock,
                        functionalBlockElement);
                    break;
                case BaseOutImpulseTrigger baseOutImpulseTrigger:
                    // If the linked CZG object is not a trigger, nothing is updated.
                    if (czgLogicalElement is CzgTrigger trigger)
                    {
                        UpdateCzgTriggerFromLogicOne(trigger, baseOutImpulseTrigger);
                    }

                    break;
            }
        }
    }
}
