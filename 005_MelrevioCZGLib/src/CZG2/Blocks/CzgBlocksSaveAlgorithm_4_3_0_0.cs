using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм сохранения блоков в czg версии 4.3.0.0.
    /// </summary>
    internal class CzgBlocksSaveAlgorithm_4_3_0_0 : CzgBlocksSaveAlgorithm_4_2_0_0
    {

        #region Overrides of CzgBlocksSaveAlgorithm_4_2_0_0

        protected override void SaveReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);
            elementWriter.WriteParameter(4, receptCircuit.Activated).WriteParameter(5, receptCircuit.ValueOnDeactivate);
            elementWriter.WriteParameter(7, receptCircuit.FullName_Param.Ru).WriteParameter(8, receptCircuit.FullName_Param.En);
            // Without a cabinet switch, name slots 12 and 15 are still written, as empty strings.
            if (receptCircuit.CabinetDigitalInputSwitch != null)
            {
                elementWriter.WriteParameter(12, receptCircuit.CabinetDigitalInputSwitch.Name_Param.Ru).WriteParameter(15,
                    receptCircuit.CabinetDigitalInputSwitch.Name_Param.En);
            }
            else
            {
                elementWriter.WriteParameter(12, "").WriteParameter(15, "");
            }
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter czgSaver = elementWriter.DocumentWriter;

            var syncBlock = element as CzgSyncBlock;
            if (syncBlock != null)
            {
                // The sync section is named after the block and holds a single element, key 1,
                // with parameters 0 to 9. The string "r" is written into slots 0 to 3 and 7 to 9.
                czgSaver.NewComponentPart(syncBlock.Name, "SyncBlockBits");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 0, "r");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 1, "r");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 2, "r");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 3, "r");
                // Standard and modification positions are stored 1-based, so the second
                // modification is saved as 2. A modification not in the list gives IndexOf -1 and
                // is saved as 0. Standard must be non-null here.
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 4, syncBlock.Standard.Index + 1);
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 5, syncBlock.Standard.Modifications.IndexOf(syncBlock.StandardModification) + 1);
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 6, syncBlock.SyncEnabled);
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 7, "r");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 8, "r");
                czgSaver.WriteElementParameter(syncBlock.Name, 1, 9, "r");
                czgSaver.SetComponentType(syncBlock.Name, "BlockBits2");
            }

            var smvBlock = element as CzgSensorBlockSMV2;
            if (smvBlock != null)
            {
                SaveNetworkSensorBlockParams(czgSaver, "IEC61850_SMV", smvBlock);
            }

            var digitalBlock = element as CzgDigitalBlock;
            // Only Module_Control digital blocks are saved as supply-and-control, and the cast
            // assumes every such block is a CzgSupplyAndControlBlock.
            if (digitalBlock != null && digitalBlock.BlockType == LzgBlockType2.Module_Control)
            {
                SaveSupplyAndControlBlockCircuits(czgSaver, digitalBlock.Name, (CzgSupplyAndControlBlock) digitalBlock);
            }
        }

        

        /// <summary>Сохранение параметров СВ-интерфесов.</summary>
        /// <param name="czgSaver"></param>
        /// <param name="sectionName"></param>
        /// <param name="sensorBlock"></param>
        private static void SaveNetworkSensorBlockParams(IETALWriter czgSaver, string sectionName, CzgSensorBlockSMV2 sensorBlock)
        {
            // All SMV sensor blocks share the IEC61850_SMV section. The block's position in its
            // owner's SensorBlocksSMV list is the element key, so the first block writes key 0.
            int elementKey = sensorBlock.Owner.SensorBlocksSMV.IndexOf(sensorBlock);
            var configParam = sensorBlock.NetworkSensorBlockParams;

            czgSaver.WriteElementParameter(sectionName, "Mac", elementKey, configParam.MAC_Adress);
            czgSaver.WriteElementParameter(sectionName, "Id", elementKey, configParam.SMV_ID);
            czgSaver.WriteElementParameter(sectionName, "Csf", elementKey, configParam.CurrentScaleFactor);
            czgSaver.WriteElementParameter(sectionName, "Vsf", elementKey, configParam.VoltageScaleFactor);
            czgSaver.WriteElementParameter(sectionName, "Mode", elementKey, configParam.EthernetPortsMode);
        }
        protected override void SaveVirtualInputBlockCircuit(IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);
            // Parameter 2 stores the owning block's IsImpulseMode, so every circuit of a block
            // gets the same value. The owner must be a CzgVirtualInputsBlock for the cast to
            // succeed.
            etalSaver.WriteElementParameter(sectionName, circuitKey, 2, ((CzgVirtualInputsBlock)circuit.Owner).IsImpulseMode);
        }

        protected virtual void SaveSupplyAndControlBlockCircuits(IETALWriter etalSaver, string sectionName, CzgSupplyAndControlBlock block)
        {
            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                var key = circuit.Index + 1;
                // The key is Index + 1, and the relay flag goes to parameter 2 as the string "1"
                // or "0" rather than a boolean.
                etalSaver.WriteElementParameter(sectionName, key, 2, circuit.Relay_Param.Value ? "1" : "0");
            }
        }

        #endregion
    }
}
