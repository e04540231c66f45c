/*
 * Keeps three automatically managed ReceptionChain elements on the logic scheme in step with the
 * current configuration: service signals, mnemo-scheme switches and virtual-buffer ready bits.
 * Each method looks up its chain by ReceptionChainElement type. It deletes the chain when there is
 * nothing to show, or creates it at (50,50) and moves it down to a free spot. It then resizes the
 * chain's outputs to match the source list and rewrites each output's properties. Service signals
 * and ready bits are relinked to other connectors by label, while switch outputs are matched to
 * switches through the element object stored in CzgTag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib;
using Melrevio.CZGWpfPresentation.Services;
using Melrevio.Common;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Melrevio.MnemoArt;
using Crad.Windows.Forms.Actions;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.CZGWpfPresentation.ViewModels;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.CZGWpfPresentation;
using Melrevio.UUtils;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Properties;
namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        private void SyncServiceSignals()
        {
            // When this configuration flag is set, the service-signal chain is removed and nothing
            // else runs. Unlike the other two methods, this one never sets SchemeChanged.
            bool nikdHit = CZGConfig.Is4511Or5003;
            LzgServiceSignalList newSignals = CZGConfig.LZGConfig.ServiceSignalList;
            var existingServiceSignals = ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ServiceSignals);
            if (nikdHit)
            {
                DeleteElement(existingServiceSignals);
                return;
            }
            if (existingServiceSignals == null)
            {
                // The height is one divider per signal, so three signals give 3 ×
                // ImosDividerHeight. Zero signals give a height of 0.
                Size size = new Size(200, Features.ImosDividerHeight * newSignals.Count);
                existingServiceSignals = new ReceptionChain(new Point(50, 50), size, true)
                {
                    ReceptionChainElement = ReceptionChainElementType.ServiceSignals,
                    Name = Resources.LogicView2_SyncServiceSignals_Служебные_сигналы
                };
                // The element is added first and then pushed down until it clears all non-flex
                // elements, so it does not overlap existing blocks.
                AddElement(existingServiceSignals, false);
                MoveElementDownToFreePosition(existingServiceSignals, ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.Where(element => !element.IsFlex), true);
            }
            // Name and Word are reset on every call, so an existing chain is normalised as well as
            // a new one.
            existingServiceSignals.Name = Resources.LogicView2_SyncServiceSignals_Служебные_сигналы;
            existingServiceSignals.Word = 0;
            while (existingServiceSignals.Outputs.Count > newSignals.Count) existingServiceSignals.RemoveOutput(existingServiceSignals.Outputs[existingServiceSignals.Outputs.Count - 1]);
            while (existingServiceSignals.Outputs.Count < newSignals.Count) existingServiceSignals.AddOutput("", -1, "");
            // At this point the output count equals the signal count: extra outputs were removed
            // from the end, and missing ones were added blank. Output i is bound to signal i,
            // keeping its label but taking i as its index values and the signal's name. For
            // example, 5 outputs and 3 signals leave outputs 0 to 2 with the three signal names.
            for (int i = 0; i < newSignals.Count; i++)
            {
                BlockConnector connector = existingServiceSignals.Outputs[i];
                connector.UpdateProperties(connector.Label, i, newSignals[i].Name, i, null);
            }
            // Connector positions are recomputed after the count changes, then the chain is linked
            // to connectors elsewhere that carry the same labels.
            existingServiceSignals.RelocateConnectors();
            ((LogicEditor.Graph.LogicScheme)LogicScheme).LinkConnectorsOfElementByLabels(existingServiceSignals);
        }
        private void SyncMnemoSwitchesControlElement()
        {
            // The order matters: breaker/switch elements come first, then user dynamic elements.
            // Positions in this list drive the indices and captions assigned at the end.
            var mnemoSwitches = CZGConfig.MnemoSchemeElements.OfType<SwitchElementBase>().Select(x => (MnemoSchemeElement)x).ToList();
            var userMnemoSwitches = CZGConfig.MnemoSchemeElements.OfType<UserDynamicElement>().Select(x => (MnemoSchemeElement)x).ToArray();
            mnemoSwitches.AddRange(userMnemoSwitches);
            var existingMnemoSwitched = ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.MnemoSwitchesControl);
            if (mnemoSwitches.Count == 0)
            {
                if (existingMnemoSwitched != null)
                {
                    DeleteElement(existingMnemoSwitched);
                    SchemeChanged = true;
                }
                return;
            }
            if (existingMnemoSwitched == null)
            {
                // Math.Max keeps the new chain at least 20 high even when the divider height times
                // the count is smaller.
                Size size = new Size(200, Math.Max(Features.ImosDividerHeight * mnemoSwitches.Count, 20));
                existingMnemoSwitched = new ReceptionChain(new Point(50, 50), size, true)
                {
                    ReceptionChainElement = ReceptionChainElementType.MnemoSwitchesControl,
                    Name = Resources.LogicView2_SyncMnemoSwitchesControlElement_Выключатели_мнемосхемы
                };
                AddElement(existingMnemoSwitched, false);
                SchemeChanged = true;
                MoveElementDownToFreePosition(existingMnemoSwitched, ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.Where(element => !element.IsFlex), true);
            }
            existingMnemoSwitched.Name = Resources.LogicView2_SyncMnemoSwitchesControlElement_Выключатели_мнемосхемы;
            existingMnemoSwitched.Word = 0;
            // The control caption is fetched in Russian, English and Spanish, so a first output
            // saved under any of these languages is still recognised as the control output
            // whatever the current UI culture is.
            var controlByMnemo = Melrevio.Common.Properties.Resources.ResourceManager.GetString("LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo", new System.Globalization.CultureInfo("Ru"));
            var controlByMnemoEn = Melrevio.Common.Properties.Resources.ResourceManager.GetString("LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo", new System.Globalization.CultureInfo("En"));
            var controlByMnemoSp = Melrevio.Common.Properties.Resources.ResourceManager.GetString("LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo", new System.Globalization.CultureInfo("Es"));
            // If the chain has no outputs, or its first output is not the control output, a
            // control output is inserted at position 0. This shifts the existing switch outputs to
            // index 1 and up, which every later Skip(1) relies on.
            if (!existingMnemoSwitched.Outputs.Any() || existingMnemoSwitched.Outputs[0].InOutName != controlByMnemo && existingMnemoSwitched.Outputs[0].InOutName != controlByMnemoEn && existingMnemoSwitched.Outputs[0].InOutName != controlByMnemoSp)
            {
                existingMnemoSwitched.InsertOutput(0, true);
                existingMnemoSwitched.Outputs[0].UpdateProperties("", 0, Melrevio.Common.Properties.Resources.LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo, 0, null);
            }
            // The caption is rewritten in the current culture even when it was recognised in
            // another language.
            existingMnemoSwitched.Outputs[0].InOutName = Melrevio.Common.Properties.Resources.LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo;
            // This is a lazy Skip(1) query, so each Count() below re-reads Outputs and sees the
            // outputs just added.
            var existingSwitches = existingMnemoSwitched.Outputs.Skip(1);
            // If any switch output lacks a tag, the outputs are padded to the switch count and
            // tags are assigned positionally. Output i+1 gets switch i, and the padding guarantees
            // that index exists.
            if (existingSwitches.Any(item => item.CzgTag == null))
            {
                while (existingSwitches.Count() < mnemoSwitches.Count)
                {
                    existingMnemoSwitched.AddOutput("", -1, "");
                    SchemeChanged = true;
                }
                for (int i = 0; i < mnemoSwitches.Count; i++)
                {
                    existingMnemoSwitched.Outputs[i + 1].CzgTag = mnemoSwitches[i];
                }
            }
            // Outputs whose tagged element is no longer among the switches are removed. ToArray
            // snapshots them first so Outputs is not modified while it is being enumerated.
            var redundantSwitches = existingMnemoSwitched.Outputs.Skip(1).Where(item => !mnemoSwitches.Contains((MnemoSchemeElement)item.CzgTag)).ToArray();
            foreach (var item in redundantSwitches)
            {
                existingMnemoSwitched.RemoveOutput(item);
                SchemeChanged = true;
            }
            DeleteUnusedLines();
            // Switches not yet tagged on any output get a new output appended at the end.
            var newSwitches = mnemoSwitches.Except(existingMnemoSwitched.Outputs.Skip(1).Select(item => (MnemoSchemeElement)item.CzgTag)).ToArray();
            foreach (MnemoSchemeElement item in newSwitches)
            {
                var addedOutput = existingMnemoSwitched.AddOutput("", -1, "");
                addedOutput.CzgTag = item;
                SchemeChanged = true;
            }
            // Each switch output gets index 16 plus its list position. Its caption is the
            // ElementName for user dynamic elements, or "Br"/"Sw" plus the 1-based position
            // otherwise. For example, a breaker at position 2 gets index 18, caption "Br3" and
            // number 3.
            foreach (var item in existingMnemoSwitched.Outputs.Skip(1))
            {
                MnemoSchemeElement switchItem = (MnemoSchemeElement)item.CzgTag;
                int switchItemindex = mnemoSwitches.IndexOf(switchItem);
                string label = switchItem is BreakerElement ? "Br" : "Sw";
                var dynItem = switchItem as UserDynamicElement;
                if (dynItem != null)
                {
                    label = dynItem.ElementName;
                    item.UpdateProperties(item.Label, 16 + switchItemindex, label, switchItemindex + 1, null);
                }
                else
                {
                    item.UpdateProperties(item.Label, 16 + switchItemindex, label + (switchItemindex + 1), switchItemindex + 1, null);
                }
            }
            // Only positions are recomputed here; switch outputs are not linked by label.
            existingMnemoSwitched.RelocateConnectors();
        }
        private void SyncVirtualBufferReadyBits()
        {
            // Nothing is synchronised while the block list is in a batch change.
            if (CZGConfig.BlockList.InBatchChanging) return;
            var vBufferBlocks = CZGConfig.BlockList.GetBlocksOfType(LzgBlockType2.VirtualBuffer);
            // The chain is searched for at the top level first, then inside the subscheme of the
            // first HiddenContainer, so a chain moved into that container is still found and
            // updated.
            var existedReadyBits = ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.VirtualBufferReady) ?? ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.OfType<HiddenContainer>().FirstOrDefault()?.Subscheme.Elements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.VirtualBufferReady);
            if (vBufferBlocks.Count == 0)
            {
                if (existedReadyBits != null)
                {
                    DeleteElement(existedReadyBits);
                    SchemeChanged = true;
                }
                return;
            }
            if (existedReadyBits == null)
            {
                Size size = new Size(200, Features.ImosDividerHeight * vBufferBlocks.Count);
                existedReadyBits = new ReceptionChain(new Point(50, 50), size, true)
                {
                    ReceptionChainElement = ReceptionChainElementType.VirtualBufferReady,
                    Name = Resources.LogicView2_SyncVirtualBufferReadyBits_Готовность_виртуальных_входов
                };
                AddElement(existedReadyBits, false);
                // The label of the new chain's first output is cleared straight after it is added.
                existedReadyBits.Outputs[0].Label = string.Empty;
                SchemeChanged = true;
                MoveElementDownToFreePosition(existedReadyBits, ((LogicEditor.Graph.LogicScheme)LogicScheme).Elements.Where(element => !element.IsFlex), true);
            }
            existedReadyBits.Name = Resources.LogicView2_SyncVirtualBufferReadyBits_Готовность_виртуальных_входов;
            existedReadyBits.Word = 0;
            // Outputs are trimmed from the end and padded with blank ones until there is exactly
            // one per virtual-buffer block, and each change marks the scheme as changed.
            while (existedReadyBits.Outputs.Count > vBufferBlocks.Count)
            {
                existedReadyBits.RemoveOutput(existedReadyBits.Outputs[existedReadyBits.Outputs.Count - 1]);
                SchemeChanged = true;
            }
            while (existedReadyBits.Outputs.Count < vBufferBlocks.Count)
            {
                existedReadyBits.AddOutput("", -1, "");
                SchemeChanged = true;
            }
            // Output i takes block i's name and index i, keeping its existing label.
            for (int i = 0; i < vBufferBlocks.Count; i++)
            {
                BlockConnector connector = existedReadyBits.Outputs[i];
                connector.UpdateProperties(connector.Label, i, vBufferBlocks[i].Name, i, null);
            }
            //если высота элемента меньше необходимой, сделаем его по необходимую
            if (existedReadyBits.Height < Features.ImosDividerHeight * vBufferBlocks.Count)
                existedReadyBits.Height = Features.ImosDividerHeight * vBufferBlocks.Count;
            // After the height is ensured, connectors are repositioned and linked by label to
            // matching connectors in the scheme.
            existedReadyBits.RelocateConnectors();
            ((LogicEditor.Graph.LogicScheme)LogicScheme).LinkConnectorsOfElementByLabels(existedReadyBits);
        }
    }
}
