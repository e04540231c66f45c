/*
 * Extends the inherited block loader with further parameter positions. Every override first runs
 * the base method and only then reads its extra parameters, so each newer loader class stacks its
 * additions the same way. Block-level data is chosen by runtime type: sync blocks read a section
 * named after the block, and SMV sensor blocks read one shared IEC61850_SMV section. A per-element
 * call reaches other sections of the same document through the element reader's DocumentReader.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_3_0_0 : CzgBlocksLoadAlgorithm_4_2_0_0
    {
        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);

            // Parameters 4 and 5 are read after the base call, so these values replace anything
            // the base set for the same properties.
            circuit.Activated = elementReader.ParameterAsBool(4);
            circuit.ValueOnDeactivate = elementReader.ParameterAsBool(5);

            circuit.FullName_Param.Ru = elementReader.ParameterAsString(7);
            circuit.FullName_Param.En = elementReader.ParameterAsString(8);

            // Switch names are applied only when the base load produced a switch; without one,
            // parameters 12 and 15 are not read.
            if (circuit.CabinetDigitalInputSwitch != null)
            {
                circuit.CabinetDigitalInputSwitch.Name_Param.Ru = elementReader.ParameterAsString(12);
                circuit.CabinetDigitalInputSwitch.Name_Param.En = elementReader.ParameterAsString(15);
            }
        }


        /// <summary>
        /// Empty override: additional components are not loaded by this class, or by any subclass
        /// that doesn't override this again.
        /// </summary>
        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CzgBlocksList2 component)
        {
        }

        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);

            CzgSyncBlock syncBlock = block as CzgSyncBlock;
            if (syncBlock != null)
            {
                // The sync block's data lives in a section that has the block's own name.
                LoadSyncBlockBits(elementReader.DocumentReader.Section(block.Name), syncBlock);
            }

            CzgSensorBlockSMV2 sensorBlockSmv = block as CzgSensorBlockSMV2;
            if (sensorBlockSmv != null)
            {
                // All SMV sensor blocks share this one section, and each block takes its own slot
                // by position (see LoadNetworkSensorBlockParams).
                LoadNetworkSensorBlockParams(elementReader.DocumentReader.Section("IEC61850_SMV"), sensorBlockSmv);
            }
        }

        protected virtual void LoadSyncBlockBits(IETALSectionReader sectionReader, CzgSyncBlock block)
        {
            //JIRA-714 [Melrevio.Core 4.5.3.2.10] Залезание в этал блока "Синхронизация" при открытии файла 
            if (sectionReader == null || sectionReader.GetElementsCount() <= 0)
                return;

            IETALElementReader elementReader = sectionReader.Element(sectionReader.ElementKey(0)); //один элемент в секции Synchro

            // Standard comes from the linked LZG block, not from the file, and it must be set
            // before the modification lookup that uses it.
            block.Standard = block.LzgBlock.ClockStandard;
            // Parameter 5 is stored one-based and becomes a zero-based index into the standard's
            // modifications, so a stored 1 selects Modifications[0].
            int modification_param = elementReader.ParameterAsInt(5) - 1;
            block.StandardModification = block.Standard.Modifications[modification_param];
            block.SyncEnabled = elementReader.ParameterAsInt(6);
        }

        protected virtual void LoadNetworkSensorBlockParams(IETALSectionReader section, CzgSensorBlockSMV2 sensorBlock)
        {
            // The block's position among its owner's SMV sensor blocks is the parameter index in
            // every element. The second block reads parameter 1 of Mac, Id, Csf, Vsf and Mode. The
            // second argument of each call is passed as a default.
            int nBlock = sensorBlock.Owner.SensorBlocksSMV.IndexOf(sensorBlock);
            NetworkSensorBlockParams eth = sensorBlock.NetworkSensorBlockParams;
            eth.MAC_Adress = section.Element("Mac").ParameterAsString(nBlock, "010ccd040001");
            eth.SMV_ID = section.Element("Id").ParameterAsString(nBlock, "OMICRON_CMC_SV1");
            eth.CurrentScaleFactor = section.Element("Csf").ParameterAsInt(nBlock, 1000000);
            eth.VoltageScaleFactor = section.Element("Vsf").ParameterAsInt(nBlock, 110000);
            eth.EthernetPortsMode = section.Element("Mode").ParameterAsInt(nBlock, 2);
        }

        protected override void LoadVirtualInputBlockCircuits(IETALSectionReader componentReader, CzgVirtualInputsBlock block)
        {
            base.LoadVirtualInputBlockCircuits(componentReader, block);
            IETALReader czgReader = componentReader.DocumentReader;
            string blockTsName = componentReader.SectionName;
            // Impulse mode is parameter 2 of element 1 in the block's own section, looked up
            // through the document reader by section name.
            block.IsImpulseMode = czgReader.ReadElementParameterAsBool(blockTsName, 1, 2);
        }

        protected override void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock block)
        {
            base.LoadSupplyAndControlBlockCircuits(componentReader, block);
            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                // Element keys are one-based and circuit indices start at zero, so circuit 0 reads
                // element 1.
                int index = circuit.Index + 1;
                IETALElementReader elementReader = componentReader.Element(index);
                circuit.Relay = elementReader.ParameterAsBool(2);
            }
        }
    }
}
