/*
 * Builds the two-state signal tags that describe a terminal's logic buffers, plus one emulation
 * flag tag, but only when the terminal's Config is a CzgConfig2. CreateLogicBuffersTags walks the
 * configuration section by section: protections, digital input circuits, logic elements, service
 * signals, virtual inputs, keyboard events, mnemoscheme elements, user functions, SV offsets, DSP
 * and SSF states, switch resource and setting groups. For each section it clears and refills a
 * per-buffer tag list kept on the class, then appends that list to one returned list. Each tag
 * gets a bracketed name made from LogicBufferName, the buffer name and an item name, plus an
 * integer index that the code advances per item, sometimes counting items it skips. Many sections
 * run only when the memory map reports more than a given number of blocks or the configuration
 * version reaches a given value, so older terminals get a shorter list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.UUtils;

namespace Melrevio.ARM
{
    public partial class TermTagManager : ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
    {
        /// <summary>
        /// The returned list is new on every call, but the lists in LogicBuffersTags and the
        /// SmvPropertiesTags, DspStatesTags, SSFStatesTags, SwitchResTags and SettingGroupTags
        /// collections are shared state that this method clears and rebuilds. When a section's
        /// condition fails, that section is neither cleared nor added, so its shared list keeps
        /// whatever an earlier call left in it. Sections are appended in a fixed order: danger
        /// oscillograms, oscillograms, alarm data saving, indication reset, single relay, and then
        /// the gated sections.
        /// </summary>
        private List<TermTagInfo<object>> CreateLogicBuffersTags()
        {
            var tags = new List<TermTagInfo<object>>();
            CzgConfig2 czg;
            // If there is no terminal, or its Config is not a CzgConfig2, the method returns the
            // empty list without touching any shared tag list. The assignment inside the condition
            // keeps the cast result in czg for the rest of the method.
            if (m_Terminal == null || (czg = m_Terminal.Config as CzgConfig2) == null)
                return tags;

            //Опасные осциллограммы
            LogicBuffersTags[(int)HandSwitchingBuffers.DangerOscilograms].Tags.Clear();
            // Position within the danger oscillogram buffer. It counts every output of every
            // protection, used or not, so unused outputs leave gaps. Example: one protection whose
            // outputs are [used, unused, used] yields tags at indices 0 and 2.
            var headerNameIndex = 0;
            foreach (var protect in czg.ProtectList)
            {
                foreach (var protectOut in protect.Outputs)
                {
                    if (protectOut.Used)
                    {
                        var tag = new TermTagInfo<object>(
                            string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                          LogicBuffersTags[(int)HandSwitchingBuffers.DangerOscilograms].Name,
                                          protect.Name + " " + protectOut.Name), headerNameIndex, false)
                        {
                            // Every tag built in this method gets this same fixed set of property
                            // values, with Date taken at build time. Only the name and the index
                            // differ between tags.
                            Category = 130,
                            Date = DateTime.Now,
                            MeasureUnit = string.Empty,
                            Range = TrueOrFalseCaption,
                            TagType = 1
                        };
                        LogicBuffersTags[(int) HandSwitchingBuffers.DangerOscilograms].Tags.Add(tag);
                    }
                    // The increment sits outside the Used check, so each output's index stays tied
                    // to its position in the protection output sequence and does not depend on how
                    // many earlier outputs were used.
                    headerNameIndex++;
                }
            }
            tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.DangerOscilograms].Tags);

            //Осциллограф
            LogicBuffersTags[(int)HandSwitchingBuffers.Oscilograms].Tags.Clear();
            // Materialized with ToList so the loop below can use Count and indexing on a stable
            // snapshot.
            var circuitsWithControlBlocks = czg.BlockList.GetDigitalInputsBlocksWithControlBlock.ToList();
            headerNameIndex = czg.BlockList.IsSupplyAndControlContainsDigitalInputs ? 0 : 16; //первые 2 байта были заняты ЦДС начиная с версии 5.х
            for (int blockIndex = 0; blockIndex < circuitsWithControlBlocks.Count; blockIndex++)
            {
                // This is a 1-based display number that counts only receptor circuits in the
                // current block. The tag index below uses the raw circuitIndex, which also counts
                // skipped circuits.
                int currentBlockCircuitNumber = 1;

                // The display prefix is the resource text followed by the 1-based block number and
                // a dot. For example, the second block gives the resource text plus "2.".
                var outputNamePrefix = Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateLogicBuffersTags_P + (blockIndex + 1) + ".";

                for (int circuitIndex = 0; circuitIndex < circuitsWithControlBlocks[blockIndex].CircuitCount; circuitIndex++)
                {
                    // A circuit that is not a CzgReceptBlockCircuit2 gets no tag but still takes
                    // up an index slot, because the index is headerNameIndex plus circuitIndex.
                    if (!(circuitsWithControlBlocks[blockIndex].Circuits[circuitIndex] is CzgReceptBlockCircuit2))
                        continue;                    

                    // The post-increment means the first receptor circuit is shown as 1 and the
                    // next as 2, even if a non-receptor circuit lies between them.
                    var outputName = outputNamePrefix + currentBlockCircuitNumber++ + " " +
                                     circuitsWithControlBlocks[blockIndex].Circuits[circuitIndex].Name;

                    var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.Oscilograms].Name,
                                      outputName), headerNameIndex + circuitIndex, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    };
                    LogicBuffersTags[(int) HandSwitchingBuffers.Oscilograms].Tags.Add(tag);
                }
                // Worked example: with a start of 16 and a block of 20 circuits, the index becomes
                // 36. Since 20 % 16 = 4, another 12 is added, and the next block starts at 48. A
                // block of exactly 32 circuits adds no padding.
                headerNameIndex += circuitsWithControlBlocks[blockIndex].CircuitCount;
                //если количество дискрет % 16 != 0, то сместить на количество смещенных дискрет в посылке числом до кратного значения 16
                if (circuitsWithControlBlocks[blockIndex].CircuitCount % 16 != 0)
                    headerNameIndex += 16 - circuitsWithControlBlocks[blockIndex].CircuitCount % 16;
            }
            tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.Oscilograms].Tags);

            //Инициация КРС
            LogicBuffersTags[(int)HandSwitchingBuffers.AlarmlyDataSaving].Tags.Clear();
            // One tag per protection, all at index 0. Entries here are told apart only by
            // protection name.
            foreach (var protect in czg.ProtectList)
            {
                var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.AlarmlyDataSaving].Name,
                                      protect.Name), 0, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    };
                LogicBuffersTags[(int)HandSwitchingBuffers.AlarmlyDataSaving].Tags.Add(tag);
            }
            tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.AlarmlyDataSaving].Tags);

            //Гашение инд ЧР
            LogicBuffersTags[(int)HandSwitchingBuffers.LogicIndicationsOff].Tags.Clear();
            // Only ProgramLining elements that are not flex are included, each at index 0. The
            // flex ones are handled by the single relay section below.
            foreach (var logicEl in czg.LogicElements.OfType<ProgramLining>().Where(pl => !pl.IsFlex))
            {
                var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.LogicIndicationsOff].Name,
                                      logicEl.Name), 0, false)
                {
                    Category = 130,
                    Date = DateTime.Now,
                    MeasureUnit = string.Empty,
                    Range = TrueOrFalseCaption,
                    TagType = 1
                };
                LogicBuffersTags[(int)HandSwitchingBuffers.LogicIndicationsOff].Tags.Add(tag);
            }
            tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.LogicIndicationsOff].Tags);

            //Единичное реле
            LogicBuffersTags[(int)HandSwitchingBuffers.SingleRelay].Tags.Clear();
            // This is the complementary filter: flex ProgramLining elements that are also marked
            // for use in flex logic. Flex elements not used in flex logic appear in neither
            // section.
            foreach (var logicEl in czg.LogicElements.OfType<ProgramLining>().Where(pl => pl.IsFlex && pl.IsUseInFlexLogic))
            {
                var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.SingleRelay].Name,
                                      logicEl.Name), 0, false)
                {
                    Category = 130,
                    Date = DateTime.Now,
                    MeasureUnit = string.Empty,
                    Range = TrueOrFalseCaption,
                    TagType = 1
                };
                LogicBuffersTags[(int)HandSwitchingBuffers.SingleRelay].Tags.Add(tag);
            }
            tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.SingleRelay].Tags);

            //сервисные сигналы
            if (m_Terminal.MemMapManager.CountBlocks > 66)
            {
                // This section is reached only when the memory map reports more than 66 blocks.
                // The index restarts at 0 for this buffer.
                LogicBuffersTags[(int)HandSwitchingBuffers.ServiceSignals].Tags.Clear();
                headerNameIndex = 0;
                foreach (var soft in czg.LZGConfig.ServiceSignalList)
                {
                    //свойство "используется в логике" для сервисных сигналов пока не заведено - связано с переносом их в ЦСС2. Если это будет заведено, 
                    //тогда появится возможность отфильтровывать сервисные сигналы, которые не используются в логике
                    if (headerNameIndex >= 4)
                    {
                        // The first four service signals (indices 0 to 3) get no tag but are still
                        // counted. So the fifth signal in the list gets index 4, and each later
                        // one keeps its list position as its index.
                        var tag = new TermTagInfo<object>(
                            string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                          LogicBuffersTags[(int)HandSwitchingBuffers.ServiceSignals].Name,
                                          soft.Name), headerNameIndex, false)
                                      {
                                          Category = 130,
                                          Date = DateTime.Now,
                                          MeasureUnit = string.Empty,
                                          Range = TrueOrFalseCaption,
                                          TagType = 1
                                      };
                        LogicBuffersTags[(int)HandSwitchingBuffers.ServiceSignals].Tags.Add(tag);
                    }
                    headerNameIndex++;
                }
                tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.ServiceSignals].Tags);
            }

            //производители команд
            if (m_Terminal.MemMapManager.CountBlocks > 98)
            {
                LogicBuffersTags[VirtualBufferReadyToWriteIndex].Tags.Clear();
                // The virtual input modules are read from Config91's block list, not from czg.
                // Their indices run from 0 with no gaps, in the order GetBlocksOfType returns
                // them.
                var commandManagers = m_Terminal.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput);
                headerNameIndex = 0;
                foreach (var mgr in commandManagers)
                {
                    var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[VirtualBufferReadyToWriteIndex].Name,
                                      mgr.Name), headerNameIndex, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    };
                    LogicBuffersTags[VirtualBufferReadyToWriteIndex].Tags.Add(tag);
                    headerNameIndex++;
                }
                tags.AddRange(LogicBuffersTags[VirtualBufferReadyToWriteIndex].Tags);
            }

            //Ключи виртуальной клавиатуры
            if (m_Terminal.MemMapManager.CountBlocks > 68)
            {
                LogicBuffersTags[(int)HandSwitchingBuffers.KeyboardEvents].Tags.Clear();
                // The index counts every keyboard event, including those skipped for an empty
                // name. An event with an empty name at position 2 therefore leaves index 2 unused.
                headerNameIndex = 0;
                foreach (var keyboardOut in czg.LZGConfig.KeyboardEvents)
                {
                    if (!keyboardOut.Name.Equals(string.Empty))
                    {
                        var tag = new TermTagInfo<object>(
                            string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                          LogicBuffersTags[(int)HandSwitchingBuffers.KeyboardEvents].Name,
                                          keyboardOut.Name), headerNameIndex, false)
                        {
                            Category = 130,
                            Date = DateTime.Now,
                            MeasureUnit = string.Empty,
                            Range = TrueOrFalseCaption,
                            TagType = 1
                        };
                        LogicBuffersTags[(int)HandSwitchingBuffers.KeyboardEvents].Tags.Add(tag);
                    }

                    headerNameIndex++;

                }
                tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.KeyboardEvents].Tags);
            }

            //Мнемосхема
            if (m_Terminal.MemMapManager.CountBlocks > 89)
            {
                // The first mnemoscheme tag is a fixed control entry at index 0, named by a
                // resource string. Element tags below start at 16, so indices 1 to 15 stay unused.
                LogicBuffersTags[(int)HandSwitchingBuffers.Mnemoscheme].Tags.Clear();
                LogicBuffersTags[(int)HandSwitchingBuffers.Mnemoscheme].Tags.Add(new TermTagInfo<object>(
                    string.Format("{0}.[{1}].[{2}]", LogicBufferName, LogicBuffersTags[(int)HandSwitchingBuffers.Mnemoscheme].Name, Melrevio.Common.Properties.Resources.LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo),
                    0, false)
                                                                                                         {
                                                                                                             Category =
                                                                                                                 130,
                                                                                                             Date =
                                                                                                                 DateTime
                                                                                                                 .Now,
                                                                                                             MeasureUnit
                                                                                                                 =
                                                                                                                 string.
                                                                                                                 Empty,
                                                                                                             Range
                                                                                                                 =
                                                                                                                 TrueOrFalseCaption,
                                                                                                             TagType
                                                                                                                 = 1
                                                                                                         });
                //формирование имен тэгов элементов управления выключателей
                var mnemoschemeSwitchElementsSource =
                    czg.MnemoSchemeElements.OfType<SwitchElementBase>().Select(x => (MnemoSchemeElement)x).ToList();
                // Switch elements come first and user dynamic elements after them. Both are cast
                // to MnemoSchemeElement so they can share one list.
                var userDynamicElements = czg.MnemoSchemeElements.OfType<UserDynamicElement>().Select(x => (MnemoSchemeElement)x).ToArray();
                mnemoschemeSwitchElementsSource.AddRange(userDynamicElements);
                // This copy is only used for IndexOf. Because switch elements come first, a user
                // dynamic element's number is offset by the count of switch elements.
                var mnemoschemeSwitchElements = mnemoschemeSwitchElementsSource.ToList();
                foreach (var mnemoschemeSwitchElement in mnemoschemeSwitchElementsSource)
                {
                    // num is the element's position in the combined list. Breakers and other
                    // switches share one sequence, so after two breakers the first non-breaker
                    // switch is named Sw3, not Sw1.
                    var element = mnemoschemeSwitchElement;
                    //порядковый номер элемента
                    var num = mnemoschemeSwitchElements.IndexOf(element);
                    //префикс тэга "Br" или "Sw"
                    var ctrlName = element is BreakerElement ? "Br" : "Sw";

                    var elementName = "";
                    var userDynamicElement = element as UserDynamicElement;
                    // A user dynamic element is named by its own ElementName and never gets a "Br"
                    // or "Sw" name. Its index still comes from its position in the combined list.
                    if (userDynamicElement != null)
                    {
                        var uDE = userDynamicElement;
                        ctrlName = uDE.ElementName;
                        elementName = ctrlName;
                    }
                    else
                    {
                        // Example: the element at position 0 that is a BreakerElement is named
                        // "Br1".
                        elementName = ctrlName + (num + 1).ToString();
                    }
                    // The index is 16 + num, so the first element uses index 16 and the tenth uses
                    // 25.
                    var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.Mnemoscheme].Name,
                                      elementName), 16 + num, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    };
                    LogicBuffersTags[(int)HandSwitchingBuffers.Mnemoscheme].Tags.Add(tag);
                }
                tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.Mnemoscheme].Tags);
            }

            //UserFunctions
            if (m_Terminal.MemMapManager.CountBlocks > 112)
            {
                LogicBuffersTags[(int)HandSwitchingBuffers.UserFunctions].Tags.Clear();
                // User function tags are indexed consecutively from 0 in the order of
                // czg.UserFunctions, with no gaps.
                headerNameIndex = 0;
                foreach (var userFunction in czg.UserFunctions)
                {
                    var tag = new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      LogicBuffersTags[(int)HandSwitchingBuffers.UserFunctions].Name,
                                      userFunction.FunctionName), headerNameIndex, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    };
                    LogicBuffersTags[(int)HandSwitchingBuffers.UserFunctions].Tags.Add(tag);

                    headerNameIndex++;
                }
                tags.AddRange(LogicBuffersTags[(int) HandSwitchingBuffers.UserFunctions].Tags);
            }

            // The SV offset section needs more than 119 memory map blocks and a configuration
            // version of at least 4.5.0.0. The version is compared with a string literal through
            // the CzgVersion type's own operator.
            if (m_Terminal.MemMapManager.CountBlocks > 119 && czg.CzgVersion >= "4.5.0.0")
            {
                SmvPropertiesTags.Clear();

                // SV input blocks are ordered by BlockAddress, so "first" below means the lowest
                // address. Cast throws if any returned block is not a CzgSvBlock.
                var usedSmvBlocks = czg.BlockList.GetBlocksOfType(LzgBlockType2.Module_SmvInput).Cast<CzgSvBlock>().OrderBy(input => input.BlockAddress).ToList();
                var blockStates = czg.LZGConfig.SmvBlockStatesList;
                // If there are no block states, SmvPropertiesTags stays empty after the Clear, and
                // an empty range is still appended.
                if (blockStates.Count > 0)
                {
                    if (czg.CzgVersion >= "4.5.0.5")
                    {
                        //признак наличия нескольких других полупотоков с каждым включением
                        var svBlock = usedSmvBlocks.FirstOrDefault();
                        if (svBlock != null)
                        {
                            var dataSetNames = svBlock.GetDataSetNames();
                            int deltaOffsetIndex;
                            //выбираем только смещения в приходящей посылке
                            var svOffsetsInIncomingMsg = blockStates.Where(s => s.Type == (int)SvBlockSetOffsetType.InIncomingMsg).ToArray();
                            // deltaOffsetIndex is declared outside the loop because the data-set
                            // loop below continues from where this loop stops. Offsets with
                            // ShowInArm false add no tag but still take an index.
                            for (deltaOffsetIndex = 0;
                               deltaOffsetIndex < svOffsetsInIncomingMsg.Length;
                               deltaOffsetIndex++)
                            {
                                if (svOffsetsInIncomingMsg[deltaOffsetIndex].ShowInArm)
                                    SmvPropertiesTags.Add(new TermTagInfo<object>(
                                        string.Format("{0}.[{1}].[{2}]", LogicBufferName, SmvPropertiesName,
                                                      string.Format("{0}: {1} {2}.{3}", deltaOffsetIndex + 1, svBlock.Name,
                                                                    svBlock.LzgName, svOffsetsInIncomingMsg[deltaOffsetIndex].Name)),
                                        deltaOffsetIndex, false)
                                    {
                                        Category = 130,
                                        Date = DateTime.Now,
                                        MeasureUnit = string.Empty,
                                        Range = TrueOrFalseCaption,
                                        TagType = 1
                                    });
                            }

                            //выбираем только смъешения в датасетах
                            svOffsetsInIncomingMsg = blockStates.Where(s => s.Type == (int)SvBlockSetOffsetType.InDataSet).ToArray();
                            // Worked example: with 3 incoming-message offsets, 2 data sets and 2
                            // data-set offsets, the message offsets use indices 0 to 2 and the
                            // data-set tags use 3 to 6. The displayed number is always index + 1.
                            foreach (var dataSetName in dataSetNames)
                            {
                                foreach (var lzgSmvBlockState in svOffsetsInIncomingMsg)
                                {
                                    if (lzgSmvBlockState.ShowInArm)
                                        SmvPropertiesTags.Add(new TermTagInfo<object>(
                                            string.Format("{0}.[{1}].[{2}]", LogicBufferName, SmvPropertiesName,
                                                          string.Format("{0}: {1} {2} {3}.{4}", deltaOffsetIndex + 1, svBlock.Name,
                                                                        svBlock.LzgName, dataSetName, lzgSmvBlockState.Name)),
                                            deltaOffsetIndex, false)
                                        {
                                            Category = 130,
                                            Date = DateTime.Now,
                                            MeasureUnit = string.Empty,
                                            Range = TrueOrFalseCaption,
                                            TagType = 1
                                        });
                                    // The increment runs for hidden states too, so every (data
                                    // set, state) pair keeps a fixed slot.
                                    deltaOffsetIndex++;
                                }
                            }
                        }
                    }
                    else
                    {
                        var svBlockOffsetIndex = 0;
                        foreach (var svBlock in usedSmvBlocks)
                        {
                            var dataSetNames = svBlock.GetDataSetNames();
                            if (dataSetNames.Count > 0)
                                dataSetNames.RemoveAt(0);
                            foreach (var dataSetName in dataSetNames)
                            {
                                foreach (var lzgSmvBlockState in blockStates)
                                {
                                    SmvPropertiesTags.Add(new TermTagInfo<object>(
                                        string.Format("{0}.[{1}].[{2}]", LogicBufferName, SmvPropertiesName,
                                                      string.Format("{0}: {1} {2} {3}.{4}", svBlockOffsetIndex + 1, svBlock.Name,
                                                                    svBlock.LzgName, dataSetName, lzgSmvBlockState.Name)),
                                        svBlockOffsetIndex, false)
                                    {
                                        Category = 130,
                                        Date = DateTime.Now,
                                        MeasureUnit = string.Empty,
                                        Range = TrueOrFalseCaption,
                                        TagType = 1
                                    });
                                    svBlockOffsetIndex++;
                                }
                            }
                        }
                    }
                }
                tags.AddRange(SmvPropertiesTags);
            }

            /* Версия сборки 4.5.0.2:
             * 1. Отображение событий ФП и КП в АРМ сигналов РАС;
             */
            if (m_Terminal.MemMapManager.CountBlocks > 123 && czg.CzgVersion >= "4.5.0.2")
            {
                // DSP state tags need more than 123 blocks and version 4.5.0.2. counter advances
                // for every signal, but only those used in logic get a tag. A signal at position 3
                // is shown as "4: name" with index 3 even if earlier signals were skipped.
                DspStatesTags.Clear();
                var counter = 0;
                foreach (var dspSignal in czg.DspStates)
                {
                    if (dspSignal.UseInLogic)
                        DspStatesTags.Add(new TermTagInfo<object>(
                            string.Format("{0}.[{1}].[{2}]", LogicBufferName, DspStatesName,
                                          string.Format("{0}: {1}", counter + 1, dspSignal.Name)),
                                          counter, false)
                        {
                            Category = 130,
                            Date = DateTime.Now,
                            MeasureUnit = string.Empty,
                            Range = TrueOrFalseCaption,
                            TagType = 1
                        });
                    counter++;
                }
                tags.AddRange(DspStatesTags);
            }

            /* Версия сборки 4.5.0.2:
              * 1. Отображение событий ФП и КП в АРМ сигналов РАС;
              */
            if (m_Terminal.MemMapManager.CountBlocks > 125 && czg.CzgVersion >= "4.5.0.2")
            {
                // This uses the same scheme as the DSP states, over the SSF states and gated at
                // more than 125 blocks. Unused signals leave gaps in the indices and in the shown
                // numbers.
                SSFStatesTags.Clear();
                var counter = 0;
                foreach (var sSFSignal in czg.SSFStates)
                {
                    if (sSFSignal.UseInLogic)
                        SSFStatesTags.Add(new TermTagInfo<object>(
                            string.Format("{0}.[{1}].[{2}]", LogicBufferName, SSFStatesName,
                                          string.Format("{0}: {1}", counter + 1, sSFSignal.Name)),
                                          counter, false)
                        {
                            Category = 130,
                            Date = DateTime.Now,
                            MeasureUnit = string.Empty,
                            Range = TrueOrFalseCaption,
                            TagType = 1
                        });
                    counter++;
                }
                tags.AddRange(SSFStatesTags);
            }

            /*Версия сборки 4.5.0.3:
              * 1. Отображение ресурса выключателя в разделе "Сигналы" в АРМ РАС;
              */
            if (czg.CzgVersion >= "4.5.0.3")
            {
                // The switch resource section depends only on the version, not on the block count.
                // For each switch and each phase A, B, C it lists 4 step names, then one name per
                // off-table point, then one per on-table point. One switch with 2 off points and 1
                // on point yields 3 × (4 + 2 + 1) = 21 names.
                SwitchResTags.Clear();
                var counter = 0;
                //имена по умолчанию у выключателя ru-RU или видимо от Current_THread зависит
                var fullNames =
                    czg.SwitchList.SelectMany(
                        switchItem =>
                        new[]
                            {
                                "A", "B", "C"
                            }.SelectMany(
                                    phaseName =>
                                    Enumerable.Range(1, 4)
                                              .Select(
                                                  step =>
                                                  string.Format(
                                                      CultureInfo.InvariantCulture,
                                                      Melrevio.ARMLib.Properties.Resources
                                                           .TermTagManager_CreateLogicBuffersTags_SyncResourceOfSwitchesElement__0__ф__1_____2_,
                                                      switchItem.Name, phaseName, step))
                                              .Concat(
                                                  Enumerable.Range(0, switchItem.SwitchTableOff.Count)
                                                            .Select(
                                                                tableItemIndex =>
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    Melrevio.ARMLib.Properties.Resources
                                                                         .TermTagManager_CreateLogicBuffersTags_SyncResourceOfSwitchesElement__0__ф__1__откл__точка__2___3__,
                                                                    switchItem.Name, phaseName, tableItemIndex,
                                                                    switchItem.SwitchTableOff[tableItemIndex].SwitchValue,
                                                                    switchItem.SwitchTableOff[tableItemIndex].SwitchesCount)))
                                              .Concat(
                                                  Enumerable.Range(0, switchItem.SwitchTableOn.Count).Select(
                                                      tableItemIndex =>
                                                      string.Format(
                                                          CultureInfo.InvariantCulture,
                                                          Melrevio.ARMLib.Properties.Resources
                                                               .TermTagManager_CreateLogicBuffersTags_SyncResourceOfSwitchesElement__0__ф__1__вкл__точка__2___3__,
                                                          switchItem.Name, phaseName, tableItemIndex,
                                                          switchItem.SwitchTableOn[tableItemIndex].SwitchValue,
                                                          switchItem.SwitchTableOn[tableItemIndex].SwitchesCount))))).ToList();
                // Names are numbered consecutively with no gaps: index counter, shown as counter +
                // 1. The order follows the switch, then phase, then step or table nesting above.
                foreach (var fullName in fullNames)
                {
                    SwitchResTags.Add(new TermTagInfo<object>(
                        string.Format("{0}.[{1}].[{2}]", LogicBufferName,
                                      SwitchResName,
                                      string.Format("{0}: {1}", counter + 1, fullName)),
                                      counter, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    });
                    counter++;
                }
                tags.AddRange(SwitchResTags);
            }


            /* Версия сборки 4.5.0.4:
             * 1. Поддержка аппаратных групп уставок
             */
            if (czg.CzgVersion >= "4.5.0.4" && czg.SettingSuiteList.Any())
            {
                SettingGroupTags.Clear();
                for (int groupIndex = 0; groupIndex < czg.SettingSuiteList.Count(); groupIndex++)
                {
                    SettingGroupTags.Add(new TermTagInfo<object>(
                      string.Format("{0}.[{1}].[{2}]",
                                    LogicBufferName,
                                    SettingGroupName,
                                    string.Format(Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateLogicBuffersTags_Group__0_, groupIndex + 1)),
                      groupIndex, false)
                    {
                        Category = 130,
                        Date = DateTime.Now,
                        MeasureUnit = string.Empty,
                        Range = TrueOrFalseCaption,
                        TagType = 1
                    });
                }
                tags.AddRange(SettingGroupTags);
            }

            // The result holds whichever sections ran, in the order above. It can be empty even
            // for a valid configuration.
            return tags;
        }

        /// <summary>
        /// Builds the single emulation start flag tag. It uses the same terminal and configuration
        /// check as the logic buffer builder, but without keeping the cast result.
        /// </summary>
        private List<TermTagInfo<object>> CreateEmulationLogicParameterTags()
        {
            var tags = new List<TermTagInfo<object>>();
            if (m_Terminal == null || (m_Terminal.Config as CzgConfig2) == null)
                return tags;

            // Unlike the logic buffer tags, this name has only two bracketed parts: the emulation
            // buffer name and the start entry. The index is 0.
            var inspectionFlag = new TermTagInfo<object>(
                    string.Format("{0}.[{1}]", EmulationLogicBufferName, EmuLogicStart), 0, false)
            {
                Category = 130,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = TrueOrFalseCaption,
                TagType = 1
            };
            // The tag is stored in LogicEmulationFlagTag before it is returned, so the field and
            // the list entry refer to the same object. On the early return above, the field keeps
            // its previous value.
            LogicEmulationFlagTag = inspectionFlag;
            tags.Add(LogicEmulationFlagTag);

          return tags;
        }
    }
}
