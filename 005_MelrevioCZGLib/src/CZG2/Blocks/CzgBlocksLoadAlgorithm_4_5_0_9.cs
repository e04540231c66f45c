using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_9 : CzgBlocksLoadAlgorithm_4_5_0_8
    {
        #region Overrides of CzgBlocksLoadAlgorithm_4_5_0_8

        protected override void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock block)
        {
            base.LoadSupplyAndControlBlockCircuits(componentReader, block);

            var config = OwnerHelper.GetOwner<CzgConfig2>(block);
            if(config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion)"5.0.0.1")
                return;

            // The loop casts each circuit, so Circuits must hold only CzgDigitalBlockCircuit
            // instances or the cast throws.
            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                // Circuit indexes are 0-based while document elements are 1-based, so circuit 0
                // reads element 1.
                int num = circuit.Index + 1;
                IETALElementReader elementReader = componentReader.Element(num);
                elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
                elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
            }
        }

        protected override void LoadVirtualAnalogInputBlockInputs(IETALSectionReader componentReader, CzgVirtualAnalogInputBlock block)
        {
            base.LoadVirtualAnalogInputBlockInputs(componentReader, block);
            var config = OwnerHelper.GetOwner<CzgConfig2>(block);
            if (config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion) "5.0.0.1")
                return;

            // Element num supplies the name of Inputs[num - 1], so the walk follows input order
            // rather than each input's Index.
            foreach(var num in 1.UpTo(block.Inputs.Count))
            {
                var elementReader = componentReader.Element(num);
                CzgVirtualAnalogInput input = block.Inputs[num - 1];
                elementReader.ReadNamedParameterFromResource(0, string.Empty, input.Name_Param);
            }
        }

        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);
            // The config is found from the circuit itself, so a circuit not attached under a
            // CzgConfig2 skips the names.
            var config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (config != null && config.CzgVersion != (CZGVersion) "5.0.0.0" && config.CzgVersion != (CZGVersion) "5.0.0.1")
            {
                elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
                elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
                // Only a circuit that has a cabinet switch gets that switch's name from parameter
                // 12.
                if (circuit.CabinetDigitalInputSwitch != null)
                    elementReader.ReadNamedParameterFromResource(12, string.Empty, circuit.CabinetDigitalInputSwitch.Name_Param);
            }

            // This runs whether or not the names were read. Only the owning block's
            // ProgrammedInputSupport flag decides whether parameters 18 to 25 fill the threshold,
            // impulse-voltage and current fields.
            if (circuit.Owner.ProgrammedInputSupport)
            {
                circuit.Threshold = elementReader.ParameterAsInt(18);
                circuit.ReleaseThreshold = elementReader.ParameterAsInt(19);
                circuit.StartImpulsVoltage = elementReader.ParameterAsInt(20);
                circuit.RestartImpulsVoltage = elementReader.ParameterAsInt(21);
                circuit.CurrentDuration = elementReader.ParameterAsInt(22);
                circuit.CurrentAmp = elementReader.ParameterAsInt(23);
                circuit.TriggeredCurrent = elementReader.ParameterAsInt(24);
                circuit.UnTriggeredCurrent = elementReader.ParameterAsInt(25);
            }

        }

        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadVirtualInputBlockCircuit(elementReader, block, circuit);
            var config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion) "5.0.0.1")
                return;

            elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
            elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
        }

        protected override void LoadIndicationBlockCircuits(IETALSectionReader componentReader, CzgIndicationBlock block)
        {
            base.LoadIndicationBlockCircuits(componentReader, block);
            var config = OwnerHelper.GetOwner<CzgConfig2>(block);
            if (config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion) "5.0.0.1")
                return;

            // Indication circuits are cast in the loop, so the block's Circuits must hold only
            // CzgIndicationBlockCircuit instances or the cast throws.
            foreach (CzgIndicationBlockCircuit circuit in block.Circuits)
            {
                int num = circuit.Index + 1;
                IETALElementReader elementReader = componentReader.Element(num);
                elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
                elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
            }
        }

        protected override void LoadDigitalOutputsBlockCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit circuit)
        {
            base.LoadDigitalOutputsBlockCircuit(elementReader, circuit);
            var config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion) "5.0.0.1")
                return;

            elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
            elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
        }

        protected override void LoadVirtualBlockCircut(IETALSectionReader componentReader, CzgVirtualBlockCircuit circuit)
        {
            base.LoadVirtualBlockCircut(componentReader, circuit);
            var config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (config == null || config.CzgVersion == (CZGVersion) "5.0.0.0" || config.CzgVersion == (CZGVersion) "5.0.0.1")
                return;

            // The element is fetched here by Index + 1 because this override receives the whole
            // section, not an element reader.
            IETALElementReader elementReader = componentReader.Element(circuit.Index + 1);
            elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
            elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
        }

        protected override void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
        {
            base.LoadInputOutputBlockCircuit(elementReader, circuit);
            var config = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (config != null && (config.CzgVersion != (CZGVersion) "5.0.0.0" && config.CzgVersion != (CZGVersion) "5.0.0.1"))
            {
                elementReader.ReadNamedParameterFromResource(0, string.Empty, circuit.Name_Param);
                elementReader.ReadNamedParameterFromResource(7, string.Empty, circuit.FullName_Param);
                // Only a CzgReceptBlockCircuit2 goes on to the cabinet switch check; other in/out
                // circuits stop after the two names.
                var receptCircuit = circuit as CzgReceptBlockCircuit2;
                if (receptCircuit != null)
                {
                    // Parameter 11 is a 1-based cabinet input number: a stored 0 gives -1, and
                    // then the switch name at parameter 12 is not read.
                    int cabinetInputNum = elementReader.Parameter(11).AsInt() - 1;
                    // если входной сигнал не является виртуальным()
                    if (cabinetInputNum >= 0)
                        elementReader.ReadNamedParameterFromResource(12, string.Empty, receptCircuit.CabinetDigitalInputSwitch.Name_Param);
                }
            }

            // These are the same programmed-input fields as for receptive circuits, shifted four
            // places to parameters 22 to 29 in this element layout. They are again read regardless
            // of the version guard.
            if (circuit.Owner.ProgrammedInputSupport)
            {
                circuit.Threshold = elementReader.ParameterAsInt(22);
                circuit.ReleaseThreshold = elementReader.ParameterAsInt(23);
                circuit.StartImpulsVoltage = elementReader.ParameterAsInt(24);
                circuit.RestartImpulsVoltage = elementReader.ParameterAsInt(25);
                circuit.CurrentDuration = elementReader.ParameterAsInt(26);
                circuit.CurrentAmp = elementReader.ParameterAsInt(27);
                circuit.TriggeredCurrent = elementReader.ParameterAsInt(28);
                circuit.UnTriggeredCurrent = elementReader.ParameterAsInt(29);
            }
        }

        /// <summary>
        /// Replaces the inherited sensor SV loading: the block is cleared and rebuilt with one ASDU
        /// per element. Each ASDU reads its SVID by 1-based position, then slice frequency,
        /// data-set type, and the current and voltage masks from parameters 5 and 9.
        /// </summary>
        protected override void LoadSVSensorBlockParams(IETALSectionReader section, CzgSvBlock sensorBlockSMV)
        {
            sensorBlockSMV.Clear();
            foreach (int num in 1.UpTo(section.GetElementsCount()))
            {
                var elementReader = section.Element(num);
                var item = new CzgSvBlockASDU(sensorBlockSMV);
                sensorBlockSMV.AddASDU(item);
                var idx = elementReader.ParameterAsInt(0) - 1;
                // Parameter 0 equal to 4 gives idx 3 and picks the fourth identifier if the list
                // holds more than 3; 0 or an index past the end yields null.
                item.SVID = !(sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers.Count > idx && idx >= 0)? null : sensorBlockSMV.Owner.Owner.SmvBlockAddressIdentifiers[elementReader.ParameterAsInt(0) - 1];
                var sliceFrequency = elementReader.ParameterAsInt(1, 1);
                // A stored 0 is replaced by 1, as is a missing value through the default, so
                // SliceFrequency is never 0.
                item.SliceFrequency = sliceFrequency == 0 ? 1 : sliceFrequency;
                item.DataSetType = (SVDataSetType)elementReader.ParameterAsInt(4);
                item.CurrentMask = (ushort)elementReader.ParameterAsInt(5);
                item.VoltageMask = (ushort)elementReader.ParameterAsInt(9);
            }
        }

        protected override void LoadSensorBlockOutputs(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock)
        {
            base.LoadSensorBlockOutputs(componentReader, sensorBlock);

            var elemCount = componentReader.GetElementsCount();
            for (int i = 0; i < elemCount; ++i)
            {
                IETALElementReader elementReader = componentReader.Element(i + 1);
                // Elements and outputs are paired by position. Elements beyond the output count
                // get null from ElementAtOrDefault and are skipped, and outputs beyond the element
                // count keep what the base set.
                CzgSensorOutput2 sensorOutput = sensorBlock.Outputs.ElementAtOrDefault(i);
                if (sensorOutput == null)
                    continue;

                sensorOutput.ReverseCurrent = elementReader.ParameterAsBool(0, false);
            }
        }

        #endregion
    }
}
