/*
 * Writes a switch controls component as a table in which every switch owns four consecutive
 * element slots, starting at switch index × 4. For each key, values go into the leading slots and
 * the unused slots of that switch get empty strings, so every key spans 4 × Count elements.
 * References to Imos signals, receive block circuits and switch resources are stored one-based,
 * with 0 meaning none. The versioned save algorithms call this first and then add their own keys.
 */
using System;
using System.Linq;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsSaveAlgorithm : CzgComponentSaveAlgorithm<CzgSwitchControls>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            var componentCount = czgComponent.Count;

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            documentWriter.SetElementKeyAlignment(sectionName, ETALParameterAlignment.Left);
            // Count goes into element 0 and the next line blanks elements 1 through 4·Count−1;
            // with 3 switches, elements 1 to 11 are blanked.
            documentWriter.WriteElementParameter(sectionName, "Count", 0, componentCount);
            ((1).UpTo((componentCount << 2) - 1)).Each(x => documentWriter.WriteElementParameter(sectionName, "Count", x, String.Empty));

            for (int i = 0; i < componentCount; i++)
            {
                int elementIndex = i << 2;
                // The enum is stored as its integer value in the first slot only.
                documentWriter.WriteElementParameter(sectionName, "Type", elementIndex, (Int32)czgComponent[i].Type);
                (elementIndex + 1).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "Type", x, String.Empty));

                // Interface goes into the first slot and Protocol into the second; both keep their
                // one-based numbers.
                documentWriter.WriteElementParameter(sectionName, "Originator", elementIndex, czgComponent[i].Originator.Interface);
                documentWriter.WriteElementParameter(sectionName, "Originator", elementIndex + 1, czgComponent[i].Originator.Protocol);
                (elementIndex + 2).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "Originator", x, String.Empty));

                for (int z = 0; z < 4; z++)
                {
                    // Only CzgImos2 entries produce a number: Index 4 is written as 5. A null or
                    // any other type writes 0, which the loaders read back as null.
                    documentWriter.WriteElementParameter(sectionName, "OffSignalIdx", elementIndex + z, czgComponent[i].OffOrDpStateSignals[z] is CzgImos2 ? (czgComponent[i].OffOrDpStateSignals[z] as CzgImos2).Index + 1 : 0);
                    documentWriter.WriteElementParameter(sectionName, "OnSignalIdx", elementIndex + z, czgComponent[i].OnStateSignals[z] is CzgImos2 ? (czgComponent[i].OnStateSignals[z] as CzgImos2).Index + 1 : 0);
                }

                // Receiver block numbers are positions in this list of virtual-input blocks, not
                // in BlockList. The list is rebuilt for each switch.
                var receptBlock = czgComponent.Owner.BlockList.OfType<CzgVirtualInputsBlock>().ToList<CzgDigitalBlock>();

                // Only the first OffSignalIndexes entry is saved. When it is a receive-block
                // circuit, slot 0 gets the one-based position of its owner block and slot 1 its
                // one-based circuit index. Otherwise both are 0, and an owner missing from the
                // list also gives 0 (−1 + 1).
                var offRecept = czgComponent[i].OffSignalIndexes[0] as CzgReceptBlockCircuit2;
                documentWriter.WriteElementParameter(sectionName, "OffReceiver", elementIndex, offRecept != null ? receptBlock.IndexOf(offRecept.Owner) + 1 : 0);
                documentWriter.WriteElementParameter(sectionName, "OffReceiver", elementIndex + 1, offRecept != null ? offRecept.Index + 1 : 0);
                (elementIndex + 2).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "OffReceiver", x, String.Empty));

                // Same two-slot encoding as the off receiver, taken from the first OnSignalIndexes
                // entry.
                var onRecept = czgComponent[i].OnSignalIndexes[0] as CzgReceptBlockCircuit2;
                documentWriter.WriteElementParameter(sectionName, "OnReceiver", elementIndex, onRecept != null ? receptBlock.IndexOf(onRecept.Owner) + 1 : 0);
                documentWriter.WriteElementParameter(sectionName, "OnReceiver", elementIndex + 1, onRecept != null ? onRecept.Index + 1 : 0);
                (elementIndex + 2).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "OnReceiver", x, String.Empty));

                // A switch resource is stored as its one-based index, and none is stored as 0.
                documentWriter.WriteElementParameter(sectionName, "SwitchResIdx", elementIndex, czgComponent[i].Switch != null ? czgComponent[i].Switch.Index + 1 : 0);
                (elementIndex + 1).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "SwitchResIdx", x, String.Empty));

                // Both names are written as plain text in the first slot, Russian under
                // SwitchNameRus and English under SwitchNameEng.
                documentWriter.WriteElementParameter(sectionName, "SwitchNameRus", elementIndex, czgComponent[i].SwitchName_param.Ru);
                (elementIndex + 1).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "SwitchNameRus", x, String.Empty));

                documentWriter.WriteElementParameter(sectionName, "SwitchNameEng", elementIndex, czgComponent[i].SwitchName_param.En);
                (elementIndex + 1).UpTo(elementIndex + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "SwitchNameEng", x, String.Empty));
            }
        }
    }
}
