namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System.Linq;
    using CZG;
    using CZG.Version;
    using CZGFileIO;
    using ETAL;
    using Syrotec.AltFXtension;
    using LZG;
    using LZG2.Blocks;
    using PhysicalValuesContainer;

    /// <summary>
    /// Each override keeps the base load and adds or replaces only the parameters that this format
    /// step introduces.
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_5_1_1 : CzgBlocksLoadAlgorithm_4_5_1_0
    {
        /// <summary>Загрузить контура блока управления электропитанием и оперативной связью</summary>
        /// <param name="componentReader">Читатель компонента</param>
        /// <param name="block">Блок управления электропитанием и оперативной связью</param>
        protected override void LoadSupplyAndControlBlockCircuits(IETALSectionReader componentReader, CzgSupplyAndControlBlock block)
        {
            base.LoadSupplyAndControlBlockCircuits(componentReader, block);

            // The owner may be null; then the version check is skipped and no template is bound,
            // but delays and cabinet links are still read.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(block);
            // Only these two exact versions return early; every other version, earlier or later,
            // goes on to the extra reads.
            if (czg != null &&
                (czg.CzgVersion == (CZGVersion)"5.0.0.0" || czg.CzgVersion == (CZGVersion)"5.0.0.1"))
            {
                // Последняя версия файла cpu 5.0.0.0 и 5.0.0.1, в которой нет временных уставок у входных сигналов
                // и последнюя версия файла CZG, в котором нет программируемых входов и выходов.
                return;
            }

            if (block.IsAllowTimeDelay)
            {
                // Relay circuits are skipped. For each input circuit, parameters 9 and 10 hold the
                // work and return delays in milliseconds, and a missing value falls back to the
                // class default.
                foreach (var circuit in block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay))
                {
                    // Circuit elements are offset by one from the circuit Index: Index 0 reads
                    // element 1, and Index 3 reads element 4.
                    int nextIndex = circuit.Index + 1;
                    var czReader = componentReader.Element(nextIndex);
                    circuit.WorkDt =
                        System.TimeSpan.FromMilliseconds(
                            czReader.Parameter(9).AsInt((int)CzgReceptBlockCircuit2.DefaultWorkDt.TotalMilliseconds));
                    circuit.ReturnDt =
                        System.TimeSpan.FromMilliseconds(
                            czReader.Parameter(10).AsInt((int)CzgReceptBlockCircuit2.DefaultReturnDt.TotalMilliseconds));
                }
            }

            // For blocks with programmed or digital inputs, the delays are read again here with
            // the activation, inversion, slot, connector and cabinet links, so this loop sets the
            // final WorkDt and ReturnDt.
            if (block.ProgrammedInputSupport || block.ContainDigitalInputCircuits)
            {
                foreach (CzgReceptBlockCircuit2 circuit in block.Circuits.OfType<CzgReceptBlockCircuit2>().Where(x => !x.Relay))
                {
                    int nextIndex = circuit.Index + 1;
                    var czReader = componentReader.Element(nextIndex);
                    circuit.WorkDt =
                        System.TimeSpan.FromMilliseconds(
                            czReader.Parameter(9).AsInt((int)CzgReceptBlockCircuit2.DefaultWorkDt.TotalMilliseconds));
                    circuit.ReturnDt =
                        System.TimeSpan.FromMilliseconds(
                            czReader.Parameter(10).AsInt((int)CzgReceptBlockCircuit2.DefaultReturnDt.TotalMilliseconds));
                    circuit.Activated = czReader.ParameterAsBool(11);
                    circuit.ValueOnDeactivate = czReader.ParameterAsBool(12);
                    circuit.Inverse = czReader.ParameterAsBool(13);
                    circuit.BlockSlotName = czReader.ParameterAsString(14);
                    circuit.ConnectorNumberInBlockSlot = czReader.ParameterAsInt(15);
                    // Parameter 16 is the 1-based cabinet element position, and 17 and 20 are its
                    // Russian and English names. This must run before the next line, which looks
                    // up states of the switch just assigned.
                    circuit.CabinetDigitalInputSwitch = LoadCabinetElement(czReader, circuit, 16, 17, 20);
                    circuit.ShakfDigitalInputActiveState = LoadShakfDigitalInputActiveState(czReader, circuit, 18);
                    circuit.DigitalCabinetInput = LoadDigitalCabinetInput(czReader, circuit, 19);

                    // Parameter 21 defaults to false when it is missing.
                    circuit.EnableInverse = czReader.ParameterAsBool(21, false);
                    circuit.Id = czReader.ParameterAsInt(22);

                    // A template is bound only when the circuit's block supports programmed inputs
                    // and the owner config is known, because the lookup uses the owner's
                    // ProgrammableValues.
                    if (circuit.Owner.ProgrammedInputSupport && czg != null)
                    {
                        // Parameter 31 is a 1-based template position. A value of 0, or one past
                        // the list, leaves the template and thresholds as they were; 3 with five
                        // templates selects ProgrammableValues[2].
                        var tempateIndex = czReader.ParameterAsInt(31, 0);
                        if (tempateIndex > 0 && tempateIndex <= czg.ProgrammableValues.Count)
                        {
                            var template = czg.ProgrammableValues[tempateIndex - 1];
                            circuit.SettingsTemplate = template;
                            // Besides the reference, the thresholds, impulse voltages and current
                            // settings are set on the circuit from the template's values.
                            circuit.Threshold = template.Threshold;
                            circuit.ReleaseThreshold = template.ReleaseThreshold;
                            circuit.StartImpulsVoltage = template.StartImpulseVoltage;
                            circuit.RestartImpulsVoltage = template.RestartImpulseVoltage;
                            circuit.CurrentDuration = template.CurrentDuration;
                            circuit.CurrentAmp = template.CurrentAmp;
                            circuit.TriggeredCurrent = template.TriggeredCurrent;
                            circuit.UnTriggeredCurrent = template.UnTriggeredCurrent;
                        }
                    }
                }
            }
        }

        /// <summary>Загрузить контура блока управления выключателем</summary>
        /// <param name="componentReader">Читатель компонента</param>
        /// <param name="switchgearControlBlock">Загружаемый блок управления выключателем</param>
        protected override void LoadSwitchgearControlBlockCircuits(IETALSectionReader componentReader, CzgSwitchgearControlBlock switchgearControlBlock)
        {
            base.LoadSwitchgearControlBlockCircuits(componentReader, switchgearControlBlock);
            // The owner config here serves only the debounce timer lookup; if it is null, the
            // timer is not set.
            var czg = OwnerHelper.GetOwner<CzgConfig2>(switchgearControlBlock);

            foreach (var module in switchgearControlBlock.Modules)
            {
                // The relay, state input and error circuits of each module are read from the
                // element at their Index plus one.
                var czReader = componentReader.Element(module.StateOutRelayCircuit.Index + 1);
                LoadSwitchgearControlBlockRelayCircuit(czReader, module.StateOutRelayCircuit);

                //  Таймер дребезга
                int delayTimerIndex = czReader.ParameterAsInt(3);
                // Parameter 3 is a 1-based position in the owner's physical value list; 2 takes
                // PhysicalValueList[1].Value. A value of 0, a missing list or an out-of-range
                // value leaves DelaysOutRelay unchanged.
                if (delayTimerIndex > 0 && czg != null && czg.PhysicalValueList != null && delayTimerIndex <= czg.PhysicalValueList.Count)
                    module.DelaysOutRelay = czg.PhysicalValueList[delayTimerIndex - 1].Value;

                // The module name is derived only when the block's LZG counterpart is a switchgear
                // control block that supplies the relay name suffix.
                var lzgBlock = switchgearControlBlock.LzgBlock as LzgSwitchgearControlBlock;
                if (lzgBlock != null)
                {
                    // The Ru name is tried first, then En, then Es, and the first that ends with
                    // its matching suffix (ordinal) loses that suffix. A name "Q1 state" with
                    // suffix " state" gives the module name "Q1"; if none matches, Name stays
                    // unchanged.
                    if (module.StateOutRelayCircuit.Name_Param.Ru.EndsWith(
                        lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Ru, System.StringComparison.Ordinal))
                    {
                        module.Name = module.StateOutRelayCircuit.Name_Param.Ru.Substring(0,
                            module.StateOutRelayCircuit.Name_Param.Ru.LastIndexOf(
                                lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Ru));
                    }
                    else if (module.StateOutRelayCircuit.Name_Param.En.EndsWith(
                        lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.En, System.StringComparison.Ordinal))
                    {
                        module.Name = module.StateOutRelayCircuit.Name_Param.En.Substring(0,
                            module.StateOutRelayCircuit.Name_Param.En.LastIndexOf(
                                lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.En));
                    }
                    else if (module.StateOutRelayCircuit.Name_Param.Es.EndsWith(
                        lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Es, System.StringComparison.Ordinal))
                    {
                        module.Name = module.StateOutRelayCircuit.Name_Param.Es.Substring(0,
                            module.StateOutRelayCircuit.Name_Param.Es.LastIndexOf(
                                lzgBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Es));
                    }
                }

                // The state and error inputs share the input circuit reader, whose parameter
                // layout differs from the relay reader's.
                czReader = componentReader.Element(module.StateDiscreteInputCircuit.Index + 1);
                LoadSwitchgearControlBlockInputCircuit(czReader, module.StateDiscreteInputCircuit);

                czReader = componentReader.Element(module.ModuleErrorsCircuit.Index + 1);
                LoadSwitchgearControlBlockInputCircuit(czReader, module.ModuleErrorsCircuit);
            }
        }

        /// <summary>Загрузить выходной контур блока управления выключателем</summary>
        /// <param name="elementReader">Елемент блока</param>
        /// <param name="czgRelayBlockCircuit">Загружаемый выходной контур</param>
        private void LoadSwitchgearControlBlockRelayCircuit(IETALElementReader elementReader, CzgRelayBlockCircuit czgRelayBlockCircuit)
        {
            // Names take parameters 10, 11, 17 and 18, so the relay's own settings sit at 12 to
            // 14, 16 and 28.
            ReadCircuitName(elementReader, czgRelayBlockCircuit);
            czgRelayBlockCircuit.SignalFixing = elementReader.ParameterAsBool(12);
            czgRelayBlockCircuit.SignalSettingChangeEnabled = elementReader.ParameterAsBool(13);
            czgRelayBlockCircuit.Relay = elementReader.ParameterAsBool(14);
            // Parameter 16 is read as a double and taken as milliseconds: 250 becomes a return
            // delay of 0.25 seconds.
            czgRelayBlockCircuit.ReturnDt = System.TimeSpan.FromMilliseconds(elementReader.ParameterAsDouble(16));
            // The integer in parameter 28 is cast directly to Belonging.
            czgRelayBlockCircuit.Belonging = (Belonging)elementReader.ParameterAsInt(28);
        }

        /// <summary>Загрузить входной контур блока управления выключателем</summary>
        /// <param name="elementReader">Елемент блока</param>
        /// <param name="czgReceptBlockCircuit2">Входной контроллерный контур</param>
        private void LoadSwitchgearControlBlockInputCircuit(IETALElementReader elementReader,
             CzgReceptBlockCircuit2 czgReceptBlockCircuit2)
        {
            // The numbering differs from the supply block loader: here the cabinet links are at 21
            // to 27 and the template index is at 32.
            ReadCircuitName(elementReader, czgReceptBlockCircuit2);
            czgReceptBlockCircuit2.MaxWorkDt_UUK = elementReader.ParameterAsInt(1);

            // When InputError is set, WorkDt_UUK is not read and keeps the value the circuit
            // already had.
            if (!czgReceptBlockCircuit2.InputError)
                czgReceptBlockCircuit2.WorkDt_UUK = elementReader.ParameterAsInt(2);

            // Parameters 15 and 16 are millisecond delays read as doubles.
            czgReceptBlockCircuit2.WorkDt = System.TimeSpan.FromMilliseconds(elementReader.ParameterAsDouble(15));
            czgReceptBlockCircuit2.ReturnDt = System.TimeSpan.FromMilliseconds(elementReader.ParameterAsDouble(16));

            czgReceptBlockCircuit2.BlockSlotName = elementReader.ParameterAsString(19);
            czgReceptBlockCircuit2.ConnectorNumberInBlockSlot = elementReader.ParameterAsInt(20);
            // The cabinet element position is at 21, with names at 22 and 27, and its state at 23.
            // The element must be assigned before the state lookup reads it.
            czgReceptBlockCircuit2.CabinetDigitalInputSwitch = LoadCabinetElement(elementReader, czgReceptBlockCircuit2, 21, 22, 27);
            czgReceptBlockCircuit2.ShakfDigitalInputActiveState = LoadShakfDigitalInputActiveState(elementReader, czgReceptBlockCircuit2, 23);
            czgReceptBlockCircuit2.DigitalCabinetInput = LoadDigitalCabinetInput(elementReader, czgReceptBlockCircuit2, 24);

            czgReceptBlockCircuit2.Activated = elementReader.ParameterAsBool(25);
            czgReceptBlockCircuit2.ValueOnDeactivate = elementReader.ParameterAsBool(26);
            czgReceptBlockCircuit2.Inverse = elementReader.ParameterAsBool(29);
            czgReceptBlockCircuit2.EnableInverse = elementReader.ParameterAsBool(30);
            czgReceptBlockCircuit2.Id = elementReader.ParameterAsInt(31);

            // Parameter 32 is a 1-based template position, 0 by default. Only the reference is set
            // here, and no values are copied from the template. The owner config is dereferenced
            // directly, so the circuit must belong to a CzgConfig2.
            var tempateIndex = elementReader.ParameterAsInt(32, 0);
            CzgConfig2 czg = OwnerHelper.GetOwner<CzgConfig2>(czgReceptBlockCircuit2);
            if (tempateIndex > 0 && tempateIndex <= czg.ProgrammableValues.Count)
            {
                var template = czg.ProgrammableValues[tempateIndex - 1];
                czgReceptBlockCircuit2.SettingsTemplate = template;
            }
        }

        /// <summary>
        /// Sets the Ru and En short names from parameters 10 and 11 and the full names from 17 and
        /// 18. After each pair it passes the Ru position and an empty default to
        /// ReadNamedParameterFromResource for the same named parameter.
        /// </summary>
        private static void ReadCircuitName(IETALElementReader elementReader, CzgDigitalBlockCircuit Circuit)
        {
            Circuit.Name_Param.Ru = elementReader.ParameterAsString(10);
            Circuit.Name_Param.En = elementReader.ParameterAsString(11);
            elementReader.ReadNamedParameterFromResource(10, string.Empty, Circuit.Name_Param);

            Circuit.FullName_Param.Ru = elementReader.ParameterAsString(17);
            Circuit.FullName_Param.En = elementReader.ParameterAsString(18);
            elementReader.ReadNamedParameterFromResource(17, string.Empty, Circuit.FullName_Param);
        }

        /// <summary>
        /// Resolves a cabinet element from the LZG config three owners above the circuit. The
        /// element's names come from indexRu and indexEn; the result is null when the stored
        /// position is 0.
        /// </summary>
        private static Melrevio.CZGLib.CZG.Blocks.CzgCabinetElement LoadCabinetElement(ETAL.IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit,
            int index, int indexRu, int indexEn)
        {
            Melrevio.CZGLib.CZG.Blocks.CzgCabinetElement result = null;
            Melrevio.CZGLib.LZG.LzgCabinetElementList cabinetElements = circuit.Owner.Owner.Owner.LZGConfig.CabinetElementList;
            // WithCheckingInRange gets the range 0 to Count and a not-found message. The 1-based
            // value is then shifted down, so 0 becomes -1 (no element) and 4 becomes position 3.
            int ltemIndex = CZGLoadChecking.WithCheckingInRange(elementReader.Parameter(index), 0, cabinetElements.Count,
                                                                Melrevio.CZGLib.Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_элемент_шкафа_)
                                                      .AsInt(0) - 1;

            if (ltemIndex >= 0)
            {
                LzgCabinetElement LzgElement = cabinetElements[ltemIndex];
                // A new CzgCabinetElement wraps the LZG element, and its names are read from this
                // element's parameters.
                result = new Melrevio.CZGLib.CZG.Blocks.CzgCabinetElement(LzgElement);
                result.Name_Param.Ru = elementReader.ParameterAsString(indexRu);
                result.Name_Param.En = elementReader.ParameterAsString(indexEn);
                elementReader.ReadNamedParameterFromResource(indexRu, string.Empty, result.Name_Param);
            }

            return result;
        }

        /// <summary>
        /// Returns null when no cabinet switch is assigned, so it must run after
        /// CabinetDigitalInputSwitch is set. Otherwise the parameter is a 1-based position in that
        /// switch's AvailableStates, with 0 meaning none.
        /// </summary>
        private static LzgCabinetElementState LoadShakfDigitalInputActiveState(ETAL.IETALElementReader elementReader, CzgReceptBlockCircuit2 czgReceptBlockCircuit2, int index)
        {
            if (czgReceptBlockCircuit2.CabinetDigitalInputSwitch != null)
            {
                int ltemIndex = CZGLoadChecking.WithCheckingInRange(elementReader.Parameter(index), 0,
                                                        czgReceptBlockCircuit2.CabinetDigitalInputSwitch.AvailableStates.Count,
                                                        Melrevio.CZGLib.Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_У_элемента_шкафа_не_найдено_состояние_)
                                              .AsInt(0) - 1;

                if (ltemIndex >= 0)
                    return czgReceptBlockCircuit2.CabinetDigitalInputSwitch.AvailableStates[ltemIndex];
            }

            return null;
        }

        private static Melrevio.CZGLib.CZG.Blocks.CzgDigitalCabinetInput LoadDigitalCabinetInput(IETALElementReader elementReader, CzgReceptBlockCircuit2 czgReceptBlockCircuit2, int index)
        {
            // Digital cabinet inputs come from the object three owners above the circuit. The
            // parameter is a 1-based position checked against 0 to Count: 1 returns the first
            // input and 0 returns null.
            Melrevio.CZGLib.CZG.Blocks.CzgDigitalCabinetInputList digitalCabinetInputs = czgReceptBlockCircuit2.Owner.Owner.Owner.DigitalCabinetInputList;
            int ltemIndex = CZGLoadChecking.WithCheckingInRange(elementReader.Parameter(index), 0, digitalCabinetInputs.Count,
                                                                Melrevio.CZGLib.Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_)
                                                      .AsInt(0) - 1;

            return ltemIndex >= 0 ? digitalCabinetInputs[ltemIndex] : null;
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // Besides the base requirements, the physical value list and the programmable values
            // must be loaded first, because debounce timers and templates are found by position in
            // them.
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.GetComponent<CzgPhysicalValueList>(),
                CzgComponentLoadState.Loaded);
            required.ComponentWithState(czgConfig.ProgrammableValues,
               CzgComponentLoadState.Loaded);
        }

        protected override void LoadSVSensorBlockParams(IETALSectionReader section, Melrevio.CZGLib.CZG2.Blocks.SV.CzgSvBlock sensorBlockSMV)
        {
            var czg = OwnerHelper.GetOwner<CzgConfig2>(sensorBlockSMV);
            // The owner config is required here; without it a NullReferenceException naming czg is
            // thrown before anything is read.
            if (czg == null) throw new System.NullReferenceException("czg");
            // IsCpSvVersion decides both whether the base parameters are read and how the section
            // names for each ASDU are built.
            bool cpSvVersion = czg.IsCpSvVersion();

            if (!cpSvVersion)
            {
                base.LoadSVSensorBlockParams(section, sensorBlockSMV);

                int asdusCount = sensorBlockSMV.ASDUs.Count;
                // In the other format, each element numbered from 1 is matched to an ASDU by the
                // 1-based position in parameter 0.
                foreach (var elementIndex in 1.UpTo(section.GetElementsCount()))
                {
                    var reader = section.Element(elementIndex);

                    int asduIndex = reader.ParameterAsInt(0) - 1;
                    // A position of 0, or one beyond the ASDU count, falls back to the first ASDU:
                    // 3 with two ASDUs updates ASDUs[0].
                    var asdu = sensorBlockSMV.ASDUs[0 <= asduIndex && asduIndex < asdusCount ? asduIndex : 0];

                    asdu.ControlBlock = reader.ParameterAsString(2);
                    // Parameter 3, the SV configuration version, is read as an int and cast to
                    // uint.
                    asdu.SVConfigVersion = (uint)reader.ParameterAsInt(3);
                }
            }

            // asduNumber advances only after an ASDU whose ChildReservationSv is null. So an ASDU
            // after one with it set reads the same section: for A (set), B, C the sections are
            // ASDU1, ASDU1 and ASDU2.
            int asduNumber = 1;
            var reader2 = section.DocumentReader;
            foreach (var asdu in sensorBlockSMV.ASDUs)
            {
                // In the cp format the section is named from the block name and the ASDU's own
                // name: block B1 with ASDU name 2 gives B1_ASDU_2.
                string sectionName = cpSvVersion ? asdu.OwnerBlock.Name + "_ASDU_" + asdu.NameOfAsdu : "ASDU" + asduNumber;
                for (int index = 0; index < asdu.ExternalReferences.Count; index++)
                {
                    Melrevio.CZGLib.CZG2.Iec61850.CzgExternalReference extRef = asdu.ExternalReferences[index];
                    // External reference k is stored in element k+1. Its fields sit at parameters
                    // 0 to 8 and 10 to 17, and missing ones become empty strings.
                    int iterator = index + 1;
                    extRef.IedName = reader2.ReadElementParameterAsString(sectionName, iterator, 0, string.Empty);
                    extRef.LdInst = reader2.ReadElementParameterAsString(sectionName, iterator, 1, string.Empty);
                    extRef.Prefix = reader2.ReadElementParameterAsString(sectionName, iterator, 2, string.Empty);
                    extRef.LnClass = reader2.ReadElementParameterAsString(sectionName, iterator, 3, string.Empty);
                    extRef.LnInst = reader2.ReadElementParameterAsString(sectionName, iterator, 4, string.Empty);
                    extRef.DoName = reader2.ReadElementParameterAsString(sectionName, iterator, 5, string.Empty);
                    extRef.DaName = reader2.ReadElementParameterAsString(sectionName, iterator, 6, string.Empty);
                    extRef.IntAddr = reader2.ReadElementParameterAsString(sectionName, iterator, 7, string.Empty);
                    extRef.Desc = reader2.ReadElementParameterAsString(sectionName, iterator, 8, string.Empty);
                    extRef.SrcLDInst = reader2.ReadElementParameterAsString(sectionName, iterator, 10, string.Empty);
                    extRef.SrcPrefix = reader2.ReadElementParameterAsString(sectionName, iterator, 11, string.Empty);
                    extRef.SrcLNClass = reader2.ReadElementParameterAsString(sectionName, iterator, 12, string.Empty);
                    extRef.SrcLNInst = reader2.ReadElementParameterAsString(sectionName, iterator, 13, string.Empty);
                    extRef.SrcCBName = reader2.ReadElementParameterAsString(sectionName, iterator, 14, string.Empty);
                    extRef.PLn = reader2.ReadElementParameterAsString(sectionName, iterator, 15, string.Empty);
                    extRef.PDo = reader2.ReadElementParameterAsString(sectionName, iterator, 16, string.Empty);
                    extRef.PDa = reader2.ReadElementParameterAsString(sectionName, iterator, 17, string.Empty);
                    // Parameter 19 counts extra lines stored from parameter 20 onward. With a
                    // count of 3, parameters 20, 21 and 22 are read, and empty or missing ones are
                    // not added.
                    int cutSpaceLinesCount = reader2.ReadElementParameterAsInt(sectionName, iterator, 19, 0);
                    for (int cutSpaceLineIndex = 0; cutSpaceLineIndex < cutSpaceLinesCount; cutSpaceLineIndex++)
                    {
                        string cutSpace = reader2.ReadElementParameterAsString(sectionName, iterator, 20 + cutSpaceLineIndex, string.Empty);
                        if (!string.IsNullOrEmpty(cutSpace)) extRef.Add(cutSpace);
                    }
                }

                if (asdu.ChildReservationSv == null) asduNumber++;
            }
        }
    }
}
