/*
 * Brings four ReceptionChain elements of the logic scheme into line with the transceiver
 * configuration: receiver states, transmitter states, received services and transmitted services.
 * Elements for a side that the UPASK settings lack are deleted. For each side that is present, the
 * element is found or created, then its outputs are removed, inserted or trimmed to match the
 * signal list. Each output is then retagged and relabeled, the element is resized, and its
 * connectors are relinked by label. A shared flag records whether any element, output or line was
 * added or removed, and it sets SchemeChanged at the end.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.UPASK;
using System;
using System.Globalization;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        public void SyncTrancieverBuffer()
        {
            
            // When the configured LZG version compares below this threshold, the method returns
            // before doing anything, so not even the deletions for disabled sides run.
            if (CZGConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.LZG] < "4.5.0.9") return;         
            // Set only when an element or output is added or removed; relabeling and retagging
            // existing outputs leave it false.
            bool result = false;
            // Each query is materialized with ToList before any DeleteElement call, so removing
            // elements later does not change a sequence that is still being enumerated. Only the
            // first element of each kind is synchronized below.
            var recieverBuffer = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.RecieverStates).ToList();
            var transmittedBuffer = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.TransmitterStates).ToList();
            var receivedServicesBuffer = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.ReceivedServices).ToList();
            var TransmittedServicesBuffer = LogicScheme.Elements.OfType<ReceptionChain>().Where(item => item.ReceptionChainElement == ReceptionChainElementType.TransmittedServices).ToList();
            
            var transceiver = CZGConfig.BlockList.TransceiverBlock;
            bool hasRecieverBufferData = CZGConfig.UpaskSettings.HasReceiver;
            bool hasTransmittedBufferData = CZGConfig.UpaskSettings.HasTransmitter;

            // Deletion runs before the transceiver null check, so a disabled side is cleaned up
            // even when there is no transceiver block.
            if (!hasRecieverBufferData)
            {
                recieverBuffer.ForEach(DeleteElement);
                receivedServicesBuffer.ForEach(DeleteElement);
            }

            if (!hasTransmittedBufferData)
            {
                transmittedBuffer.ForEach(DeleteElement);
                TransmittedServicesBuffer.ForEach(DeleteElement); 
            }

            // The transceiver block is used only as this gate; its contents are not read here.
            if (transceiver == null) return;

            if (hasRecieverBufferData)
            {
                // The first existing receiver-states element is reused. If there is none, a new
                // one is built at (50, 50) with a height of one divider and then moved down to a
                // free position among the non-flex elements.
                ReceptionChain reciever = (ReceptionChain)recieverBuffer.FirstOrDefault();
                List<ServiceTranceiverSignal> lzgEnabledSignals = CZGConfig.LZGConfig.TransceiverBlocks.RecievedServiceSignals.Where(x => x.Enabled).ToList();

                if (reciever == null)
                {
                    var size = new Size(200, Features.ImosDividerHeight);
                    reciever = new ReceptionChain(new Point(50, 50), size, true)
                    { 
                        ReceptionChainElement = ReceptionChainElementType.RecieverStates,
                        Name = Resources.LogicView2_ReceiverState
                    };

                    // The element is added before it is moved, so MoveElementDownToFreePosition
                    // sees it as part of the scheme.
                    AddElement(reciever, false);
                    result = true;
                    MoveElementDownToFreePosition(reciever, LogicScheme.Elements.Where(element => !element.IsFlex));
                }

                // The name is reassigned on every sync, so elements that already exist also take
                // the current resource string.
                reciever.Name = Resources.LogicView2_ReceiverState;
                // Nonzero only when the output count differs from the enabled count. For example,
                // 5 outputs and 3 enabled signals give 2, so reconciliation runs. When the counts
                // are equal, no outputs are added or removed, and the loop below simply retags the
                // outputs in order.
                var start = reciever.Outputs.Count - lzgEnabledSignals.Count;
                // Holds the current pitch per output in scaled units, taken before any output
                // changes so the resize below can keep it. For example, Height 100, ScaleY 1 and 5
                // outputs give a step of 20.
                var elementStep = (reciever.Height * reciever.ScaleY / reciever.Outputs.Count);

                if (start != 0)
                {
                    // Drops every output whose CzgTag is not an enabled signal. Its connected line
                    // is deleted first so that no line is left pointing at a removed connector.
                    foreach (var output in reciever.Outputs.Where(output => !lzgEnabledSignals.Contains(output.CzgTag)).ToList())
                    {
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        reciever.RemoveOutput(output);
                        result = true;
                    }

                    if (reciever.Outputs.Count < lzgEnabledSignals.Count)
                    {
                        // Each enabled signal that no output carries yet gets a new output,
                        // inserted at that signal's index in the enabled list so the order follows
                        // the configuration. Tags are assigned by position in the loop further
                        // down, not here.
                        foreach (ServiceTranceiverSignal signal in lzgEnabledSignals.Where(signal => reciever.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                                                    { 
                                                         reciever.InsertOutput(lzgEnabledSignals.IndexOf(signal), true);
                                                         result = true;
                                                   
                         }
                    }

                    // Trims outputs from the end until the count equals the enabled count, for
                    // example when duplicate tags left extra outputs. After this, Outputs.Count
                    // equals lzgEnabledSignals.Count, which the indexing loop below depends on.
                    while (lzgEnabledSignals.Count < reciever.Outputs.Count)
                    {
                        var output = reciever.Outputs.Last();
                        if (output == null) continue;
                        if (output.ConnectedLine!= null) DeleteElement(output.ConnectedLine);
                        reciever.RemoveOutput(output);
                        result = true;
                    }
                }

                // This is the full list, including disabled signals.
                List<ServiceTranceiverSignal> allSvSignals = CZGConfig.LZGConfig.TransceiverBlocks.RecievedServiceSignals;

                for (int i = 0; i < lzgEnabledSignals.Count; i++)
                {
                    // The second argument is the signal's position among all signals, not among
                    // the enabled ones. For example, with A enabled, B disabled and C enabled,
                    // output 1 gets C with index 2.
                    reciever.Outputs[i].UpdateProperties(reciever.Outputs[i].Label, allSvSignals.IndexOf(lzgEnabledSignals[i]), lzgEnabledSignals[i].SignalName,
                        reciever.Outputs[i].InOutNumber, null, true);
                    reciever.Outputs[i].CzgTag = lzgEnabledSignals[i];
                    // Labels are numbered from 1 using the current culture.
                    // LinkConnectorsOfElementByLabels below reconnects lines by these labels, so a
                    // changed format or numbering changes which lines get attached.
                    reciever.Outputs[i].Label = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_SR_FAddreess, i + 1);
                }
                
                reciever.Word = 0;
                // The new height is the output count times the larger of the old pitch and the
                // divider height, converted back by ScaleY and truncated by the cast. For example,
                // 3 outputs with a step of 20 at ScaleY 1 give 60 when the divider height is
                // smaller.
                reciever.Height = (int)(reciever.Outputs.Count * Math.Max(elementStep, Features.ImosDividerHeight) / reciever.ScaleY);
                // Connectors are relocated to the new height before linking, so the lines attach
                // at their final positions.
                reciever.RelocateConnectors();
                LogicScheme.LinkConnectorsOfElementByLabels(reciever);
            }

            // Follows the same steps as the receiver-states block, using TransmittedServiceSignals
            // and the transmitter resources.
            if (hasTransmittedBufferData)
            {
                ReceptionChain transmitted = (ReceptionChain)transmittedBuffer.FirstOrDefault();
                List<ServiceTranceiverSignal> lzgEnabledSignals = CZGConfig.LZGConfig.TransceiverBlocks.TransmittedServiceSignals.Where(x => x.Enabled).ToList();

                if (transmitted == null)
                {
                    var size = new Size(200, Features.ImosDividerHeight);
                    transmitted = new ReceptionChain(new Point(50, 50), size, true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.TransmitterStates,
                        Name = Resources.LogicView2_TransmitterState
                    };

                    AddElement(transmitted, false);
                    result = true;
                    MoveElementDownToFreePosition(transmitted, LogicScheme.Elements.Where(element => !element.IsFlex));
                }

                transmitted.Name = Resources.LogicView2_TransmitterState;
                // A nonzero difference between the output count and the enabled count triggers
                // removal, insertion and trimming, as for the receiver.
                var start = transmitted.Outputs.Count - lzgEnabledSignals.Count;
                var elementStep = (transmitted.Height * transmitted.ScaleY / transmitted.Outputs.Count);

                if (start != 0)
                {
                    foreach (var output in transmitted.Outputs.Where(output => !lzgEnabledSignals.Contains(output.CzgTag)).ToList())
                    {
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        transmitted.RemoveOutput(output);
                        result = true;
                    }

                    if (transmitted.Outputs.Count < lzgEnabledSignals.Count)
                    {
                        // Missing enabled signals are inserted at their index in the enabled list;
                        // the loop below sets their tags.
                        foreach (ServiceTranceiverSignal signal in lzgEnabledSignals.Where(signal => transmitted.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                                                        {
                                                            transmitted.InsertOutput(lzgEnabledSignals.IndexOf(signal), true);
                                                            result = true;
                                                        }
                    }

                    // Trims from the end until the output count equals the enabled count, which
                    // the indexing loop needs.
                    while (lzgEnabledSignals.Count < transmitted.Outputs.Count)
                    {
                        var output = transmitted.Outputs.Last();
                        if (output == null) continue;
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        transmitted.RemoveOutput(output);
                        result = true;
                    }
                }
                // The full transmitted-signal list, so each output receives its index among all
                // signals, disabled ones included.
                List<ServiceTranceiverSignal> allSvSignals = CZGConfig.LZGConfig.TransceiverBlocks.TransmittedServiceSignals;

                for (int i = 0; i < lzgEnabledSignals.Count; i++)
                {
                    transmitted.Outputs[i].UpdateProperties(transmitted.Outputs[i].Label, allSvSignals.IndexOf(lzgEnabledSignals[i]), lzgEnabledSignals[i].SignalName,
                    transmitted.Outputs[i].InOutNumber, null, true);
                    transmitted.Outputs[i].CzgTag = lzgEnabledSignals[i];
                    transmitted.Outputs[i].Label = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGLib.Properties.Resources.UpaskTransmitter_ST_FAddress, i + 1);
                }

                transmitted.Word = 0;
                // The old per-output pitch is kept, with a floor of the divider height, and the
                // result is divided back by ScaleY.
                transmitted.Height = (int)(transmitted.Outputs.Count * Math.Max(elementStep, Features.ImosDividerHeight) / transmitted.ScaleY);
                transmitted.RelocateConnectors();
                LogicScheme.LinkConnectorsOfElementByLabels(transmitted);
            }

            if (hasRecieverBufferData)
            {
                // The received-services element uses every UPASK receiver signal. No Enabled
                // filter is applied, and each output's index is its plain position i.
                ReceptionChain imosR = (ReceptionChain)receivedServicesBuffer.FirstOrDefault();
                List<UpaskReceiverSignal> receiverSignals = CZGConfig.UpaskSettings.Receiver.Signals.ToList();


                if (imosR == null)
                {
                    var size = new Size(200, Features.ImosDividerHeight);
                    imosR = new ReceptionChain(new Point(50, 50), size, true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.ReceivedServices,
                        Name = Resources.LogicView2_ReceiverSignals
                    };

                    AddElement(imosR, false);
                    result = true;
                    MoveElementDownToFreePosition(imosR, LogicScheme.Elements.Where(element => !element.IsFlex));
                }

                imosR.Name = Resources.LogicView2_ReceiverSignals;
                // For example, 2 outputs and 4 receiver signals give -2, so unmatched outputs are
                // removed and the missing signals are inserted.
                var start = imosR.Outputs.Count - receiverSignals.Count;
                var elementStep = (imosR.Height * imosR.ScaleY / imosR.Outputs.Count);

                if (start != 0)
                {
                    foreach (var output in imosR.Outputs.Where(output => !receiverSignals.Contains(output.CzgTag)).ToList())
                    {
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        imosR.RemoveOutput(output);
                        result = true;
                    }

                
                    if (imosR.Outputs.Count < receiverSignals.Count)
                    {
                        // New outputs go in at the signal's position in the full receiver list.
                        foreach (var signal in receiverSignals.Where(signal => imosR.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                        {
                            imosR.InsertOutput(receiverSignals.IndexOf(signal), true);
                            result = true;
                        }
                    }

                    // Trims from the end so the output count ends up equal to the signal count.
                    while (receiverSignals.Count < imosR.Outputs.Count)
                    {
                        var output = imosR.Outputs.Last();
                        if (output == null) continue;
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        imosR.RemoveOutput(output);
                        result = true;
                    }
                }

                for (int i = 0; i < receiverSignals.Count; i++)
                {
                    imosR.Outputs[i].UpdateProperties(imosR.Outputs[i].Label, i, receiverSignals[i].SignalName, imosR.Outputs[i].InOutNumber, null, true);
                    imosR.Outputs[i].CzgTag = receiverSignals[i];
                    // Unlike the two state elements, this label is formatted without an explicit
                    // culture. As there, numbering starts at 1.
                    imosR.Outputs[i].Label = string.Format(Melrevio.CZGLib.Properties.Resources.Imos_R_FAddress, i + 1);
                }

                imosR.Word = 0;
                // Same sizing rule: the count times the larger of the old pitch and the divider
                // height, divided by ScaleY.
                imosR.Height = (int)(imosR.Outputs.Count * Math.Max(elementStep, Features.ImosDividerHeight) / imosR.ScaleY);
                imosR.RelocateConnectors();
                LogicScheme.LinkConnectorsOfElementByLabels(imosR);
            }

            if (hasTransmittedBufferData)
            {
                // Mirrors the received-services block, using all UPASK transmitter signals in
                // their configured order.
                ReceptionChain imosT = (ReceptionChain)TransmittedServicesBuffer.FirstOrDefault();
                List<UpaskTransmitterSignal> transmitterSignals = CZGConfig.UpaskSettings.Transmitter.Signals.ToList();

                if (imosT == null)
                {
                    var size = new Size(200, Features.ImosDividerHeight);
                    imosT = new ReceptionChain(new Point(50, 50), size, true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.TransmittedServices,
                        Name = Resources.LogicView2_TransmitterSignals
                    };

                    AddElement(imosT, false);
                    result = true;
                    MoveElementDownToFreePosition(imosT, LogicScheme.Elements.Where(element => !element.IsFlex));
                }

                imosT.Name = Resources.LogicView2_TransmitterSignals;
                var start = imosT.Outputs.Count - transmitterSignals.Count;
                var elementStep = (imosT.Height * imosT.ScaleY / imosT.Outputs.Count);

                if (start != 0)
                {
                    foreach (var output in imosT.Outputs.Where(output => !transmitterSignals.Contains(output.CzgTag)).ToList())
                    {
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        imosT.RemoveOutput(output);
                        result = true;
                    }

                    // This if has no braces; the foreach that follows is its whole body.
                    if (imosT.Outputs.Count < transmitterSignals.Count)
                        foreach (var signal in transmitterSignals.Where(signal => imosT.Outputs.FirstOrDefault(output => output.CzgTag == signal) == null).ToList())
                        {
                            imosT.InsertOutput(transmitterSignals.IndexOf(signal), true);
                            result = true;
                        }

                    // Trims trailing outputs until the count matches the transmitter signal count.
                    while (transmitterSignals.Count < imosT.Outputs.Count)
                    {
                        var output = imosT.Outputs.Last();
                        if (output == null) continue;
                        if (output.ConnectedLine != null) DeleteElement(output.ConnectedLine);
                        imosT.RemoveOutput(output);
                        result = true;
                    }
                }

                for (int i = 0; i < transmitterSignals.Count; i++)
                {
                    // Each output's index is its position i in the transmitter signal list.
                    imosT.Outputs[i].UpdateProperties(imosT.Outputs[i].Label, i, transmitterSignals[i].SignalName, imosT.Outputs[i].InOutNumber, null, true);
                    imosT.Outputs[i].CzgTag = transmitterSignals[i];
                    imosT.Outputs[i].Label = string.Format(Melrevio.CZGLib.Properties.Resources.Imos_T_FAddress, i + 1);
                }

                imosT.Word = 0;
                // The height keeps the pre-sync pitch, with a floor of the divider height, scaled
                // back by ScaleY.
                imosT.Height = (int)(imosT.Outputs.Count * Math.Max(elementStep, Features.ImosDividerHeight) / imosT.ScaleY);
                imosT.RelocateConnectors();
                LogicScheme.LinkConnectorsOfElementByLabels(imosT);
            }

            // SchemeChanged is only ever set here, never cleared, so an earlier pending change
            // survives a sync that changed nothing.
            if (result) SchemeChanged = true;
        }
    }
}
