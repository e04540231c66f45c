namespace LogicEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melrevio.CZGLib.LZG2.FuncBlocks;

    using LogicEditor.Graph;
    using LogicEditor.Graph.LogicElements;

    /// <summary>
    /// Инициализатор адресов для схемы алгоритма 5-й платформы
    /// </summary>
    internal class LogicSchemeAddressesInitializer_5_0 : LogicSchemeAddressesInitializer_4_4
    {
        /// <summary>
        /// Проинициализировать адреса элементам схемы МТЗ алгоритма
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <param name="tempAddresses"> список соединителей для которых подсчитаны временные адреса </param>
        /// <param name="tempAddressesFlexLogic"> список соединителей для которых подсчитаны временные адреса в гибкой логике </param>
        protected override void InitializeAddresses(MainLogicScheme logicScheme, IList<BlockConnector> tempAddresses, IList<BlockConnector> tempAddressesFlexLogic)
        {
            // Both offsets are zero on this platform, as returned by the overrides below. Program
            // linings and switch resources therefore start at the beginning of the temp buffer.
            this.ProgramLiningsOffsetInTheTempBuffer = this.GetProgramLiningsOffsetInTempLogicBuffer(logicScheme);
            this.SwitchResourcesOffsetInTheTempBuffer = this.GetSwitchResourcesOffsetInTempLogicBuffer(logicScheme);

            var matrixInputs = new List<MatrixInputs>();
            var protectElements = new List<ProtectElement>();
            var receptionChains = new List<ReceptionChain>();
            var logicConstants = new List<LogicalConstantElement>();
            var programLinings = new List<ProgramLining>();
            var counters = new List<CounterElement>();
            var dts = new List<DTElement>();
            var mocs = new List<MonostableConstantBase>();
            var imocs = new List<MonostableConstantBase>();
            var nonVolatileRsTriggerByRs = new List<NonvolatileRSTriggerByR>();
            var pulseGenerators = new List<PulseGenerator>();
            var chRoms = new List<ChRom>();
            var baseOutImpulseTriggers = new List<BaseOutImpulseTrigger>();
            var funcBlocks = new List<FunctionalBlockElement>();
            var eswitchkeys = new List<ESwitchKeyLogicElement>();
            var lcdeswitchkeys = new List<LcdESwitchKeyLogicElement>();

            // Subsystem elements are included, so nested elements are addressed in the same passes
            // as top-level ones.
            var elements = logicScheme.GetElementsWithSubsystemElements();

            protectElements.AddRange(elements.OfType<ProtectElement>());
            matrixInputs.AddRange(elements.OfType<MatrixInputs>());
            // Switch keys derive from ReceptionChain but are addressed by InitESwitchKeyAddresses.
            // Keeping them here would give them a second address.
            receptionChains.AddRange(elements.OfType<ReceptionChain>().Where(x => !(x is ESwitchKeyLogicElement) && !(x is LcdESwitchKeyLogicElement)));
            logicConstants.AddRange(elements.OfType<LogicalConstantElement>());
            programLinings.AddRange(elements.OfType<ProgramLining>());
            counters.AddRange(elements.OfType<CounterElement>());
            dts.AddRange(elements.OfType<DTElement>());
            // Plain and interrupted monostables are kept apart here. GetOrderdMOCs later merges
            // them into one sequence ordered by element index.
            mocs.AddRange(elements.OfType<MonostableConstant>());
            imocs.AddRange(elements.OfType<MonostableConstantInterrupted>());
            nonVolatileRsTriggerByRs.AddRange(elements.OfType<NonvolatileRSTriggerByR>());
            pulseGenerators.AddRange(elements.OfType<PulseGenerator>());
            chRoms.AddRange(elements.OfType<ChRom>());
            baseOutImpulseTriggers.AddRange(elements.OfType<BaseOutImpulseTrigger>());
            funcBlocks.AddRange(elements.OfType<FunctionalBlockElement>());
            eswitchkeys.AddRange(elements.OfType<ESwitchKeyLogicElement>());
            lcdeswitchkeys.AddRange(elements.OfType<LcdESwitchKeyLogicElement>());

            // With hard logic disabled, none of the fixed-logic cells get addresses. The flex
            // steps below still run.
            if (logicScheme.EnabledHardLogic)
            {
                // Назначить адреса ячеек защит
                this.InitProtectsAddresses(protectElements, logicScheme.DTBufferOffset);

                // Назначить адреса логических сигналов приёма
                this.InitReceptionChainsAddresses(receptionChains);

                // Назначить адреса логическим константам
                this.InitLogicConstantsAddresses(logicConstants);

                // Назначить адреса программным присоединениям
                this.InitProgramLiningsAddresses(programLinings.Where(pl => pl.IsFlex == false));

                // Назначить адреса входов матричных элементов
                this.InitMatrixInputsAddresses(matrixInputs);
            }

            // Назначить адреса выходов матричных элементов для гибкой логики
            this.InitFlexMatrOutAdresses(receptionChains);

            // Назначить адреса логических констант для гибкой логики
            this.InitFlexLogicConstantsAddresses(logicConstants);

            // Назначить адреса для Программных присоединений
            this.InitFlexProgramLiningsAddresses(programLinings);

            // Назначить адреса для матричных входов
            this.InitFlexMatrixInputsAddresses(matrixInputs);

            // This runs even when hard logic is disabled, so both key types always get addresses.
            // They are left out of receptionChains above so they are not also addressed as
            // ordinary reception chains.
            this.InitESwitchKeyAddresses(elements.Where(x => x is ESwitchKeyLogicElement || x is LcdESwitchKeyLogicElement));

            // Смещение начала программных присоединений в буфере параметрических данных
            int settingBufOffset = this.GetElementsOffsetInLogicSettingsBuffer(logicScheme, programLinings.Count(p => p.IsFlex == false));

            // смещение начала программных присоединений во временном буфере
            int tempBufOffset = this.GetElementsOffsetInTempLogicBuffer(logicScheme, programLinings.Count(p => p.IsFlex == false));

            // смещение начала программных присоединений во временном буфере гибкой логики
            int tempFlexBufOffset = 0;

            // смещение начала программных присоединений в буфере параметрических данных для гибкой логики
            int programLiningFlexSettings = 0;

            // смещение в буфере энергонезависимых элементов
            int romOffset = 0;

            // The allocation order below is DT, counters, monostables, pulse generators,
            // non-volatile cells, impulse triggers, then function blocks. This order fixes the
            // layout of the settings and temp buffers, so reordering it moves every later address.
            if (logicScheme.EnabledHardLogic)
            {
                foreach (DTElement d in this.GetOrderedDTs(dts).Where(elem => !elem.IsFlex))
                {
                    d.UstavkaAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset);
                    settingBufOffset++;
                    // A DT takes one settings word and one temp word.
                    d.TempVariableAddress = new WordAddress(LogicBufferType.Temp, tempBufOffset);
                    tempBufOffset++;
                }

                foreach (CounterElement counter in this.GetOrderdCounters(counters).Where(elem => !elem.IsFlex))
                {
                    counter.SettingValueAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset);
                    settingBufOffset++;
                    counter.TempVariableAddress = new WordAddress(LogicBufferType.Temp, tempBufOffset);
                    // Counters and monostables take one settings word but two temp words.
                    tempBufOffset += 2;
                }

                foreach (MonostableConstantBase moc in this.GetOrderdMOCs(mocs, imocs).Where(elem => !elem.IsFlex))
                {
                    moc.SettingValueAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset);
                    settingBufOffset++;
                    moc.TempVariableAddress = new WordAddress(LogicBufferType.Temp, tempBufOffset);
                    tempBufOffset += 2;
                }

                foreach (PulseGenerator pulseGenerator in this.GetOrderdPulseGenerators(pulseGenerators).Where(elem => !elem.IsFlex))
                {
                    // A pulse generator takes two settings words, period then width, and one temp
                    // word.
                    pulseGenerator.PeriodAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset++);
                    pulseGenerator.PulseWidthAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset++);
                    pulseGenerator.TempVariableAddress = new WordAddress(LogicBufferType.Temp, tempBufOffset++);
                }

                // Назначить адреса энергонезависимым запоминающим элементам на Rst-триггеры
                romOffset = this.InitNonvolatileElementsAddresses(nonVolatileRsTriggerByRs, 0, chRoms, ref settingBufOffset, ref tempBufOffset);

                foreach (BaseOutImpulseTrigger baseOutImpulseTrigger in baseOutImpulseTriggers.Where(elem => !elem.IsFlex))
                {
                    baseOutImpulseTrigger.CLKPrevAddress = new WordAddress(LogicBufferType.Temp, tempBufOffset++);
                }
                // Назначить адреса ячеек функциональных блоков
                if (funcBlocks.Any())
                {
                    var fblist = new List<FunctionalBlockElement>();
                    // The owner collection of the first block is taken as the list of all block
                    // types. Blocks are grouped by that collection's order, then by index within
                    // each type.
                    LzgFunctionalBlocksList fbCollection = funcBlocks.First().FunctionalBlock.LzgFB.Owner;
                    foreach (LzgFunctionalBlock lzgFb in fbCollection)
                    {
                        var fbParent = lzgFb;
                        fblist.AddRange(
                            funcBlocks.Where(fb => fb.FunctionalBlock.LzgFB == fbParent)
                                .OrderBy(fb => fb.FunctionalBlock.Index));
                    }
                    foreach (FunctionalBlockElement fb in fblist)
                    {
                        // Each block reserves only the buffers its type declares non-empty, so a
                        // block with no settings takes no settings words.
                        if (fb.FunctionalBlock.LzgFB.Settings.Count > 0)
                        {
                            fb.FBSettingOffset = new WordAddress(LogicBufferType.UstLogicBuffer, settingBufOffset);
                            settingBufOffset += fb.FunctionalBlock.LzgFB.Settings.LogicBufferSize;
                        }
                        
                        if (fb.FunctionalBlock.LzgFB.TempBufferSize > 0)
                        {
                            fb.FBTempOffset = new WordAddress(LogicBufferType.Temp, tempBufOffset);
                            tempBufOffset += fb.FunctionalBlock.LzgFB.TempBufferSize;
                        }

                        if (fb.FunctionalBlock.LzgFB.RomBufferSize > 0)
                        {
                            fb.FBRomOffset = new WordAddress(LogicBufferType.NonvolatileElementsState, romOffset);
                            romOffset += fb.FunctionalBlock.LzgFB.RomBufferSize;
                        }
                    }
                }
            }
            // ChRom outputs are collected after the hard allocation has run. The flex non-volatile
            // step receives them with romOffset.
            var hardLogicElementsOutputs = elements.OfType<LogicalElement>().Where(le => !le.IsFlex).SelectMany(elem => elem.Outputs).ToList();
            var ramConnectors = hardLogicElementsOutputs.Where(connector => connector.BufferCode == LogicBufferType.NonvolatileElementsState);

            // смещение начала программных присоединений в буфере параметрических данных для гибкой логики
            programLiningFlexSettings = this.GetElementsOffsetInFlexLogicSettingsBuffer(programLinings.Count(p => p.IsFlex));

            // смещение начала программных присоединений во временном буфере гибкой логики
            tempFlexBufOffset = this.GetElementsOffsetInTempFlexLogicBuffer(programLinings.Count(p => p.IsFlex));

            // Назначить адреса ячеек защит
            foreach (DTElement d in this.GetOrderedDTs(dts).Where((elem) => elem.IsFlex))
            {
                d.UstavkaAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, programLiningFlexSettings);
                programLiningFlexSettings++;
                d.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufOffset);
                tempFlexBufOffset++;
            }

            // Назначить адреса ячеек счётчиков
            foreach (CounterElement counter in this.GetOrderdCounters(counters).Where(elem => elem.IsFlex))
            {
                counter.SettingValueAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, programLiningFlexSettings);
                programLiningFlexSettings++;
                counter.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufOffset);
                tempFlexBufOffset += 2;
            }

            // Назначить адреса ячеек МКЗ
            foreach (MonostableConstantBase moc in this.GetOrderdMOCs(mocs, imocs).Where(elem => elem.IsFlex))
            {
                moc.SettingValueAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, programLiningFlexSettings);
                programLiningFlexSettings++;
                moc.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufOffset);
                tempFlexBufOffset += 2;
            }

            foreach (PulseGenerator pulseGenerator in this.GetOrderdPulseGenerators(pulseGenerators).Where(elem => elem.IsFlex))
            {
                pulseGenerator.PeriodAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, programLiningFlexSettings++);
                pulseGenerator.PulseWidthAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, programLiningFlexSettings++);
                pulseGenerator.TempVariableAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufOffset++);
            }


            // Назначить адреса энергонезависимым запоминающим элементам на Rst-триггеры
            tempFlexBufOffset = this.InitFlexNonvolatileElementsAddresses(
                logicScheme,
                ramConnectors,
                romOffset,
                chRoms,
                nonVolatileRsTriggerByRs,
                programLiningFlexSettings,
                tempFlexBufOffset);
            foreach (BaseOutImpulseTrigger baseOutImpulseTrigger in baseOutImpulseTriggers.Where(elem => elem.IsFlex))
            {
                baseOutImpulseTrigger.CLKPrevAddress = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufOffset++);
            }

            // Fixed temp connectors are assigned before the flex pass. This lets the flex pass
            // copy addresses from hard outputs into the flex inputs they feed.
            if (logicScheme.EnabledHardLogic)
            {
                // Назначить адреса временным соединителям
                this.InitializeConnectorsTempAddresses(logicScheme, tempAddresses);
            }

            // Назначить адреса временным соединителям
            this.CalculateFlexConnectorsTempAddressesFirstBit(logicScheme, hardLogicElementsOutputs);
            this.InitializeFlexConnectorsTempAddresses(logicScheme, tempAddressesFlexLogic);
        }

        /// <summary>
        /// Назначить адреса выходам для гибкой логики
        /// </summary>
        /// <param name="receptionChains">
        /// Сигналы приёма
        /// </param>
        private void InitFlexMatrOutAdresses(IEnumerable<ReceptionChain> receptionChains)
        {
            // The input is converted to an array only once, because it is searched twice.
            var rcArray = receptionChains as ReceptionChain[] ?? receptionChains.ToArray();
            var freRc = rcArray.FirstOrDefault(rc => rc.ReceptionChainElement == ReceptionChainElementType.EnabledRedefine);

            var flexOutChain = rcArray.FirstOrDefault(rc => rc.ReceptionChainElement == ReceptionChainElementType.FlexLogicOut);

            if (flexOutChain != null)
            {
                // Выходы гибкой логики будут на том же слове,
                // что и сигнал разрешения работы функций переопределения
                flexOutChain.Word = freRc != null ? freRc.Word : 0;

                foreach (var connector in flexOutChain.Outputs)
                {
                    // The bit number may exceed one word. It is split into a word offset from the
                    // chain's word and a bit within that word.
                    this.SetBlockConnectorAddress(connector, LogicBufferType.Matrix, flexOutChain.Word + connector.BitNumber / DspBitNumber, connector.BitNumber % DspBitNumber, 0, 0);
                }
            }
        }

        /// <summary>
        /// Назначить адреса входам матричных элементов для гибкой логики
        /// </summary>
        /// <param name="matrixInputsList">
        /// Матричные элементы с входами
        /// </param>
        private void InitFlexMatrixInputsAddresses(IEnumerable<MatrixInputs> matrixInputsList)
        {
            var matrixInputsSequence = matrixInputsList as MatrixInputs[] ?? matrixInputsList.ToArray();
            var fmi = matrixInputsSequence.OfType<FlexMatrixInputs>().FirstOrDefault();
            // Flex matrix inputs are placed after the bits used by the first non-flex matrix
            // element. With no hard element, they start at bit 0.
            var mi = matrixInputsSequence.FirstOrDefault(cons => !(cons is FlexMatrixInputs));
            var hardFlexInputs = mi != null ? mi.Inputs.Count : 0;

            if (fmi == null)
            {
                return;
            }

            foreach (BlockConnector connector in fmi.Inputs)
            {
                // Flex inputs start at OutputBufferBaseAddr within the input matrix, offset by the
                // hard inputs.
                this.SetBlockConnectorAddress(connector, LogicBufferType.InputMatrix, this.OutputBufferBaseAddr + (hardFlexInputs / DspBitNumber), hardFlexInputs % DspBitNumber, 0, 0);
                hardFlexInputs++;
            }
        }

        /// <summary>
        /// Назначить адреса логическим константам для гибкой логики
        /// </summary>
        /// <param name="logicConstants">
        /// Логические константы
        /// </param>
        private void InitFlexLogicConstantsAddresses(IEnumerable<LogicalConstantElement> logicConstants)
        {
            foreach (LogicalConstantElement logicConst in logicConstants.Where(lc => lc.IsFlex))
            {
                BlockConnector pin = logicConst.Outputs[0];
                // Only two constant bits exist: Low at bit 0, and any other type at bit 1. All
                // constants of one type share the same cell.
                int bitIndex = logicConst.ConstantType == LogicalConstantType.Logical_0 ? 0 : 1;
                this.SetBlockConnectorAddress(pin, LogicBufferType.Constant, bitIndex / DspBitNumber, bitIndex % DspBitNumber, 0, 0);
            }
        }

        /// <summary>
        /// Проинициализировать адреса для временных соединителей (для гибкой логики)
        /// </summary>
        /// <param name="logicScheme">
        /// Логическая Схема
        /// </param>
        /// <param name="tempAddresses">
        /// Временные адреса
        /// </param>
        private void InitializeFlexConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
        {
            // Flex inputs fed straight from a hard output reuse that output's address, so no new
            // temp bit is used for them.
            foreach (LogicalElement element in logicScheme.Elements.OfType<LogicalElement>().Where((x) => !x.IsFlex))
            {
                foreach (BlockConnector output in element.Outputs)
                {
                    IEnumerable<BlockConnector> connectors = ((PrimConnector)output).GetChildConnectors().Where((conn) => conn.Parent.IsFlex).Cast<BlockConnector>();
                    foreach (BlockConnector child in connectors)
                    {
                        // Connectors whose parent keeps its own buffer, or that already have a
                        // buffer code, keep their address.
                        if (BlockConnectorHasOwnBuffer(child) || (child).BufferCode != 0)
                        {
                            continue;
                        }

                        (child).BufferCode = output.BufferCode;
                        child.SetAddress(output.GetAddress(0));
                        (child).SetMask(output.GetMask(), false, false);
                    }
                }
            }

            LogicBufferType tempBuf = this.GetTempBufFlex();
            foreach (LogicalElement le in logicScheme.Elements.OfType<LogicalElement>().Where(x => x.IsFlex))
            {
                // Sub-schemes are handled recursively and share the same bit counter, so their
                // bits never overlap the parent's bits.
                if (le.Subscheme != null)
                {
                    this.InitializeFlexConnectorsTempAddresses(le.Subscheme, tempAddresses);
                }
                else
                {
                    // обработка входных соединителей
                    foreach (BlockConnector input in le.Inputs)
                    {
                        // Inputs that are skipped, not directly connected, or already inverted or
                        // addressed keep what they have.
                        if (input.NotUsedInCompile || input.connectLineMode != ConnectLineMode.Direct || input.RealInvertMask > 0 || input.RealInvertAddress > 0)
                        {
                            // вход не учитывается при компиляции или не соединительная линия или соединительная линия с инверсией
                            continue;
                        }

                        // первоначальный источник для input
                        var originalConnector = (BlockConnector)input.ConnectedOutputConnector();
                        // A negative address means the source has not been assigned yet. It gets
                        // the next temp bit before the input does.
                        if (originalConnector != null && originalConnector.GetAddress() < 0)
                        {
                            // у исходного элемента не установлен адрес
                            this.SetBlockConnectorAddress(originalConnector, tempBuf, this._tempBufBitNumber / DspBitNumber, this._tempBufBitNumber % DspBitNumber, 0, 0);
                            this._tempBufBitNumber++;
                            tempAddresses.Add(originalConnector);
                        }

                        // у входного соединителя еще нет временного адреса.
                        input.realBufferCode = tempBuf;
                        input.RealInvertAddress = this._tempBufBitNumber / DspBitNumber;
                        input.RealInvertMask = 1 << (this._tempBufBitNumber % DspBitNumber);
                        this._tempBufBitNumber++;
                        tempAddresses.Add(input);
                    }

                    // обработка выходных соединителей
                    foreach (BlockConnector output in le.Outputs.Where(item => item.GetAddress() < 0))
                    {
                        // выходной соединитель не имеет адреса
                        this.SetBlockConnectorAddress(output, tempBuf, this._tempBufBitNumber / DspBitNumber, this._tempBufBitNumber % DspBitNumber, 0, 0);
                        this._tempBufBitNumber++;
                        tempAddresses.Add(output);
                    }

                    // An RS trigger's first output takes one extra inverted bit when it is
                    // directly connected.
                    if (le is RSTriggerElement rs)
                    {
                        BlockConnector rsTriggerOutput = rs.Outputs[0];
                        if (rsTriggerOutput.connectLineMode == ConnectLineMode.Direct)
                        {
                            rsTriggerOutput.realBufferCode = tempBuf;
                            rsTriggerOutput.RealInvertAddress = this._tempBufBitNumber / DspBitNumber;
                            rsTriggerOutput.RealInvertMask = 1 << (this._tempBufBitNumber % DspBitNumber);
                            this._tempBufBitNumber++;
                            tempAddresses.Add(rsTriggerOutput);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Проинициализировать адреса ячейкам защит
        /// </summary>
        /// <param name="protectElements"> Ячейки защит </param>
        /// <param name="dtBufferOffset"> смещение начала буфера дискретов </param>
        protected override void InitProtectsAddresses(IEnumerable<ProtectElement> protectElements, int dtBufferOffset)
        {
            foreach (ProtectElement pe in protectElements)
            {
                int wordIndex = pe.Word;
                foreach (BlockConnector pin in pe.Outputs)
                {
                    // The word and bit are flattened to a single bit index and then split again.
                    // This allows a BitNumber of DspBitNumber or more to carry over into the next
                    // word.
                    int i = (wordIndex * DspBitNumber) + pin.BitNumber;

                    this.SetBlockConnectorAddress(pin, LogicBufferType.Input, i / DspBitNumber, i % DspBitNumber, 0, 0);
                }
            }
        }

        /// <summary>
        /// Назначить адреса логическим константам
        /// </summary>
        /// <param name="logicConstants">
        /// Логические константы
        /// </param>
        protected override void InitLogicConstantsAddresses(IEnumerable<LogicalConstantElement> logicConstants)
        {
            foreach (LogicalConstantElement logicConst in logicConstants)
            {
                BlockConnector pin = logicConst.Outputs[0];
                int bitIndex = logicConst.ConstantType == LogicalConstantType.Logical_0 ? 0 : 1;
                this.SetBlockConnectorAddress(pin, LogicBufferType.Constant, bitIndex / DspBitNumber, bitIndex % DspBitNumber, 0, 0);
            }
        }

        /// <summary>
        /// Проинициализировать адреса для временных соединителей
        /// </summary>
        /// <param name="logicScheme">
        /// Логическая Схема
        /// </param>
        /// <param name="tempAddresses">
        /// Временные адреса
        /// </param>
        protected override void InitializeConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
        {
            this.InitConnectorsTempAddresses(logicScheme, tempAddresses);
        }

        /// <summary>
        /// Проверка, может ли коннектор участвовать в процессе назначения адреса
        /// </summary>
        /// <param name="bconn">Коннектор, который проверяется на возможность участия в процессе назначения адреса</param>
        /// <returns>true, если коннектор может участвовать в процессе назначения адреса</returns>
        protected override bool BlockConnectorHasOwnBuffer(BlockConnector bconn)
        {
            LogicalElement le = bconn.Parent;
            // Outputs of these element types have fixed locations and are never given temp
            // addresses.
            return (le is ProtectElement) || (le is LogicalConstantElement) || (le is ProgramLining) || (le is ReceptionChain) || (le is MatrixInputs);
        }

        /// <summary>
        /// Выдать упорядоченный по имени элемента список дискретов с адресом.
        /// </summary>
        /// <param name="dtElements">
        /// Дискреты
        /// </param>
        /// <returns>
        /// Упорядоченный список дискретов
        /// </returns>
        protected override IEnumerable<DTElement> GetOrderedDTs(IEnumerable<DTElement> dtElements)
        {
            return dtElements.OrderBy(x => x.LogicElementIndex);
        }

        /// <summary>
        /// Выдать упорядоченный по имени элемента список МКЗ.
        /// </summary>
        /// <param name="tmocs">Мостабильные константы</param>
        /// <param name="imocs">Прерываемые мостабильные константы</param>
        /// <returns>Упорядоченный список МКЗ</returns>
        protected override IEnumerable<MonostableConstantBase> GetOrderdMOCs(IEnumerable<MonostableConstantBase> tmocs, IEnumerable<MonostableConstantBase> imocs)
        {
            // Both monostable kinds share one index-ordered sequence, so their buffer cells are
            // interleaved by element index.
            return tmocs.Concat(imocs).OrderBy(x => x.LogicElementIndex);
        }

        /// <summary>
        /// Выдать упорядоченный по имени список счётчиков.
        /// </summary>
        /// <param name="counters">
        /// Счётчики
        /// </param>
        /// <returns>
        /// Упорядоченный список счётчиков
        /// </returns>
        protected override IEnumerable<CounterElement> GetOrderdCounters(IEnumerable<CounterElement> counters)
        {
            return counters.OrderBy(x => x.LogicElementIndex);
        }

        /// <summary>
        /// Проинициализировать адреса программным присоединениям
        /// </summary>
        /// <param name="programLinings">
        /// Программные присоединения
        /// </param>
        protected override void InitProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
        {
            var i = 0;

            // упорядочить список программных присоединений по имени присоединения
            IEnumerable<ProgramLining> sortedProgramLinings = programLinings.OrderBy(x => x.LogicElementIndex);

            foreach (ProgramLining pl in sortedProgramLinings)
            {
                // Bit i of the lining run lands at word i / DspBitNumber after the lining offset
                // in the temp buffer.
                this.SetBlockConnectorAddress(
                    pl.Outputs[0],
                    LogicBufferType.Temp,
                    this.ProgramLiningsOffsetInTheTempBuffer + (i / DspBitNumber),
                    i % DspBitNumber, 0, 0);
                ++i;
            }
        }

        /// <summary>
        /// Дать количество адресов которые занимают программные присоединения
        /// в буфере параметрических данных
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <param name="programLiningCount"> количество программных присоединений</param>
        /// <returns> количество адресов которые занимают программные присоединения в буфере параметрических данных </returns>
        protected override int GetElementsOffsetInLogicSettingsBuffer(MainLogicScheme logicScheme, int programLiningCount)
        {
            // This gives the number of whole words for one bit per lining, rounded up. For
            // example, with a DspBitNumber of 16, 17 linings give 2 words and 0 give 0. The scheme
            // argument is not used.
            return (programLiningCount / DspBitNumber) + ((programLiningCount % DspBitNumber) > 0 ? 1 : 0);
        }

        /// <summary>
        /// Дать смещение начала буфера логических элементов во временном буфере логики
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <param name="programLiningCount"> количество программных присоединений </param>
        /// <returns> смещение начала буфера логических элементов во временном буфере логики</returns>
        protected override int GetElementsOffsetInTempLogicBuffer(MainLogicScheme logicScheme, int programLiningCount)
        {
            return (programLiningCount / DspBitNumber) + ((programLiningCount % DspBitNumber) > 0 ? 1 : 0);
        }

        /// <summary>
        /// Дать смещение начала буфера параметрических данных для гибкой логики
        /// </summary>
        /// <param name="programLiningCount">Количество программных присоединений</param>
        /// <returns>Смещение начала буфера параметрических данных для гибкой логики</returns>
        protected override int GetElementsOffsetInFlexLogicSettingsBuffer(int programLiningCount)
        {
            return (programLiningCount / DspBitNumber) + ((programLiningCount % DspBitNumber) > 0 ? 1 : 0);
        }

        /// <summary>
        /// Дать смещение начала буфера логических элементов во временном буфере гибкой логики
        /// </summary>
        /// <param name="programLiningCount">Количество программных присоединений</param>
        /// <returns>Смещение начала буфера логических элементов во временном буфере гибкой логики</returns>
        protected override int GetElementsOffsetInTempFlexLogicBuffer(int programLiningCount)
        {
            return (programLiningCount / DspBitNumber) + ((programLiningCount % DspBitNumber) > 0 ? 1 : 0);
        }

        /// <summary>
        /// Дать смещение начала программных присоединений во временном буфере логики
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <returns> смещение начала программных присоединений во временном буфере логики </returns>
        protected override int GetProgramLiningsOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
        {
            return 0;
        }

        /// <summary>
        /// Дать смещение начала ключей SWCH буфере временного буфере логики
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <returns> смещение начала ключей SWCH буфере временного буфера логики </returns>
        protected override int GetSwitchResourcesOffsetInTempLogicBuffer(MainLogicScheme logicScheme)
        {
            return 0;
        }

        /// <summary>
        /// A switch resource bit is placed relative to the chain's word, and the word carries over
        /// if the bit number exceeds one word.
        /// </summary>
        protected override void InitSwitchResourceConnectorAddress(BlockConnector connector, ReceptionChain receptionChain)
        {
            this.SetBlockConnectorAddress(connector, LogicBufferType.BitSwitchResourceBuffer, receptionChain.Word + connector.BitNumber / DspBitNumber, connector.BitNumber % DspBitNumber, 0, 0);
        }

        /// <summary>
        /// Проинициализировать адреса программным присоединениям
        /// </summary>
        /// <param name="programLinings"> Программные присоединения </param>
        protected override void InitFlexProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
        {
            var i = 0;

            // упорядочить список программных присоединений по имени присоединения
            IEnumerable<ProgramLining> sortedProgramLinings =
                programLinings as IList<ProgramLining> ?? programLinings;

            // Flex linings start at word 0 of the flex temp buffer, which is the area
            // GetElementsOffsetInTempFlexLogicBuffer reserves.
            foreach (ProgramLining pl in sortedProgramLinings.Where(pl => pl.IsFlex).OrderBy(x => x.LogicElementIndex))
            {
                this.SetBlockConnectorAddress(
                    pl.Outputs[0],
                    LogicBufferType.TempFlexLogicBuffer,
                    i / DspBitNumber,
                    i % DspBitNumber, 0, 0);
                ++i;
            }
        }

        protected override LogicBufferType GetTempBuf()
        {
            return LogicBufferType.TempBitLogicBuffer;
        }

        /// <summary>
        /// Вернулть буфер для выходов гибкой логики
        /// </summary>
        /// <returns>Буфер для выходов гибкой логики</returns>
        protected override LogicBufferType GetTempBufFlex()
        {
            return LogicBufferType.TempBitFlexLogicBuffer;
        }

        /// <summary>
        /// Дать первый бит для назначения адресов временным соединителям
        /// </summary>
        /// <param name="logicScheme"> схема алгоритма </param>
        /// <param name="hardLogicElementsOutputs">выходы элементов жесткой логики</param>
        protected override void CalculateFlexConnectorsTempAddressesFirstBit(MainLogicScheme logicScheme, List<BlockConnector> hardLogicElementsOutputs)
        {
            // Назначить адреса временным соединителям
            this._tempBufBitNumber = 0;
        }

        /// <summary>
        /// Инициализировать адреса энергонезависимых запоминающих элементов на Rst-триггеры
        /// </summary>
        /// <param name="logicScheme">Схема алгоритма</param>
        /// <param name="ramConnectors">Соединители выходов энергонззавистомых запоминающих элементов</param>
        /// <param name="nonvolatileStateBufferWordIndexForChRom">Слово в буфере состояния энергонезависимых запоминающих элементах </param>
        /// <param name="chRoms">Список ячеек для хранения уставок</param>
        /// <param name="nonvolatileRsTriggersByR">Список энергонезависимых Rst-триггеров</param>
        /// <param name="settingsFlexBufferWordIndex">
        /// Слово в буфере параметрических данных для гибкой логики для выделения места под хранение уставок псевдо запоминающих элементов
        /// </param>
        /// <param name="tempFlexBufferWordIndex">
        /// Слово во временном буфере гибкой логики для выделениия под сохранение уставок в процессе расчета 
        /// </param>
        /// <returns>Слово в буфере временных переменных для вычисления состояния Rst-триггеров</returns>
        protected override int InitFlexNonvolatileElementsAddresses(
            MainLogicScheme logicScheme,
            IEnumerable<BlockConnector> ramConnectors,
            int nonvolatileStateBufferWordIndexForChRom, //смещение
            List<ChRom> chRoms,
            List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR,
            int settingsFlexBufferWordIndex, //уже в слова
            int tempFlexBufferWordIndex)
        {
            int nextBitIndex = 0;
            int rc;
            // Выделить адреса под запись уставок в ячейках хранения уставок
            foreach (ChRom chRom in this.GetOrderdChRoms(chRoms).Where(elem => elem.IsFlex))
            {
                chRom.UstAddress = new WordAddress(LogicBufferType.SettingsFlexLogicBuffer, settingsFlexBufferWordIndex);
                settingsFlexBufferWordIndex += 5;
                // Here ChRom cells go to the ChRam buffer starting at index zero. The romOffset
                // passed in as nonvolatileStateBufferWordIndexForChRom is not used for these
                // addresses.
                chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileFlexElementsState, nextBitIndex++);
                chRom.TempVariable1Address = new WordAddress(LogicBufferType.TempFlexLogicBuffer, tempFlexBufferWordIndex++);
            }

            // Выделить адреса под сохранение состояния Rst-триггеров
            int bit = 0;
            // Flex triggers are packed into ChRam after the words taken by the flex ChRom cells.
            foreach (NonvolatileRSTriggerByR elem in nonvolatileRsTriggersByR.Where(elem => elem.IsFlex))
            {
                this.SetBlockConnectorAddress(
                    elem.Outputs[0],
                    LogicBufferType.NonvolatileFlexElementsState,
                    (bit / DspBitNumber) + nextBitIndex,
                    bit % DspBitNumber, 0, 0);
                bit++;
            }

            // Only the advanced temp-buffer index is returned, so the caller keeps allocating flex
            // temp words after the ChRom temp variables. The settings index advanced here is not
            // passed back to the caller.
            rc = tempFlexBufferWordIndex;
            return rc;
        }

        /// <summary>
        /// Инициализировать адреса энергонезависимых запоминающих элементов на Rst-триггерах
        /// </summary>
        /// <param name="nonvolatileRsTriggersByR">
        /// Энергонезависимые запоминающие элементы
        /// </param>
        /// <param name="nonvolatileStateBufferBitIndex">
        /// Слово в буфере состояния энергонезависимых запоминающих элементах 
        /// </param>
        /// <param name="chRoms">
        /// Список ячеек для хранения уставок
        /// </param>
        /// <param name="settingsBufferWordIndex">
        /// Слово в буфере параметрических данных для выделения места под хранение уставок псевдо запоминающих элементов
        /// </param>
        /// <param name="tempBufferWordIndex">
        /// Слово во временном буфере для выделениия под сохранение уставок в процессе расчета
        /// </param>
        /// <returns>
        /// Слово в буфере временных переменных для вычисления состояния Rst-триггеров
        /// </returns>
        protected override int InitNonvolatileElementsAddresses(
            List<NonvolatileRSTriggerByR> nonvolatileRsTriggersByR,
            int nonvolatileStateBufferBitIndex,
            List<ChRom> chRoms,
            ref int settingsBufferWordIndex,
            ref int tempBufferWordIndex)
        {
            int nextBitIndex = 0;

            // Выделить адреса под запись уставок в ячейках хранения уставок
            foreach (ChRom chRom in this.GetOrderdChRoms(chRoms).Where(elem => !elem.IsFlex))
            {
                chRom.UstAddress = new WordAddress(LogicBufferType.UstLogicBuffer, settingsBufferWordIndex);
                // Each storage cell reserves five consecutive words of settings. The next cell
                // starts five words later.
                settingsBufferWordIndex = settingsBufferWordIndex + 5;
                // Each ChRom cell takes the next whole word index in the ChRom buffer, starting at
                // zero.
                chRom.TempVariableAddress = new WordAddress(LogicBufferType.NonvolatileElementsState, nextBitIndex++);
                chRom.TempVariable1Address = new WordAddress(LogicBufferType.Temp, tempBufferWordIndex++);
            }

            // Выделить адреса под сохранение состояния Rst-триггеров
            int bit = 0;
            // Trigger state bits start after the words that the ChRom cells took, packed
            // DspBitNumber bits to a word.
            foreach (NonvolatileRSTriggerByR elem in nonvolatileRsTriggersByR.Where(elem => !elem.IsFlex))
            {
                this.SetBlockConnectorAddress(
                    elem.Outputs[0],
                    LogicBufferType.NonvolatileElementsState,
                    (bit / DspBitNumber) + nextBitIndex,
                    bit % DspBitNumber, 0, 0);
                bit++;
            }

            // Неполностью использованное слово все равно считается занятым
            var nextWordIndex = bit <= 0 ? 0 : ((bit - 1) / DspBitNumber) + 1;
            // Returns the first free ChRom word after the hard-logic cells: one word per ChRom
            // cell, then the trigger words. Function-block ROM buffers are placed from this
            // offset, so changing it shifts every function block's non-volatile area.
            var rc = nextBitIndex + nextWordIndex;
            return rc;
        }
    }
}
