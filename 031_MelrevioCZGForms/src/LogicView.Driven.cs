using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Syrotec.AltFXtension;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph;
using System.Globalization;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        /// <summary>
        /// Rebuilds the two digital UPASK buffers: the DigitalTransmittingSignals buffer is driven
        /// by receiver signals and the DigitalReceivingSignals buffer by transmitter signals.
        /// </summary>
        public void SyncTrancieverDigitalBuffer()
        {
            List<ReceptionChain> digitalTransBuffers = LogicScheme.Elements.OfType<ReceptionChain>().
                Where(item => item.ReceptionChainElement == ReceptionChainElementType.DigitalTransmittingSignals).ToList();
            List<ReceptionChain> digitalRecBuffers = LogicScheme.Elements.OfType<ReceptionChain>().
                Where(item => item.ReceptionChainElement == ReceptionChainElementType.DigitalReceivingSignals).ToList();

            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.9")
            {
                digitalTransBuffers.ForEach(DeleteElement);
                digitalRecBuffers.ForEach(DeleteElement);
                return;
            }

            ReceptionChain digitalTransBuffer = digitalTransBuffers.FirstOrDefault();
            
            // Duplicates are dropped so that later steps work on exactly one buffer of each kind;
            // the first one found in LogicScheme.Elements wins.
            if (digitalTransBuffer != null)
                digitalTransBuffers.Except(new[] { digitalTransBuffer }).ToList().ForEach(DeleteElement);

            ReceptionChain digitalRecBuffer = digitalRecBuffers.FirstOrDefault();
            if (digitalRecBuffer != null)
                digitalRecBuffers.Except(new[] { digitalRecBuffer }).ToList().ForEach(DeleteElement);
            
            CzgTransceiverBlock transceiverBlock = CZGConfig.BlockList.TransceiverBlock;
            // A role counts as present if either the analog or the digital UPASK settings report
            // it, so only one of the two sources needs the flag.
            bool hasReceiver = CZGConfig.UpaskSettings.HasReceiver || CZGConfig.UpaskDigitalSettings.HasReceiver;
            bool hasTransmitter = CZGConfig.UpaskSettings.HasTransmitter || CZGConfig.UpaskDigitalSettings.HasTransmitter;
            // A missing receiver removes the transmitting-signals buffer, because that buffer's
            // outputs are filled from receiver signals.
            if (!hasReceiver)
                DeleteElement(digitalTransBuffer);
            if (!hasTransmitter)
                DeleteElement(digitalRecBuffer);
            // Without a transceiver block, stale buffers are still removed above, but nothing is
            // created or resynchronised.
            if (transceiverBlock == null)
                return;
            bool schemeChanged = false;
            if (hasReceiver)
            {
                // Signals are read only from the analog UpaskSettings.Receiver, even when
                // hasReceiver came from the digital settings.
                List<UpaskReceiverSignal> ReceiverSignals = CZGConfig.UpaskSettings.Receiver.Signals.ToList();
                if (digitalTransBuffer == null)
                {
                    // A new buffer starts one divider tall at a fixed spot, then is pushed down
                    // past every non-flex element so it does not overlap them.
                    digitalTransBuffer = new ReceptionChain(new Point(550, 50), new Size(200, Features.ImosDividerHeight), true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.DigitalTransmittingSignals
                    };
                    AddElement(digitalTransBuffer, false);
                    MoveElementDownToFreePosition(digitalTransBuffer, LogicScheme.Elements.Where(
                    element => !element.IsFlex));
                    schemeChanged = true;
                }
                digitalTransBuffer.Name = Properties.Resources.LogicView2_DigitalUpaskTransmit;
                var outCountDelta = digitalTransBuffer.Outputs.Count - ReceiverSignals.Count;
                // Per-output height in scaled units, taken before outputs change so the new height
                // keeps the old spacing. For example, Height 60, ScaleY 1 and 3 outputs give 20.
                double heightQuoteRecTrans = digitalTransBuffer.Height * digitalTransBuffer.ScaleY / digitalTransBuffer.Outputs.Count;
                // When counts already match, no outputs are added or removed; the loop below still
                // rewrites every tag and label by position.
                if (outCountDelta != 0)
                {
                    // Outputs whose tag is not in the current signal list are dropped together
                    // with their connected lines. The list is copied first because RemoveOutput
                    // changes Outputs.
                    foreach (var output in digitalTransBuffer.Outputs.Where(output => !ReceiverSignals.Contains(output.CzgTag)).ToList())
                    {
                        if (output.ConnectedLine != null)
                            DeleteElement(output.ConnectedLine);
                        digitalTransBuffer.RemoveOutput(output);
                        schemeChanged = true;
                    }
                    if (digitalTransBuffer.Outputs.Count < ReceiverSignals.Count)
                    {
                        // Each signal with no output carrying its tag gets an output inserted at
                        // that signal's index, so the order follows the signal list.
                        foreach (var signal in ReceiverSignals.Where(signal => digitalTransBuffer.Outputs.FirstOrDefault(
                            output => output.CzgTag == signal) == null).ToList())
                        {
                            digitalTransBuffer.InsertOutput(ReceiverSignals.IndexOf(signal), true);
                            schemeChanged = true;
                        }
                    }
                    // Trims from the end if outputs still outnumber signals, for example when
                    // several outputs shared one tag. Lines are deleted before each output goes.
                    while (ReceiverSignals.Count < digitalTransBuffer.Outputs.Count)
                    {
                        BlockConnector output = digitalTransBuffer.Outputs.Last();
                        if (output == null)
                            break;
                        if (output.ConnectedLine != null)
                            DeleteElement(output.ConnectedLine);
                        digitalTransBuffer.RemoveOutput(output);
                        schemeChanged = true;
                    }
                }
                // Positions are renumbered from zero, and command names and labels use 1-based
                // numbers, so output i is shown as number i+1.
                for (int i = 0; i < ReceiverSignals.Count; i++)
                {
                    // Если просто присваивать элементам значения, то будет рассинхрон между парой элемент-сигнал 
                    // и автопостроенной связью для выделенных элементов буфера.
                    // Поэтому используем метод UpdateProperties, в котором выполняется полноценное обновление.
                    digitalTransBuffer.Outputs[i].UpdateProperties(digitalTransBuffer.Outputs[i].Label, i, string.Format(CultureInfo.CurrentUICulture,
                        Properties.Resources.LogicView2_DigitalCmdTrans, i + 1), digitalTransBuffer.Outputs[i].InOutNumber);

                    digitalTransBuffer.Outputs[i].CzgTag = ReceiverSignals[i];
                    digitalTransBuffer.Outputs[i].Label = string.Format(CultureInfo.CurrentUICulture, Melrevio.CZGLib.Properties.Resources.UpaskReciever_HF_R_RT_, i + 1);
                }
                // The word is reset to 0 on every sync.
                digitalTransBuffer.Word = 0;
                // Height is scaled to the new output count with at least one divider height per
                // output. For example, with 20 per output, ScaleY 1 and 4 signals, Height becomes
                // 80.
                digitalTransBuffer.Height = (int)(digitalTransBuffer.Outputs.Count * Math.Max(heightQuoteRecTrans, Features.ImosDividerHeight) / digitalTransBuffer.ScaleY);
                digitalTransBuffer.RelocateConnectors();
                // After relocating connectors, links are rebuilt from the freshly set labels, so
                // this has to run after the label loop.
                LogicScheme.LinkConnectorsOfElementByLabels(digitalTransBuffer);
            }
            if (hasTransmitter)
            {
                // Mirrors the receiver branch for the DigitalReceivingSignals buffer, with signals
                // read only from the analog UpaskSettings.Transmitter.
                List<UpaskTransmitterSignal> transmitterSignals = CZGConfig.UpaskSettings.Transmitter.Signals.ToList();
                if (digitalRecBuffer == null)
                {
                    digitalRecBuffer = new ReceptionChain(new Point(550, 50), new Size(200, Features.ImosDividerHeight), true)
                    {
                        ReceptionChainElement = ReceptionChainElementType.DigitalReceivingSignals
                    };
                    AddElement(digitalRecBuffer, false);
                    MoveElementDownToFreePosition(digitalRecBuffer, LogicScheme.Elements.Where(
                    element => !element.IsFlex));
                    schemeChanged = true;
                }
                digitalRecBuffer.Name = Properties.Resources.LogicView2_DigitalUpaskReceiver;
                var outCountDelta = digitalRecBuffer.Outputs.Count - transmitterSignals.Count;
                // Same spacing rule as the receiver buffer: the old per-output height, measured
                // before the outputs are changed.
                double heightQuoteRecTrans = digitalRecBuffer.Height * digitalRecBuffer.ScaleY / digitalRecBuffer.Outputs.Count;
                if (outCountDelta != 0)
                {
                    // Outputs whose tag is missing from the transmitter signals lose their lines
                    // and are removed. The query is copied to a list before the loop edits
                    // Outputs.
                    foreach (var output in digitalRecBuffer.Outputs.Where(output => !transmitterSignals.Contains(output.CzgTag )).ToList())
                    {
                        if (output.ConnectedLine != null)
                            DeleteElement(output.ConnectedLine);
                        digitalRecBuffer.RemoveOutput(output);
                        schemeChanged = true;
                    }
                    if (digitalRecBuffer.Outputs.Count < transmitterSignals.Count)
                    {
                        // Missing signals get outputs inserted at their own index in
                        // transmitterSignals, keeping output order equal to signal order.
                        foreach (var signal in transmitterSignals.Where(signal => digitalRecBuffer.Outputs.FirstOrDefault(
                            output => output.CzgTag == signal) == null).ToList())
                        {
                            digitalRecBuffer.InsertOutput(transmitterSignals.IndexOf(signal), true);
                            schemeChanged = true;
                        }
                    }
                    // Surplus outputs are removed from the end until the counts match.
                    while (transmitterSignals.Count < digitalRecBuffer.Outputs.Count)
                    {
                        BlockConnector output = digitalRecBuffer.Outputs.Last();
                        if (output == null)
                            break;
                        if (output.ConnectedLine != null)
                            DeleteElement(output.ConnectedLine);
                        digitalRecBuffer.RemoveOutput(output);
                        schemeChanged = true;
                    }
                }
                // Tags and labels are rewritten by position on every run, whether or not outputs
                // were added or removed.
                for (int i = 0; i < transmitterSignals.Count; i++)
                {
                    // Если просто присваивать элементам значения, то будет рассинхрон между парой элемент-сигнал 
                    // и автопостроенной связью для выделенных элементов буфера.
                    // Поэтому используем метод UpdateProperties, в котором выполняется полноценное обновление.
                    digitalRecBuffer.Outputs[i].UpdateProperties(digitalRecBuffer.Outputs[i].Label, i, 
                        string.Format(CultureInfo.CurrentUICulture, Properties.Resources.LogicView2_DigitalCmdRec, i + 1),
                        digitalRecBuffer.Outputs[i].InOutNumber);

                    digitalRecBuffer.Outputs[i].CzgTag = transmitterSignals[i];
                    digitalRecBuffer.Outputs[i].Label = string.Format(CultureInfo.CurrentUICulture, Melrevio.CZGLib.Properties.Resources.UpaskTransmitter_HF_T_RT_, i + 1);
                }
                digitalRecBuffer.Word = 0;
                // The new height is the output count times the larger of the old per-output height
                // and the divider height, divided by ScaleY.
                digitalRecBuffer.Height = (int)(digitalRecBuffer.Outputs.Count * Math.Max(heightQuoteRecTrans, Features.ImosDividerHeight) / digitalRecBuffer.ScaleY);
                digitalRecBuffer.RelocateConnectors();
                LogicScheme.LinkConnectorsOfElementByLabels(digitalRecBuffer);
            }
            // SchemeChanged is only ever set here, never cleared, so an earlier pending change is
            // kept.
            if (schemeChanged)
                SchemeChanged = true;
        }

        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы
        /// </summary>
        public virtual void SyncDigitalReceiverTransmitterBuffer(bool isUpdateSignals = true)
        {

        }
        

        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы (КУ)
        /// </summary>
        public virtual void SyncRemoteControlElementsBuffer(bool updateBounds = false)
        {

        }

        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы (КУ без перекл.)
        /// </summary>
        public virtual void SyncTwoRemoteControlElementsBuffer()
        {

        }

        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы (Ид - Uk - измерения)
        /// </summary>
        public virtual void SyncIndicationMeasureBuffer()
        {

        }
        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы 
        /// (Состояния АК)
        /// </summary>
        public virtual void SyncStateAkBuffer()
        {

        }

        /// <summary>
        /// Метод синхронизации схемы сигнально с выбранными Dis-режимами работы платы
        /// </summary>
        public virtual void SyncLogicStateBuffer()
        {

        }
        /// <summary>
        /// Virtual with an empty body, so calling it on this class has no effect unless a subclass
        /// overrides it.
        /// </summary>
        public virtual void SyncFirstLineInterfaceBuffer(bool updateLineInterfaceSignals = false, bool updateSignals = false, bool updateBounds = false)
        {
            
        }
        /// <summary>
        /// Virtual with an empty body; the flags are ignored unless a subclass overrides it.
        /// </summary>
        public virtual void SyncSecondLineInterfaceBuffer(bool updateLineInterfaceSignals = false, bool updateSignals = false, bool updateBounds = false)
        {
            
        }
        /// <summary>
        /// Recomputes the digital settings from the digital process block, then runs each buffer
        /// sync hook in a fixed order.
        /// </summary>
        public void SyncDigitalTrancieverBuffer(bool updateBounds = false)
        {
            // When HFPP is not supported, the digital settings are left unchanged and no hook
            // runs.
            if (CZGConfig.HFPPSupported() == false)
                return;
                        
            // If there is no digital process block, upaskFunction is null and all three flags
            // below become false.
            UPASKFunction? upaskFunction = CZGConfig.BlockList.DigitalProcessBlock?.Function;
            // Transceiver and ReceiverTransmitterProtect set both HasReceiver and HasTransmitter.
            // SyncTrancieverDigitalBuffer ORs these flags, so it sees them only if it runs after
            // this method.
            CZGConfig.UpaskDigitalSettings.HasReceiver = upaskFunction?.In(UPASKFunction.Receiver, UPASKFunction.Transceiver, 
                UPASKFunction.ReceiverTransmitterProtect) ?? false;
            CZGConfig.UpaskDigitalSettings.HasTransmitter = upaskFunction?.In(UPASKFunction.Transmitter, 
                UPASKFunction.Transceiver, UPASKFunction.ReceiverTransmitterProtect) ?? false;
            CZGConfig.UpaskDigitalSettings.HasProtect = upaskFunction?.In(UPASKFunction.Protect, 
                UPASKFunction.ReceiverTransmitterProtect) ?? false;

            // The receiver/transmitter hook is always passed false, whatever updateBounds says.
            SyncDigitalReceiverTransmitterBuffer(false);
            SyncRemoteControlElementsBuffer(updateBounds);
            SyncTwoRemoteControlElementsBuffer();
            SyncIndicationMeasureBuffer();
            SyncStateAkBuffer();
            SyncLogicStateBuffer();
            // Bounds are recomputed once, after all hooks have run, and only when requested.
            if (updateBounds)
                RecomputeBoundsUsedByLogicSchemeElements();
        }

        /// <summary>
        /// Creates or refreshes the SwitchingDevices buffer for switch controls whose originator
        /// uses an IEC 61850 protocol.
        /// </summary>
        public void InitSwitchDevicesBuffer()
        {
            // Originator.Protocol is used as a 1-based index into ProgramProtocols, so protocol 1
            // maps to entry 0.
            List<Melrevio.CZGLib.CZG2.CzgSwitchControl> switches = CZGConfig.SwitchControls.Where(x => 
                CZGConfig.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850).ToList();
            List<ReceptionChain> buffers = LogicScheme.Elements.OfType<ReceptionChain>().
                Where(item => item.ReceptionChainElement == ReceptionChainElementType.SwitchingDevices).ToList();
            ReceptionChain buffer = buffers.FirstOrDefault();
            // With an old version or no matching switches, all such buffers are deleted. Bounds
            // and SchemeChanged are updated only if something was actually removed.
            if (CZGConfig.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.9" || switches.Any() == false)
            {
                if (buffers.Any())
                {
                    buffers.ForEach(DeleteElement); RecomputeBoundsUsedByLogicSchemeElements(); SchemeChanged = true;
                }
                return;
            }

            // Keeps only the first buffer. When buffer is null the list is already empty, so
            // nothing is deleted.
            buffers.Except(new[] { buffer }).ToList().ForEach(DeleteElement);
            // A missing buffer, or an output count that differs from the switches' total
            // LogicBufferOutCount, skips retagging and goes straight to the full sync.
            if (buffer == null || buffer.Outputs.Count !=  switches.Sum(x => x.LogicBufferOutCount))
            {
                SyncSwitchingDevicesBuffer();
            }
            else
            {
                // When counts match, each switch retags its own output range before syncing. For
                // example, a switch with start index 2 and count 3 writes outputs 2, 3 and 4 with
                // indexes 0, 1 and 2.
                switches.ForEach(sw =>
                {
                    Enumerable.Range(0, sw.LogicBufferOutCount).ToList().ForEach(ind =>
                    {
                        buffer.Outputs[sw.LogicBufferOutStartIndex + ind].CzgTag = new SwitchControlTag(sw, ind);
                    });
                });
                // Sync runs after retagging, so it sees outputs already paired with their switch
                // tags.
                SyncSwitchingDevicesBuffer();
            }
        }        
       
    }
}
