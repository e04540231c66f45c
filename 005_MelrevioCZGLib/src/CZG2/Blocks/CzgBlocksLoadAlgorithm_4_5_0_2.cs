/*
 * Extends block loading for sampled-value blocks. A CPU SV block and a plain SV block each read a
 * section named after the block, but only when that section exists; otherwise the block keeps what
 * the base loaded. It also reads the EnableInverse flag for three circuit kinds, each from its own
 * parameter position.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;
using NLog;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_2 : CzgBlocksLoadAlgorithm_4_5_0_1
    {
        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);

            // The CPU SV check runs first and the SV check sits in its else branch, so a
            // CzgCpuSvBlock never reaches LoadSVSensorBlockParams, even if it is also a
            // CzgSvBlock.
            CzgCpuSvBlock cpu_sv_block = block as CzgCpuSvBlock;
            if (cpu_sv_block != null)
            {
                if (elementReader.DocumentReader.SectionExists(cpu_sv_block.Name))
                {
                    LoadCpuSvBlockParams(elementReader.DocumentReader.Section(cpu_sv_block.Name), cpu_sv_block);
                }
            }
            else
            {
                CzgSvBlock sensorBlockSMV = block as CzgSvBlock;
                if (sensorBlockSMV != null)
                {
                    if (elementReader.DocumentReader.SectionExists(sensorBlockSMV.Name))
                    {
                        LoadSVSensorBlockParams(elementReader.DocumentReader.Section(sensorBlockSMV.Name), sensorBlockSMV);
                    }
                }
            }
        }

        protected virtual void LoadSVSensorBlockParams(IETALSectionReader section, CzgSvBlock sensorBlockSMV)
        {
            // Existing ASDUs are cleared first. One ASDU is then created per element and added to
            // the block before its fields are filled.
            sensorBlockSMV.Clear();
            foreach (int keyIndex in 1.UpTo(section.GetElementsCount()))
            {
                IETALElementReader sectionReader = section.Element(keyIndex);
                CzgSvBlockASDU asdu = new CzgSvBlockASDU(sensorBlockSMV);
                sensorBlockSMV.AddASDU(asdu);
                
                // Parameter 0 is a one-based index into the configuration's SMV address
                // identifiers. A stored 0, a negative value, or a value past the end leaves SVID
                // null. With two identifiers, a stored 2 picks entry 1 and a stored 3 gives null.
                int svid_index = sectionReader.ParameterAsInt(0) - 1;
                asdu.SVID = sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers.Count > svid_index && svid_index >= 0 ?
                            sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers[sectionReader.ParameterAsInt(0) - 1] :
                            null;

                asdu.DataSetType = (LZG2.Blocks.SV.SVDataSetType)sectionReader.ParameterAsInt(4);
                // Both masks are cast to ushort, so only the low 16 bits of the stored integer are
                // kept.
                asdu.CurrentMask = (ushort)sectionReader.ParameterAsInt(5);

                asdu.VoltageMask = (ushort)sectionReader.ParameterAsInt(9);
            }
        }

        /// <summary>
        /// Empty hook: the CPU SV block's section is found and opened, but nothing is read from it
        /// at this level.
        /// </summary>
        protected virtual void LoadCpuSvBlockParams(IETALSectionReader section, CzgCpuSvBlock cpuSvBlock)
        {
        }

        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);
            // Recept block and virtual input circuits both keep EnableInverse at parameter 16;
            // recept circuits in input/output blocks keep it at parameter 20.
            circuit.EnableInverse = elementReader.ParameterAsBool(16);
        }

        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadVirtualInputBlockCircuit(elementReader, block, circuit);
            circuit.EnableInverse = elementReader.ParameterAsBool(16);
        }
        protected override void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
        {
            base.LoadInputOutputBlockCircuit(elementReader, circuit);
            CzgReceptBlockCircuit2 receptCircuit = circuit as CzgReceptBlockCircuit2;
            if (receptCircuit != null)
            {
                receptCircuit.EnableInverse = elementReader.Parameter(20).AsBool();
            }
        }
    }
}
