using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_5_0_9 : CzgBlocksSaveAlgorithm_4_5_0_8
    {
        protected override void SaveSupplyAndControlBlockCircuits(IETALWriter etalSaver, string sectionName, CzgSupplyAndControlBlock block)
        {
            base.SaveSupplyAndControlBlockCircuits(etalSaver, sectionName, block);

            var czg = OwnerHelper.GetOwner<CzgConfig2>(block);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                // Keys are Index + 1, so the circuit with Index 0 is stored under key 1, matching
                // the 1-based rows used by the other writers.
                var key = circuit.Index + 1;
                etalSaver.WriteElementNamedParameterToResource(sectionName, key, 0, circuit.Name_Param);
                etalSaver.WriteElementNamedParameterToResource(sectionName, key, 7, circuit.FullName_Param);
            }
        }

        protected override void SaveVirtualAnalogInputs(IETALWriter etalSaver, string sectionName, CzgVirtualAnalogInputBlock block)
        {
            base.SaveVirtualAnalogInputs(etalSaver, sectionName, block);

            var czg = OwnerHelper.GetOwner<CzgConfig2>(block);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            // Virtual analog inputs have only a short name, written at 0 under key Index + 1.
            foreach (CzgVirtualAnalogInput input in block.Inputs)
                etalSaver.WriteElementNamedParameterToResource(sectionName, input.Index + 1, 0, input.Name_Param);
        }

        protected override void SaveReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);

            // Here the version test guards only the texts; SaveProgrammedReceptBlockCircuit still
            // runs when there is no owning configuration or the version is excluded.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(receptCircuit);
            if (czg != null
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
            {
                elementWriter.WriteNamedParameterToResource(0, receptCircuit.Name_Param);
                elementWriter.WriteNamedParameterToResource(7, receptCircuit.FullName_Param);
                // Register 12 holds the name of the cabinet digital input switch linked to the
                // circuit.
                if (receptCircuit.CabinetDigitalInputSwitch != null)
                    elementWriter.WriteNamedParameterToResource(12, receptCircuit.CabinetDigitalInputSwitch.Name_Param);
                else
                {
                    // Without a switch, an empty string is written under each of the Ru, En and Es
                    // language keys, taken from the enum member names, so register 12 exists in
                    // all three languages.
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.Ru.ToString(), string.Empty);
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.En.ToString(), string.Empty);
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.Es.ToString(), string.Empty);
                }
            }

            SaveProgrammedReceptBlockCircuit(elementWriter, receptCircuit);
        }

        /// <summary>
        /// Overridable so a later revision can change what follows the receptor registers; here the
        /// programmed-input block starts at register 18, right after the Id that 4_5_0_3 writes at
        /// 17.
        /// </summary>
        protected virtual void SaveProgrammedReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            SaveProgrammedInputs(elementWriter, receptCircuit, 18);
        }

        /// <summary>
        /// Writes eight consecutive registers, index to index + 7, and only when the owning block
        /// has ProgrammedInputSupport. With index 18 that is 18 to 25; with 22 it is 22 to 29.
        /// Owner is read with no null check, so the circuit must belong to a block.
        /// </summary>
        protected void SaveProgrammedInputs(IETALElementWriter elementWriter, CzgDigitalBlockCircuit receptCircuit, int index)
        {
            if (receptCircuit.Owner.ProgrammedInputSupport)
            {
                elementWriter.WriteParameter(index, receptCircuit.Threshold);
                elementWriter.WriteParameter(index + 1, receptCircuit.ReleaseThreshold);
                elementWriter.WriteParameter(index + 2, receptCircuit.StartImpulsVoltage);
                elementWriter.WriteParameter(index + 3, receptCircuit.RestartImpulsVoltage);
                elementWriter.WriteParameter(index + 4, receptCircuit.CurrentDuration);
                elementWriter.WriteParameter(index + 5, receptCircuit.CurrentAmp);
                elementWriter.WriteParameter(index + 6, receptCircuit.TriggeredCurrent, 0);
                elementWriter.WriteParameter(index + 7, receptCircuit.UnTriggeredCurrent, 0);
            }
        }

        protected override void SaveVirtualInputBlockCircuit(IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);
            // Virtual input circuits use the caller's circuitKey, not Index + 1, so the names land
            // under whatever key the base wrote.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 0, circuit.Name_Param);
            etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 7, circuit.FullName_Param);
        }

        protected override void SaveIndicationBlockCircuits(IETALWriter etalSaver, string sectionName, CzgIndicationBlock block)
        {
            base.SaveIndicationBlockCircuits(etalSaver, sectionName, block);

            // Indication block circuits get the name pair per circuit, keyed Index + 1 as for the
            // supply and control block.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(block);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            foreach (CzgIndicationBlockCircuit circuit in block.Circuits)
            {
                var key = circuit.Index + 1;
                etalSaver.WriteElementNamedParameterToResource(sectionName, key, 0, circuit.Name_Param);
                etalSaver.WriteElementNamedParameterToResource(sectionName, key, 7, circuit.FullName_Param);
            }
        }

        protected override void SaveDigitalOutputsBlockCircuit(IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            base.SaveDigitalOutputsBlockCircuit(elementWriter, relayCircuit);

            // Relay circuits are written through an element writer that already addresses the row,
            // so only the parameter number is passed.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(relayCircuit);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            elementWriter.WriteNamedParameterToResource(0, relayCircuit.Name_Param);
            elementWriter.WriteNamedParameterToResource(7, relayCircuit.FullName_Param);
        }

        protected override void SaveVirtualBlockCircuit(IETALWriter etalSaver, string sectionName, CzgVirtualBlockCircuit circuit, int circuitKey)
        {
            base.SaveVirtualBlockCircuit(etalSaver, sectionName, circuit, circuitKey);

            // Same name pair as for virtual input circuits, under the key supplied by the caller.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (czg == null
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                || czg.CzgVersion == (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                return;

            etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 0, circuit.Name_Param);
            etalSaver.WriteElementNamedParameterToResource(sectionName, circuitKey, 7, circuit.FullName_Param);
        }

        protected override void SaveInputOutputBlockCircuit(IETALElementWriter elementWriter, CzgDigitalBlockCircuit circuit)
        {
            base.SaveInputOutputBlockCircuit(elementWriter, circuit);

            // Follows the receptor circuit pattern: the names depend on the version, the
            // programmed inputs do not.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(circuit);
            if (czg != null
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
            {
                elementWriter.WriteNamedParameterToResource(0, circuit.Name_Param);
                elementWriter.WriteNamedParameterToResource(7, circuit.FullName_Param);
            }

            SaveProgrammedInputOutputBlockCircuit(elementWriter, circuit);
        }

        protected virtual void SaveProgrammedInputOutputBlockCircuit(IETALElementWriter elementWriter, CzgDigitalBlockCircuit receptCircuit)
        {
            // Input/output circuits put the programmed-input block at registers 22 to 29.
            SaveProgrammedInputs(elementWriter, receptCircuit, 22);
        }

        protected override void SaveInOutBlockReceptCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);

            // Only the switch name at 12 is added here; this method writes no name pair at 0 and 7
            // and no programmed inputs for in/out block receptor circuits.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(receptCircuit);
            if (czg != null
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0"
                && czg.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
            {
                if (receptCircuit.CabinetDigitalInputSwitch != null)
                    elementWriter.WriteNamedParameterToResource(12, receptCircuit.CabinetDigitalInputSwitch.Name_Param);
                else
                {
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.Ru.ToString(), string.Empty);
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.En.ToString(), string.Empty);
                    elementWriter.WriteNamedParameterToResource(12, Melrevio.CZGLib.CZG.CzgLangsMask.Es.ToString(), string.Empty);
                }
            }
        }

        /// <summary>
        /// Сохраняет блок аналоговых каналов с номером частоты выборки
        /// </summary>
        protected override void SaveSVSensorBlock(IETALWriter czgSaver, string sectionName, CzgSvBlock sensorBlockSmvModified)
        {
            // Replaces the inherited layout without calling base. The sampling frequency number
            // takes parameter 1, the multicast address fields shift to 2 and 3, and the QVLAN
            // position of the older layout is dropped. Each row still has thirteen parameters, 0
            // to 12.
            var count = 1; //Индекс начинается с 1
            foreach (var smvChannel in sensorBlockSmvModified.ASDUs)
            {
                czgSaver.WriteElementParameter(sectionName, count, 0, smvChannel.SVID != null ? smvChannel.SVID.Index + 1 : 0); //Номер подключения SMV (должен начинаться с 1)
                czgSaver.WriteElementParameter(sectionName, count, 1, smvChannel.SliceFrequency);   //Номер частоты выборки аналоговых значений
                czgSaver.WriteElementParameter(sectionName, count, 2, "r");                         //IP6-адрес группы multicast
                czgSaver.WriteElementParameter(sectionName, count, 3, "r");                         //Мультикаст MAC-адрес группы канала
                czgSaver.WriteElementParameter(sectionName, count, 4, (int)smvChannel.DataSetType); //Набор данных (событийный, постоянный)
                czgSaver.WriteElementParameter(sectionName, count, 5, (int)smvChannel.CurrentMask); //Маска аналоговых величин тока
                czgSaver.WriteElementParameter(sectionName, count, 6, "r");     //Интервал дискретизации данных в микросекундах (если 0, качество снизилось)
                czgSaver.WriteElementParameter(sectionName, count, 7, "r");     //Частота дискретизации данных в герцах
                czgSaver.WriteElementParameter(sectionName, count, 8, "r");     //Код формата данных
                czgSaver.WriteElementParameter(sectionName, count, 9, (int)smvChannel.VoltageMask); //Маска аналоговых величин напряжения
                czgSaver.WriteElementParameter(sectionName, count, 10, "r");    //номер диапазона для первого аналогового канала (0..11)
                czgSaver.WriteElementParameter(sectionName, count, 11, "r");    //Номер диапазона для последнего аналогового канала (0..11)
                czgSaver.WriteElementParameter(sectionName, count, 12, "r");    //количество аналоговых каналов
                count++;
            }
        }

        protected override void SaveSensorBlockOutputs(IETALWriter etalSaver, string sectionName, CzgSensorBlock2 sensorBlock)
        {
            base.SaveSensorBlockOutputs(etalSaver, sectionName, sensorBlock);

            // Rows are keyed index + 1; index stays below Count, so ElementAtOrDefault yields null
            // only for an entry that is itself null.
            for (var index = 0; index < sensorBlock.Outputs.Count; index++)
            {
                var output = sensorBlock.Outputs.ElementAtOrDefault(index);
                // The row writer is obtained before the null check, so a null output still has its
                // row requested but gets no ReverseCurrent parameter.
                var writer = etalSaver.WriteSection(sectionName).WriteElement(index + 1);
                if (output == null)
                    continue;
                writer.WriteParameter(0, output.ReverseCurrent);
            }

            // The section is typed "BlockBits2" even when Outputs is empty.
            etalSaver.SetComponentType(sectionName, "BlockBits2");
        }
    }
}
