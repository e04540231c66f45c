using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksSaveAlgorithm_4_5_1_1 : CzgBlocksSaveAlgorithm_4_5_1_0
    {
        protected override void SaveSupplyAndControlBlockCircuits(IETALWriter etalSaver, string sectionName, CzgSupplyAndControlBlock block)
        {
            base.SaveSupplyAndControlBlockCircuits(etalSaver, sectionName, block);

            CzgConfig2 config = block.GetOwner<CzgConfig2>();
            if (config != null && (config.CzgVersion == (CZGVersion)"5.0.0.0" ||
                                   config.CzgVersion == (CZGVersion)"5.0.0.1"))
                return;

            if (block.IsAllowTimeDelay)
            {
                // Запись параметров для циркуляра выдержки времени
                for (int i = 0; i < block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay).Count(); i++)
                {
                    // The filter is rebuilt on every pass, both for the count and for ElementAt,
                    // so the i-th non-relay recept circuit is picked by its position among those
                    // circuits. Relay circuits and non-recept circuits are skipped.
                    CzgReceptBlockCircuit2 circuit = block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay).ElementAt(i);
                    int index = circuit.Index + 1;

                    // Delays are written as whole milliseconds and the cast drops the fraction, so
                    // 12.7 ms is stored as 12.
                    etalSaver.WriteElementParameter(sectionName, index, 9, (int)circuit.WorkDt.TotalMilliseconds);
                    etalSaver.WriteElementParameter(sectionName, index, 10, (int)circuit.ReturnDt.TotalMilliseconds);
                }
            }

            if (block.ProgrammedInputSupport || block.ContainDigitalInputCircuits)
            {
                // Запись параметров для циркуляра ПрогЦ1
                for (int i = 0; i < block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay).Count(); i++)
                {
                    // When the time-delay branch also ran, parameters 9 and 10 are written a
                    // second time here, with the same values.
                    CzgReceptBlockCircuit2 circuit = block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay).ElementAt(i);
                    int index = circuit.Index + 1;

                    etalSaver.WriteElementParameter(sectionName, index, 9, (int)circuit.WorkDt.TotalMilliseconds);
                    etalSaver.WriteElementParameter(sectionName, index, 10, (int)circuit.ReturnDt.TotalMilliseconds);
                    etalSaver.WriteElementParameter(sectionName, index, 11, circuit.Activated);
                    etalSaver.WriteElementParameter(sectionName, index, 12, circuit.ValueOnDeactivate);
                    etalSaver.WriteElementParameter(sectionName, index, 13, circuit.Inverse);
                    etalSaver.WriteElementParameter(sectionName, index, 14, circuit.BlockSlotName);
                    etalSaver.WriteElementParameter(sectionName, index, 15, circuit.ConnectorNumberInBlockSlot);
                    // Linked objects are stored as one-based indices, with 0 meaning none: an
                    // active-state entry at index 4 writes 5, and a missing one writes 0.
                    etalSaver.WriteElementParameter(sectionName, index, 18, circuit.ShakfDigitalInputActiveState.Maybe(x => x.Index + 1, 0));
                    etalSaver.WriteElementParameter(sectionName, index, 19, circuit.DigitalCabinetInput.Maybe(x => x.Index + 1, 0));
                    if (circuit.CabinetDigitalInputSwitch != null)
                    {
                        etalSaver.WriteElementParameter(sectionName, index, 16, circuit.CabinetDigitalInputSwitch.LzgCabinetElement.Index + 1);
                        etalSaver.WriteElementParameter(sectionName, index, 17, circuit.CabinetDigitalInputSwitch.Name_Param.Ru);
                        etalSaver.WriteElementParameter(sectionName, index, 20, circuit.CabinetDigitalInputSwitch.Name_Param.En);
                        etalSaver.WriteElementNamedParameterToResource(sectionName, index, 17, circuit.CabinetDigitalInputSwitch.Name_Param);
                    }
                    else
                    {
                        // Without a switch the slots are still filled: 0 for the element, empty
                        // names, and an empty resource entry for each of the Ru, En and Es
                        // languages.
                        etalSaver.WriteElementParameter(sectionName, index, 16, 0);
                        etalSaver.WriteElementParameter(sectionName, index, 17, string.Empty);
                        etalSaver.WriteElementParameter(sectionName, index, 20, string.Empty);
                        etalSaver.WriteElementNamedParameterToResource(sectionName, index, 17, CzgLangsMask.Ru.ToString(), string.Empty);
                        etalSaver.WriteElementNamedParameterToResource(sectionName, index, 17, CzgLangsMask.En.ToString(), string.Empty);
                        etalSaver.WriteElementNamedParameterToResource(sectionName, index, 17, CzgLangsMask.Es.ToString(), string.Empty);
                    }

                    etalSaver.WriteElementParameter(sectionName, index, 21, circuit.EnableInverse);
                    etalSaver.WriteElementParameter(sectionName, index, 22, circuit.Id);

                    if (block.ContainDigitalInputCircuits)
                    {
                        // The settings template is written only for blocks that contain digital
                        // input circuits, not for blocks that only support programmed inputs.
                        etalSaver.WriteElementParameter(sectionName, index, 31, circuit.SettingsTemplate.Maybe(x => x.Index + 1, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Empty override: nothing is written per circuit through this hook;
        /// SaveSupplyAndControlBlockCircuits writes these parameters by section name.
        /// </summary>
        protected override void SaveProgrammedReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
        }

        /// <summary>
        /// Empty override: input/output circuits likewise get nothing written through this hook at
        /// this level.
        /// </summary>
        protected override void SaveProgrammedInputOutputBlockCircuit(IETALElementWriter elementWriter, CzgDigitalBlockCircuit receptCircuit)
        {

        }
        
        protected override void SaveSwitchgearControlBlockCircuits(IETALWriter etalSaver, string sectionName, CzgSwitchgearControlBlock block)
        {
            // Unlike the supply-and-control path, this one also returns when there is no
            // CzgConfig2 owner, because the config's physical value list is needed below.
            CzgConfig2 config = block.GetOwner<CzgConfig2>();
            if (config == null || config.CzgVersion == (CZGVersion)"5.0.0.0" ||
                config.CzgVersion == (CZGVersion)"5.0.0.1")
                return;

            // The base method is not called, so this method writes the whole section. Modules and
            // circuits both use element key Index + 1 in this same section.
            IETALSectionWriter sectionWriter = etalSaver.WriteSection(sectionName);

            foreach (SwitchgearControlModules module in block.Modules)
            {
                var elementWriter = sectionWriter.WriteElement(module.Index + 1);
                // Parameter 3 holds what the configuration's physical value list returns from
                // GetValueNumber for the module's DelaysOutRelay, not the delay itself.
                var delays = config.PhysicalValueList.GetValueNumber(module.DelaysOutRelay);
                elementWriter.WriteParameter(3, delays);
            }

            foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
            {
                var elementWriter = sectionWriter.WriteElement(circuit.Index + 1);
                SaveSwitchgearControlBlockCircuit(elementWriter, circuit);
            }
        }

        /// <summary>
        /// Writes the names every circuit has, then dispatches on runtime type. A circuit that is
        /// both a relay and a recept circuit gets both sets, and the recept set is written second.
        /// </summary>
        private static void SaveSwitchgearControlBlockCircuit(IETALElementWriter elementWriter,
            CzgDigitalBlockCircuit circuit)
        {
            elementWriter.WriteParameter(10, circuit.Name_Param.Ru);
            elementWriter.WriteParameter(11, circuit.Name_Param.En);

            // Each name pair goes to two plain parameters, Ru then En, and also to a resource
            // entry keyed by the first of the two positions.
            elementWriter.WriteNamedParameterToResource(10, circuit.Name_Param);

            elementWriter.WriteParameter(17, circuit.FullName_Param.Ru);
            elementWriter.WriteParameter(18, circuit.FullName_Param.En);

            elementWriter.WriteNamedParameterToResource(17, circuit.FullName_Param);

            CzgRelayBlockCircuit relayCircuit = circuit as CzgRelayBlockCircuit;
            if (relayCircuit != null)
            {
                SaveSwitchgearControlBlockRelayCircuit(elementWriter, relayCircuit);
            }

            CzgReceptBlockCircuit2 receptCircuit = circuit as CzgReceptBlockCircuit2;
            if (receptCircuit != null)
            {
                SaveSwitchgearControlBlockReceptCircuit(elementWriter, receptCircuit);
            }
        }

        /// <summary>
        /// Parameter 15 is always 0 here. The return delay goes to 16 in whole milliseconds, and
        /// Belonging goes to 28 as its integer value.
        /// </summary>
        private static void SaveSwitchgearControlBlockRelayCircuit(IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            elementWriter.WriteParameter(12, relayCircuit.SignalFixing);
            elementWriter.WriteParameter(13, relayCircuit.SignalSettingChangeEnabled);
            elementWriter.WriteParameter(14, relayCircuit.Relay);
            elementWriter.WriteParameter(15, 0);
            elementWriter.WriteParameter(16, (int)relayCircuit.ReturnDt.TotalMilliseconds);
            elementWriter.WriteParameter(28, (int)relayCircuit.Belonging);
        }

        private static void SaveSwitchgearControlBlockReceptCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            elementWriter.WriteParameter(1, receptCircuit.MaxWorkDt_UUK, 0);
            // The actual working time is skipped when the circuit reports an input error, and
            // parameter 2 is left unwritten.
            if (!receptCircuit.InputError)
                elementWriter.WriteParameter(2, receptCircuit.WorkDt_UUK, 0);

            // The relay writer also uses parameters 15, 16 and 28; for a recept circuit, parameter
            // 28 is written as 0.
            elementWriter.WriteParameter(15, (int)receptCircuit.WorkDt.TotalMilliseconds);
            elementWriter.WriteParameter(16, (int)receptCircuit.ReturnDt.TotalMilliseconds);


            elementWriter.WriteParameter(19, receptCircuit.BlockSlotName);
            elementWriter.WriteParameter(20, receptCircuit.ConnectorNumberInBlockSlot);

            elementWriter.WriteParameter(23, receptCircuit.ShakfDigitalInputActiveState.Maybe(x => x.Index + 1, 0));
            elementWriter.WriteParameter(24, receptCircuit.DigitalCabinetInput.Maybe(x => x.Index + 1, 0));
            elementWriter.WriteParameter(25, receptCircuit.Activated);
            elementWriter.WriteParameter(26, receptCircuit.ValueOnDeactivate);

            // Switch data follows the supply-and-control layout at other positions: the one-based
            // element index at 21, names at 22 and 27, and the resource keyed by 22.
            if (receptCircuit.CabinetDigitalInputSwitch != null)
            {
                elementWriter.WriteParameter(21, receptCircuit.CabinetDigitalInputSwitch.LzgCabinetElement.Index + 1);

                elementWriter.WriteParameter(22, receptCircuit.CabinetDigitalInputSwitch.Name_Param.Ru);
                elementWriter.WriteParameter(27, receptCircuit.CabinetDigitalInputSwitch.Name_Param.En);

                elementWriter.WriteNamedParameterToResource(22, receptCircuit.CabinetDigitalInputSwitch.Name_Param);
            }
            else
            {
                elementWriter.WriteParameter(21, 0);
                elementWriter.WriteParameter(22, string.Empty);
                elementWriter.WriteParameter(27, string.Empty);

                elementWriter.WriteNamedParameterToResource(22, CzgLangsMask.Ru.ToString(), string.Empty);
                elementWriter.WriteNamedParameterToResource(22, CzgLangsMask.En.ToString(), string.Empty);
                elementWriter.WriteNamedParameterToResource(22, CzgLangsMask.Es.ToString(), string.Empty);
            }

            elementWriter.WriteParameter(28, 0);
            elementWriter.WriteParameter(29, receptCircuit.Inverse);
            elementWriter.WriteParameter(30, receptCircuit.EnableInverse);

            elementWriter.WriteParameter(31, receptCircuit.Id);
            // The template is written as a one-based index, or 0 when there is none.
            var templ = receptCircuit.SettingsTemplate;
            elementWriter.WriteParameter(32, templ.Maybe(x => x.Index + 1, 0));
        }
        
        protected override void SaveSVSensorBlock(IETALWriter czgSaver, string sectionName, CzgSvBlock sensorBlockSmvModified)
        {
            // The owning configuration selects the layout through IsCpSvVersion, and no version is
            // skipped on this path.
            CzgConfig2 config = sensorBlockSmvModified.GetOwner<CzgConfig2>();
            int section_num = 1;
            bool isCpSvVersion = config.IsCpSvVersion();

            // Non-CpSv layouts keep the base output, then add the control block and config version
            // to element N of the block section. N counts only ASDUs with no OwnerReservationSv:
            // with ASDUs A, reserved B and C, A writes element 1 and C writes element 2.
            if (isCpSvVersion == false)
            {
                base.SaveSVSensorBlock(czgSaver, sectionName, sensorBlockSmvModified);
                foreach (CzgSvBlockASDU asdu in sensorBlockSmvModified.ASDUs)
                {
                    if (asdu.OwnerReservationSv != null)
                        continue;
                    czgSaver.WriteElementParameter(sectionName, section_num, 2, asdu.ControlBlock);
                    // The post-increment moves to the next element only after both parameters of
                    // this ASDU are written.
                    czgSaver.WriteElementParameter(sectionName, section_num++, 3, (long) asdu.SVConfigVersion);
                }
            }

            section_num = 1;
            foreach (CzgSvBlockASDU asdu in sensorBlockSmvModified.ASDUs)
            {
                // This loop keeps an ASDU that has an OwnerReservationSv when it is itself marked
                // IsReservationSV, so it can include ASDUs the first loop skipped. Its numbering
                // restarts at 1.
                if (asdu.OwnerReservationSv != null && asdu.IsReservationSV == false)
                    continue;

                // CpSv layouts name each part after the block and the ASDU's NameOfAsdu; other
                // layouts use ASDU plus the running number, such as ASDU1 and ASDU2.
                string sectionNameASDU = isCpSvVersion ? asdu.OwnerBlock.Name + "_ASDU_" + asdu.NameOfAsdu : "ASDU" + section_num;
                czgSaver.NewComponentPart(sectionNameASDU);
                czgSaver.SetComponentType(sectionNameASDU, "ASDU");

                for (int element_number = 0; element_number < asdu.ExternalReferences.Count; element_number++)
                {
                    CzgExternalReference link = asdu.ExternalReferences[element_number];
                    // Each external reference becomes one element, with keys starting at 1.
                    int temp = element_number + 1;

                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 0, link.IedName);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 1, link.LdInst);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 2, link.Prefix);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 3, link.LnClass);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 4, link.LnInst);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 5, link.DoName);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 6, link.DaName);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 7, link.IntAddr);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 8, link.Desc);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 9, link.ServiceType);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 10, link.SrcLDInst);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 11, link.SrcPrefix);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 12, link.SrcLNClass);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 13, link.SrcLNInst);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 14, link.SrcCBName);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 15, link.PLn);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 16, link.PDo);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 17, link.PDa);
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 18, link.PServT);
                    // Parameter 19 stores how many paths follow, and path i goes to parameter 20 +
                    // i, so a reference with 3 items fills 20, 21 and 22.
                    czgSaver.WriteElementParameter(sectionNameASDU, temp, 19, link.Count);
                    for (int item_index = 0; item_index < link.Count; item_index++)
                        czgSaver.WriteElementParameter(sectionNameASDU, temp, 20 + item_index, link[item_index].Path);
                }

                // Only parts that were actually written advance the number.
                section_num++;
            }
        }
    }
}
