/*
 * Keeps the outputs of the logic view's buffer blocks in step with the objects now in the scheme:
 * transmitter signals, switch controls, DSP and SSF state signals, discrete inputs and sensor
 * blocks. Most sync methods query Scheme.Search for the current object list, remove connectors
 * whose CzgTag is not in it, then add or update connectors for the rest. The tag on each
 * PrimConnector is what links an output to its scheme object. Output numbers come either from the
 * object's own index fields or from the highest number already present. The discrete-input
 * handlers react to element events and reset the shared Cleared flag.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;


#endregion

namespace Melrevio.CZGForms
{
    public partial class LogicView2: LogicViewForm
    {
        #region Private Properties

        /// <summary>
        /// Makes the transmitter-signal sync run at most once per form instance; nothing in this
        /// file sets it back to false.
        /// </summary>
        private bool TsCreated { get; set; }

        #endregion
        
        #region UPASK
        private void CreateTriggeringSignalsForTransmitterSignals(ReceptionChain buffer) {
            if (TsCreated) return;
            // Set before the work starts, so a repeated call returns at once even if this one
            // stops partway.
            TsCreated = true;


            List<UpaskTransmitterSignal> transmitterSignals =
                Scheme.Search.AllObjects<UpaskTransmitterSignal, UpaskTransmitterSignalList>();

            // Outputs whose tag is not a current transmitter signal are collected into a list
            // first, because removing them while reading buffer.Outputs would change the sequence
            // being enumerated.
            List<BlockConnector> removedOutputs =
                buffer.Outputs.Where(
                    output =>
                    !transmitterSignals.Contains(((PrimConnector)output).CzgTag)).ToList();

            if (removedOutputs.Any())
                removedOutputs.ForEach(buffer.RemoveOutput);

            // This loop only renames existing connectors after their signals and adds no outputs.
            foreach (UpaskTransmitterSignal transmitterSignal in transmitterSignals) {
                BlockConnector conn =
                    buffer.Outputs.FirstOrDefault(o => o.CzgTag == transmitterSignal);
                // Label, output number and InOutNumber are kept; only the name is replaced with
                // the signal's name.
                conn.UpdateProperties(conn.Label, conn.OutputNumber, transmitterSignal.Name, conn.InOutNumber, null);
                ((PrimConnector)conn).CzgTag = transmitterSignal;
            }
        }

        /// <summary>
        /// Each switch control owns LogicBufferOutCount consecutive outputs, numbered from its
        /// LogicBufferOutStartIndex.
        /// </summary>
        private void SynchronizeSwitchControlsItems(ReceptionChain buffer) {
            // The first pass removes every output whose tag is not a SwitchControlTag or whose
            // switch control is no longer in the scheme. Afterwards this buffer holds only
            // switch-control outputs.
            List<CzgSwitchControl> swDevs =
                Scheme.Search.AllObjects<CzgSwitchControl, CzgObjectList<CzgSwitchControl>>();
            // удаление коммутационных аппаратов
            List<BlockConnector> removedOutputs =
                buffer.Outputs.Where(
                    output =>
                        !(((PrimConnector) output).CzgTag is SwitchControlTag)
                        || !swDevs.Contains(((SwitchControlTag) ((PrimConnector) output).CzgTag).SwitchControl)
                    ).ToList();
            if (removedOutputs.Count != 0)
                removedOutputs.ForEach(buffer.RemoveOutput);
            
            // A deferred query: it is evaluated again against buffer.Outputs each time a switch
            // control below reads it, so it reflects outputs removed in earlier iterations.
            IEnumerable<SwitchControlTag> allTags = buffer.Outputs.Where(x => x.CzgTag is SwitchControlTag)
                                  .Select(x => (SwitchControlTag) ((PrimConnector) x).CzgTag);
            bool changed = removedOutputs.Count != 0;

            swDevs.ForEach(
                sw => {
                    // This switch's existing tags are sorted by SwCtrlOutIndex, so list position
                    // ind matches output index ind when the indices are contiguous.
                    List<SwitchControlTag> tags =
                        allTags.Where(x => x.SwitchControl == sw).OrderBy(x => x.SwCtrlOutIndex).ToList();
                    Enumerable.Range(0, sw.LogicBufferOutCount).ToList().ForEach(
                        ind => {
                            // Example: a count of 3 with two existing tags appends a new tag with
                            // index 2. The tag only gets a connector in the loop further down.
                            if (tags.Count <= ind) {
                                tags.Add(new SwitchControlTag(sw, ind));
                                changed = true;
                            }
                            // Each tag within the count is refreshed through Update before its
                            // Name is used for the connector.
                            tags[ind].Update();
                        }
                    );

                    // If the count has shrunk, for example five tags with a count of 3, the last
                    // two tags are dropped here and removedOuts deletes their connectors.
                    if (sw.LogicBufferOutCount < tags.Count)
                        tags.RemoveRange(sw.LogicBufferOutCount, tags.Count - sw.LogicBufferOutCount);

                    List<BlockConnector> removedOuts =
                        buffer.Outputs.Where(
                            x => x.CzgTag is SwitchControlTag
                                 && ((SwitchControlTag) x.CzgTag).SwitchControl == sw
                                 && !tags.Contains((SwitchControlTag) x.CzgTag)
                            ).ToList();
                    if (removedOuts.Any()) {
                        removedOuts.ForEach(buffer.RemoveOutput);
                        changed = true;
                    }

                    tags.ForEach(
                        tag => {
                            BlockConnector conn = buffer.Outputs.FirstOrDefault(
                                o => o.CzgTag == tag
                            );
                            // Example: start index 10 and tag index 2 give number 12. A new output
                            // uses it as both OutputNumber and InOutNumber.
                            int number = sw.LogicBufferOutStartIndex + tag.SwCtrlOutIndex;
                            // A new tag gets a fresh connector. An existing connector is
                            // renumbered and renamed but keeps its label and InOutNumber.
                            if (conn == null) {
                                ((PrimConnector) buffer.AddOutput(tag.OutName, number, tag.Name, number)).
                                    CzgTag = tag;
                            } else conn.UpdateProperties(conn.Label, number, tag.Name, conn.InOutNumber, null, true);
                        }
                    );
                }
            );
        }

	    #endregion

        
        #region Dsp
        /// <summary>
        /// Removes outputs whose DSP state signal has left the scheme, then appends an output for
        /// each signal that has none.
        /// </summary>
        private void CreatedStatesForDsps(ReceptionChain dspStatesBuffer) {
            List<CzgDspStateSignal> dspStatesList =
                Scheme.Search.AllObjects<CzgDspStateSignal, CzgDspStatesSignalList>();
            List<BlockConnector> removedOutputs =
                dspStatesBuffer.Outputs.Where(output => !dspStatesList.Contains(((PrimConnector) output).CzgTag))
                        .ToList();
            if (removedOutputs.Any()) {
                removedOutputs.ForEach(dspStatesBuffer.RemoveOutput);
            }
            // A signal counts as missing when no connector's tag refers to it.
            List<CzgDspStateSignal> addedStateSignals =
                dspStatesList.Where(
                    dspStateSignal =>
                    dspStatesBuffer.Outputs.FirstOrDefault(
                        output => ((PrimConnector) output).CzgTag == dspStateSignal) == null).ToList();

            foreach (CzgDspStateSignal dspStateSignal in addedStateSignals) {
                // The number is recomputed for each signal, so added outputs get consecutive
                // numbers: with a highest number of 7, the next two added get 8 and 9.
                int number = dspStatesBuffer.Outputs.Max(output => output.OutputNumber) + 1;
                ((PrimConnector) dspStatesBuffer.AddOutput(dspStateSignal.Name, 
                    number, 
                    dspStateSignal.Name, 
                    number)).CzgTag = dspStateSignal;
            }
        }
        #endregion
        
        #region SSF

        /// <summary>
        /// Does for SSF state signals the same removal and appending that CreatedStatesForDsps does
        /// for DSP signals.
        /// </summary>
        private void CreatedStatesForSsfs(ReceptionChain ssfStatesBuffer)
        {
            List<CzgSSFStateSignal> ssfStatesList =
                Scheme.Search.AllObjects<CzgSSFStateSignal, CzgSSFStatesSignalList>();
            List<BlockConnector> removedOutputs =
                ssfStatesBuffer.Outputs.Where(output => !ssfStatesList.Contains(((PrimConnector)output).CzgTag)).ToList();

            if (removedOutputs.Any())
                removedOutputs.ForEach(ssfStatesBuffer.RemoveOutput);

            List<CzgSSFStateSignal> addedSSFStates = ssfStatesList.Where(
                ssfStatesSignal =>
                    ssfStatesBuffer.Outputs.FirstOrDefault(
                        output => ((PrimConnector)output).CzgTag == ssfStatesSignal) == null).ToList();

            foreach (CzgSSFStateSignal ssfStateSignal in addedSSFStates)
            {
                // As with DSP signals, each added output takes the current maximum number plus
                // one.
                int number = ssfStatesBuffer.Outputs.Max(output => output.OutputNumber) + 1;
                ((PrimConnector) ssfStatesBuffer.AddOutput(ssfStateSignal.Name,
                    number,
                    ssfStateSignal.Name,
                    number)).CzgTag = ssfStateSignal;
            }
        }

        #endregion

        #region Protect

        private IEnumerable<ProtectElement> FindProtectObjects(ProtectElement protectElement)
        {
            yield break;
        }

        #endregion

        #region Блок дискретных входов
        /// <summary>
        /// A new input goes to the TS signals block only if it is used in SSFs, or to the rare
        /// outputs block only if it is rare. In both cases it is appended at the end. An input that
        /// already has a connector just passes its new name to it.
        /// </summary>
        private void CreateInputOrRareInput(CzgObjectEventArgs<CzgImos2> e, InputBlockDetectorElement ibBuffer) {
            CzgImos2 czgImos = e.Element;
            if (czgImos == null) return;
            if (ibBuffer != null) {
                BlockConnector conn =
                    ibBuffer.Outputs.FirstOrDefault(item => item.CzgTag == czgImos);
                if (conn == null) {
                    if (ibBuffer.Type == DiscretBlockType.TsSignalsBlock && czgImos.IsUsedInSsfs) {
                        // The second argument is false for rare inputs and true for all others.
                        ibBuffer.InsertOutput(ibBuffer.Outputs.Count, czgImos.Kind != CzgKind.Rare, czgImos);
                    }
                    else if (ibBuffer.Type == DiscretBlockType.RareOutputsBlock && e.Element.Kind == CzgKind.Rare) {
                        ibBuffer.InsertOutput(ibBuffer.Outputs.Count, true, czgImos);
                    }
                }
                else {
                    // The handler is detached while the connector name is set, so any
                    // NamePropertyChanged raised meanwhile does not reach
                    // OnElementPropertiesChanged.
                    e.Element.NamePropertyChanged -= OnElementPropertiesChanged;
                    conn.ConnectorName = e.Element.Name;
                    e.Element.NamePropertyChanged += OnElementPropertiesChanged;
                }
            }

            // Reached whenever the element is non-null, even if no output was added or ibBuffer is
            // null.
            Cleared = false;
        }


        /// <summary>
        /// Removes the connector tagged with the element if one exists; otherwise does nothing.
        /// </summary>
        private void RemoveInputOrRareInput(CzgObjectEventArgs<CzgImos2> e, InputBlockDetectorElement ibBuffer) {
            if (e.Element == null) return;
            if (ibBuffer != null) {
                BlockConnector conn =
                    ibBuffer.Outputs.FirstOrDefault(output => output.CzgTag == e.Element);
                if (conn != null) ibBuffer.RemoveOutput(conn);
            }
        }

        #region Block sensors
        /// <summary>
        /// Each sensor block gets two outputs at positions 2k and 2k+1, where k is its index in the
        /// scheme list. All outputs are then renumbered.
        /// </summary>
        private void CreateOutputsForInputSensorBlocks(InputBlockDetectorElement ibBuffer)
        {
            var blocks = Scheme.Search.AllObjects<CzgSensorBlock2, CzgObjectList<CzgSensorBlock2>>();
            // The buffer is left unchanged, including any outputs it already has, when it is not
            // the sensor block or the scheme has no sensor blocks.
            if (ibBuffer.Type != DiscretBlockType.BlockSensorsBlock || !blocks.Any())
                return;

            IEnumerable<BlockConnector> removedOutputs =
                ibBuffer.Outputs.Where(conn => !blocks.Contains(((PrimConnector)conn).CzgTag));
            // The candidates are materialized with ToList before removal, because removing an
            // output changes Outputs.
            removedOutputs.ToList().ForEach(c => ibBuffer.RemoveOutput(c));

            foreach (var blk in blocks.Where(blk => !ibBuffer.Outputs.Select(conn => conn.CzgTag).Contains(blk)))
            {
                // Example: the block at index 2 gets outputs at positions 4 and 5, with
                // InOutNumber 5 and 6.
                int currentInd = blocks.IndexOf(blk) * 2;
                BlockConnector czgFreqOut = ibBuffer.InsertOutput(currentInd, false, null);
                ((PrimConnector)czgFreqOut).CzgTag = blk;
                czgFreqOut.BitNumber = currentInd;
                czgFreqOut.InOutNumber = currentInd + 1;
                czgFreqOut.InOutName = blk.Name + "_rare";
                ((PrimConnector) czgFreqOut).ConnectorType = ConnectorType.ExclusivelyPropertiesConnector;
                ((PrimConnector)czgFreqOut).SignalType = SchemeSignalType.@bool;
                ((PrimConnector) czgFreqOut).NotUsedInCompile = true;

                // The second output goes directly after the first. Both are bool, properties-only
                // connectors excluded from compile.
                currentInd++;
                BlockConnector czgRareOut = ibBuffer.InsertOutput(currentInd, true, null);
                ((PrimConnector)czgRareOut).CzgTag = blk;
                czgRareOut.BitNumber = currentInd;
                czgRareOut.InOutNumber = currentInd + 1;
                czgRareOut.InOutName = blk.Name + "_freq";
                ((PrimConnector) czgRareOut).ConnectorType = ConnectorType.ExclusivelyPropertiesConnector;
                ((PrimConnector)czgRareOut).SignalType = SchemeSignalType.@bool; 
                ((PrimConnector) czgRareOut).NotUsedInCompile = true;
            }
            var outputs1 = ibBuffer.Outputs.Where(x => !(((PrimConnector)x).CzgTag is CzgImos2));
            var outputs2 = ibBuffer.Outputs.Where(x => ((PrimConnector)x).CzgTag is CzgImos2);
            // Outputs not tagged with a CzgImos2 are placed first. Union keeps the order of first
            // appearance and drops repeats.
            var outputs = outputs1.Union(outputs2).ToList();
            // The final pass numbers the outputs densely, BitNumber 0..n-1 and InOutNumber 1..n,
            // overwriting the values set above.
            for(int i = 0; i < outputs.Count; i++) {
                outputs[i].BitNumber = i;
                outputs[i].InOutNumber = i + 1;
            }
        }
        #endregion
        #endregion
    }
}
