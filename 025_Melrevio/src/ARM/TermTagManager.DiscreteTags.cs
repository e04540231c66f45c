/*
 * Registers the terminal memory areas this tag manager reads, refreshes status and settings tags
 * from the loaded configuration, and builds the lists of discrete (0/1) tags. UpdateData resets
 * the wait-group flags, then adds read requests to the terminal's MemoryReader, each with this
 * object as subscriber and a client id that tells the incoming data apart. In the branch without
 * Config81 it also refreshes function block settings, oscillograms, analogue measure subscriptions
 * and system-info tags, and it either queues the hardware module read or marks finished groups at
 * once. CreateDiscreteTags and CreateDiscreteTags2 clear and refill the shared lists ImosTags,
 * InOutProtectTags, PrcTags, MatrixOutTags and SSFTags from registrator groups, and stamp common
 * attributes on every tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Registrator;
using Melrevio.CZGLib.LZG2;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib;

namespace Melrevio.ARM
{
    /// <summary>
    /// Менеджер сигналов терминала
    /// </summary>
    public partial class TermTagManager : ISubscriber, IDisposable, ISubscriberWrite, IAnMeasuresSubscriber
    {
        public void UpdateData()
        {
            // Starts each update with no wait group marked done; later steps OR flags into Current
            // and call CheckForComplited.
            Current = TagWaitGroups.None;
            // With no terminal the method returns before status is touched, so status keeps
            // whatever value it had before.
            if (m_Terminal == null) return;
            status = UpdateStatusCode.Ok;
            // When Config81 is present, only seven read requests are registered; no tags are
            // refreshed and no subscriptions change in this branch.
            if (m_Terminal.Config81 != null)
            {
                // A missing block throws at this point, but read requests already added by earlier
                // lines stay registered.
                if (lzgMemoryBlockImos == null)
                    throw new NullReferenceException("lzgMemoryBlockImos is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockImos.Address, lzgMemoryBlockImos.Size),
                        this,
                        ImosClientID);
                // The literal third argument is the client id for this area, used the same way as
                // the named ids on the other requests.
                if (lzgMemoryBlockInOutProtect == null)
                    throw new NullReferenceException("lzgMemoryBlockInOutProtect is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect.Address, lzgMemoryBlockInOutProtect.Size),
                        this,
                        16);

                if (lzgMemoryBlockPrc == null)
                    throw new NullReferenceException("lzgMemoryBlockPrc is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockPrc.Address, lzgMemoryBlockPrc.Size),
                        this,
                        PrcClietnID);

                if (lzgMemoryBlockMatrixOut == null)
                    throw new NullReferenceException("lzgMemoryBlockMatrixOut is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMatrixOut.Address, lzgMemoryBlockMatrixOut.Size),
                        this,
                        DiscreteMatrixOutClietnID);
                // The null test is on lzgMemoryBlockOpcData, but the address and size read come
                // from MemMapManager's OPCServerPSW values, not from that block.
                if (lzgMemoryBlockOpcData == null) throw new NullReferenceException("lzgMemoryBlockOpcData is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(m_Terminal.MemMapManager.OPCServerPSWBlockAddress,
                       m_Terminal.MemMapManager.OPCServerPSWSize),
                       this,
                       SSFClietnOpcID);
                if (lzgMemoryBlockAnaloguesData == null)
                    throw new NullReferenceException("lzgMemoryBlockAnaloguesData is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockAnaloguesData.Address,
                        lzgMemoryBlockAnaloguesData.Size),
                        this,
                        2);
                if (lzgMemoryBlockDC == null)
                    throw new NullReferenceException("lzgMemoryBlockDC is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockDC.Address, lzgMemoryBlockDC.Size),
                        this,
                        4);
            }
            else
            {
                // The first four reads repeat the Config81 branch with the same blocks and client
                // ids.
                if (lzgMemoryBlockImos == null)
                    throw new NullReferenceException("lzgMemoryBlockImos is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockImos.Address, lzgMemoryBlockImos.Size),
                        this,
                        ImosClientID);
                if (lzgMemoryBlockInOutProtect == null)
                    throw new NullReferenceException("lzgMemoryBlockInOutProtect is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockInOutProtect.Address, lzgMemoryBlockInOutProtect.Size),
                        this,
                        16);

                if (lzgMemoryBlockPrc == null)
                    throw new NullReferenceException("lzgMemoryBlockPrc is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockPrc.Address, lzgMemoryBlockPrc.Size),
                        this,
                        PrcClietnID);

                if (lzgMemoryBlockMatrixOut == null)
                    throw new NullReferenceException("lzgMemoryBlockMatrixOut is null");
                else
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockMatrixOut.Address, lzgMemoryBlockMatrixOut.Size),
                        this,
                        DiscreteMatrixOutClietnID);
                if (m_Terminal.Config91 != null && m_Terminal.Config91.CzgVersion >= "4.5.0.8")
                {
                    if (lzgMemoryBlockSSF == null)
                        throw new NullReferenceException("lzgMemoryBlockSSF is null");
                    else
                        m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockSSF.Address, lzgMemoryBlockSSF.Size),
                            this,
                            SSFClietnID);
                }
                else
                {
                    if (lzgMemoryBlockOpcData == null)
                        throw new NullReferenceException("lzgMemoryBlockOpcData is null");
                    else
                        m_Terminal.MemoryReader.Add(new MemReaderInfo(m_Terminal.MemMapManager.OPCServerPSWBlockAddress,
                           m_Terminal.MemMapManager.OPCServerPSWSize),
                           this,
                           SSFClietnOpcID);
                }
                // The length requested here is _testBlockBufSizeInWords, not the Size of
                // lzgMemoryBlockTestBlocks.
                if (HasTestBlockBuffer)
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockTestBlocks.Address, _testBlockBufSizeInWords), 
                        this, 
                        8);
                // The emulator is prepared before the emulator logic parameter area is registered.
                if (m_Terminal.Emulator != null)
                {
                    m_Terminal.Emulator.InitForAutotest();
                }
                if (HasEmulLogicParamsBuffer)
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockEmulLogicParams.Address,
                        lzgMemoryBlockEmulLogicParams.Size),
                        this,
                        12);
                // UpdateFuncBlockSettings returns at once without Config91. Passing false makes
                // the oscillogram refresh keep its files.
                UpdateFuncBlockSettings();
                UpdateOscillFiles(false);
                // The subscriber is removed and then added for three measure types. Only the
                // analogue-input subscription passes the extra argument 0.
                m_Terminal.AnMeasuresManager.RemoveSubscriber(this);
                m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.AnalogueInputs, 0);
                m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.ProtectMeasures);
                m_Terminal.AnMeasuresManager.AddSubscriber(this, MeasureType.Power);

                // Each system-info tag is written and saved only if it exists. The values come
                // straight from MapMeasurements.SystemInfo.
                if (PROCTEMPTag != null)
                {
                    PROCTEMPTag.Value = m_Terminal.MapMeasurements.SystemInfo.CPUTemperature;
                    PROCTEMPTag.Save();
                }

                if (BOARDTEMPTag != null)
                {
                    BOARDTEMPTag.Value = m_Terminal.MapMeasurements.SystemInfo.BoardTemperature;
                    BOARDTEMPTag.Save();
                }

                if (FREESPACETag != null)
                {
                    FREESPACETag.Value = m_Terminal.MapMeasurements.SystemInfo.FreeCFSpace;
                    FREESPACETag.Save();
                }

                if (m_Terminal.Config91 != null)
                {
                    if (ProgramAssemblyVersionTag != null)
                    {
                        // The version text is VerCore, a dot and the revision: VerCore "2.1" with
                        // Revision 7 gives "2.1.7".
                        ProgramAssemblyVersionTag.Value = m_Terminal.Config91.VerCore + "."
                            + m_Terminal.MapMeasurements.SystemInfo.Revision;
                        ProgramAssemblyVersionTag.Save();
                    }
                    // PPS tags are written only when Config91.Soft and its HardTimeSyncSettings
                    // exist. The source tag is also nested under that check.
                    if (HardwareSyncPPSTag != null && m_Terminal.Config91.Soft != null && m_Terminal.Config91.Soft.HardTimeSyncSettings != null)
                    {
                        HardwareSyncPPSTag.Value = m_Terminal.Config91.Soft.HardTimeSyncSettings.SyncEnabled;
                        HardwareSyncPPSTag.Save();
                        if (HardwareSyncPPSSourceTag != null)
                        {
                            // Candidate sources are those with SourceFlag false that Soft also
                            // accepts as available. The tag holds the 1-based position of
                            // SynchSrcHardware in that list: with [A, B, C] and B selected it is
                            // 2. If the source is not in the list, IndexOf gives -1 and the tag
                            // becomes 0.
                            List<LzgSyncSource> synchSourceList = m_Terminal.Config91.LZGConfig.SyncSourceList.Where(source => !source.SourceFlag && m_Terminal.Config91.Soft.CheckAvailabilitySyncSource(source)).ToList();
                            HardwareSyncPPSSourceTag.Value = synchSourceList.IndexOf(m_Terminal.Config91.Soft.SynchSrcHardware) + 1;
                            HardwareSyncPPSSourceTag.Save();
                        }
                    }
                    // Gated only by HasSyncBlock. The tag is then used without its own null check.
                    if (HasSyncBlock)
                    {
                        HardwareSyncIrigBTag.Value = m_Terminal.Config91.BlockList.SyncBlock.IsSyncEnabled;
                        HardwareSyncIrigBTag.Save();
                    }
                    if (ActiveGroupSettingsTag != null && m_Terminal.Config91.SettingSuiteList != null)
                    {
                        // ActiveSettingsIndex counts from 0 and the tag from 1, so index 0 is
                        // shown as 1.
                        ActiveGroupSettingsTag.Value = m_Terminal.Config91.SettingSuiteList.ActiveSettingsIndex + 1;
                        ActiveGroupSettingsTag.Save();
                    }
                }

                if (HardwareConfigBufferEnabled)
                {
                    // While the hardware configuration is not yet read, the module area is queued
                    // under client id 14. Once the flag is true, no read is made and the group is
                    // marked done immediately.
                    if (!hardwareConfigurtionOfBlocksReaded)
                        m_Terminal.MemoryReader.Add(
                            new MemReaderInfo(lzgMemoryBlockHardwareModules.Address, lzgMemoryBlockHardwareModules.Size),
                            this,
                            14);
                    else
                    {
                        Current |= TagWaitGroups.HardwareModulesState;
                        CheckForComplited();
                    }
                }

                if (calibrationAdcManager != null)
                {
                    // In ADC mode the calibration manager updates its own tags. Otherwise the
                    // calibration group is marked done here so completion does not wait on it.
                    if (calibrationAdcManager.IsAdcMode)
                        calibrationAdcManager.UpdateTags();
                    else
                    {
                        Current |= TagWaitGroups.CalibrationState;
                        CheckForComplited();
                    }
                }
            }
        }

        //метод обновления осциллограмм
        private void UpdateOscillFiles(bool delete = false)
        {
            // Does nothing when the oscillography buffer is disabled. The delete flag is kept in a
            // field so it is still available after this call returns.
            if (!OscillBufferEnabled) return;
            deleteAfterUpdateOsc = delete;
            // The completion handler is attached before the read is started, so a completion
            // raised during ReadOscillFiles is still handled.
            m_Terminal.TermOscillography.ReadOscFilesCompleteHandler += TermOscillography_ReadOscFilesCompleteHandler;
            m_Terminal.TermOscillography.ReadOscillFiles();
        }

        //метод обновления уставок ФБ
        private void UpdateFuncBlockSettings()
        {
            // Writes one tag per logic element, using a single running index across all functional
            // blocks in configuration order. Blocks with 3 and 2 elements fill tags 0 to 4.
            // FunctionalBlockSettingTags must hold at least that many entries in the same order.
            // Each value is the element's setting for the active settings set.
            CzgConfig2 config = m_Terminal.Config91;
            if (config == null) return;

            int i = 0;
            foreach (CzgFunctionalBlock fb in config.FunctionalBlocks)
            {
                foreach (CzgFunctionalBlockLogicElement flel in fb.LogicElements)
                {
                    FunctionalBlockSettingTags[i].Value = flel.LogicElement.SettingValue_Param.GetValue(config.SettingSuiteList.ActiveSettingsIndex);
                    FunctionalBlockSettingTags[i].Save();
                    i++;
                }
            }
        }

        /// <summary>
        /// Создать список дискретных сигналов, которые определены в дискретной памяти
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteTags()
        {
            // The five shared lists are cleared and refilled in a fixed order: IMOS, in/out
            // protection, receiving relays, matrix outputs, SSF. The result is their
            // concatenation. On ADSP2191 devices the first four builders return empty lists, so
            // only SSF tags remain. Without a terminal or config, the shared lists are left
            // untouched and an empty list is returned.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            if (m_Terminal != null && m_Terminal.Config != null)
            {
                ImosTags.Clear();
                ImosTags.AddRange(CreateDiscreteIMOSTags().ToArray()); //Imos(ImosClientID)
                tempList.AddRange(ImosTags);
                InOutProtectTags.Clear();
                InOutProtectTags.AddRange(CreateDiscreteInOutProtectTags().ToArray()); //InOutProt(16)
                tempList.AddRange(InOutProtectTags);
                PrcTags.Clear();
                PrcTags.AddRange(CreateDiscretePrcTags().ToArray());
                tempList.AddRange(PrcTags); //Prc(PrcClietnID)
                MatrixOutTags.Clear();
                MatrixOutTags.AddRange(CreateDiscreteMatrixOutTags().ToArray());
                tempList.AddRange(MatrixOutTags); //EnteringDiscrets(DiscreteMatrixOutClietnID)
                SSFTags.Clear();
                SSFTags.AddRange(CreateDiscreteSSFTags().ToArray());
                tempList.AddRange(SSFTags); //SSF(SSFClietnOpcID)
            }
            // All tags of one build share a single timestamp and the same binary attributes:
            // category 96, empty unit, range "0 or 1", tag type 1.
            DateTime date = DateTime.Now;
            foreach (TermTagInfo<object> tag in tempList)
            {
                tag.Category = 96u;
                tag.Date = date;
                tag.MeasureUnit = string.Empty;
                tag.Range = "0 or 1";
                tag.TagType = 1;
            }
            return tempList;
        }

        /// <summary>
        /// Создать список дискретных сигналов, которые определены в дискретной памяти 
        /// для устройств на ADSP2191
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteTags2()
        {
            // Same order and shared lists as CreateDiscreteTags, but built with the variants meant
            // for ADSP2191 configurations.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            if (m_Terminal != null && m_Terminal.Config != null)
            {
                ImosTags.Clear();
                ImosTags.AddRange(CreateDiscreteIMOSTags2()); //Imos(ImosClientID)
                tempList.AddRange(ImosTags);
                InOutProtectTags.Clear();
                InOutProtectTags.AddRange(CreateDiscreteInOutProtectTags2()); //InOutProt(16)
                tempList.AddRange(InOutProtectTags);
                PrcTags.Clear();
                PrcTags.AddRange(CreateDiscretePrcTags2());
                tempList.AddRange(PrcTags); //Prc(PrcClietnID)
                MatrixOutTags.Clear();
                MatrixOutTags.AddRange(CreateDiscreteMatrixOutTags2());
                tempList.AddRange(MatrixOutTags); //EnteringDiscrets(DiscreteMatrixOutClietnID)
                SSFTags.Clear();
                SSFTags.AddRange(CreateDiscreteSSFTags2());
                tempList.AddRange(SSFTags); //SSF(SSFClietnOpcID)
            }
            // The attributes stamped here are identical to those in CreateDiscreteTags.
            DateTime date = DateTime.Now;
            foreach (TermTagInfo<object> tag in tempList)
            {
                tag.Category = 96u;
                tag.Date = date;
                tag.MeasureUnit = string.Empty;
                tag.Range = "0 or 1";
                tag.TagType = 1;
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов ошибок DSP
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteDSPErrorTags(int offset)
        {
            // Keys start at offset << 3, that is offset times 8, and rise by one per event. With
            // offset 5 the keys are 40, 41, 42 and so on. Only the first registrator group whose
            // name matches, ignoring case, is used.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            int key = 0;

            if (m_Terminal != null && m_Terminal.Config != null)
            {
                foreach (LZGRegistratorGroup item in m_Terminal.Config.LZGConfig.Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscreteDspErrorGroupName.ToUpper())) continue;
                    for(int i = 0; i < item.EventCount; i++)
                    {
                        tempList.Add(new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", DiscreteGroupName, DiscreteDspErrorGroupName, item[i].Name), (offset << 3) + key++, 0));
                    }
                    break;
                }
            }
            return tempList;
        }
        
        /// <summary>
        /// Создать список сигналов ССФ
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteSSFTags()
        {
            // Keys are plain sequential positions from 0, not event bit indexes. The group is
            // looked up in LZGConfig.Registrator, ignoring case, and there is no ADSP2191
            // condition.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            int key = 0;

            if (m_Terminal != null && m_Terminal.Config != null)
            {
                foreach (LZGRegistratorGroup item in m_Terminal.Config.LZGConfig.Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscreteSSFGroupName.ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        tempList.Add(new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", DiscreteGroupName, DiscreteSSFGroupName, item[i].Name), key++, 0));
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов ССФ с ограничением по размеру области OPC
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteSSFTags2()
        {
            // The event count is capped at OPCServerPSWSize*16, so with a size of 4 at most 64
            // tags are made and later events are left out. Keys run from 0 as in
            // CreateDiscreteSSFTags.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            int key = 0;

            if (m_Terminal != null && m_Terminal.Config != null)
            {
                foreach (LZGRegistratorGroup item in m_Terminal.Config.LZGConfig.Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscreteSSFGroupName.ToUpper())) continue;
                    for (int i = 0; i < Math.Min(item.EventCount, m_Terminal.MemMapManager.OPCServerPSWSize*16); i++)
                    {
                        tempList.Add(new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", DiscreteGroupName, DiscreteSSFGroupName, item[i].Name), key++, 0));
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов ИМОС
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteIMOSTags()
        {
            // Built only for devices that are not ADSP2191. Config is cast to CZGConfig, and each
            // tag key is the event's BitIndex.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && !m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in ((CZGConfig)m_Terminal.Config).Registrator)
                {
                    if (!item.Name.ToUpper().Equals (DiscreteIMOSGroupName.ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        tempList.Add(
                            new TermTagInfo<object>(
                                string.Format("{0}.{1}.[{2}]", 
                                    DiscreteGroupName, 
                                    DiscreteIMOSGroupName, 
                                    item[i].Name), 
                                item[i].BitIndex,
                                0));
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов ИМОС для устройств на ADSP2191
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteIMOSTags2()
        {
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in m_Terminal.Config91.Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscreteIMOSGroupName.ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        if (m_Terminal.Config.CzgVersion >= "4.5.0.5")
                        {
                            tempList.Add(
                                new TermTagInfo<object>(
                                    string.Format("{0}.{1}.[{2}]",
                                        DiscreteGroupName,
                                        DiscreteIMOSGroupName,
                                        m_Terminal.Config91.Matrix.ImosList[i].FSAddress),
                                    item[i].BitIndex,
                                    0));
                        }
                        tempList.Add(
                            new TermTagInfo<object>(
                                string.Format("{0}.{1}.[{2}]",
                                    DiscreteGroupName,
                                    DiscreteIMOSGroupName,
                                    item[i].Name),
                                item[i].BitIndex,
                                0));
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов Сигналы приемных реле
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscretePrcTags()
        {
            // Only events that are CZGReceptCircuit become tags. The block part of the name comes
            // from GetReceptBlock(BitIndex / 32). An unnamed event is labelled by its 1-based bit
            // within 32: BitIndex 37 gives block 1 and label "6".
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && !m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in ((CZGConfig)m_Terminal.Config).Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscretePrcGroupName.ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        if (!(item[i] is Melrevio.CZGLib.CZG.Blocks.CZGReceptCircuit)) continue;
                        tempList.Add(
                            new TermTagInfo<object>(
                                string.Format("{0}.{1}.{2}.[{3}]",
                                    DiscreteGroupName,
                                    DiscretePrcGroupName,
                                    ((CZGConfig)m_Terminal.Config).BlockList.GetReceptBlock(((Melrevio.CZGLib.CZG.Blocks.CZGReceptCircuit)(item[i])).BitIndex / 32).Name, 
                                    item[i].Name.Trim() != string.Empty ? item[i].Name.Trim() : (((Melrevio.CZGLib.CZG.Blocks.CZGReceptCircuit)(item[i])).BitIndex % 32 + 1).ToString()),
                                item[i].BitIndex,
                                0));
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов Сигналы приемных реле для устройств на ADSP2191
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscretePrcTags2()
        {
            // Tags are made only when the group name matches DiscretePrcGroupName and also equals
            // "InOutProt", both ignoring case. Dots in event names become underscores, and the
            // name has no bracketed part.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in m_Terminal.Config91.Registrator)
                {
                    if (!item.Name.ToUpper().Equals(DiscretePrcGroupName.ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        if (item.Name.ToUpper().Equals("InOutProt".ToUpper()))
                        {
                            tempList.Add(
                                new TermTagInfo<object>(
                                    string.Format("{0}.{1}.{2}",
                                        DiscreteGroupName,
                                        DiscretePrcGroupName,
                                        item[i].Name.Replace(".", "_")),
                                    item[i].BitIndex,
                                    0));
                        }
                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов БВВ
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteInOutProtectTags()
        {
            // The group is chosen by type, the first CZGProtectOnOffRegistratorGroup, rather than
            // by name. Keys are event bit indexes.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && !m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in ((CZGConfig)m_Terminal.Config).Registrator)
                {
                    if (!(item is CZGProtectOnOffRegistratorGroup)) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        tempList.Add(
                            new TermTagInfo<object>(
                                string.Format("{0}.{1}.[{2}]",
                                    DiscreteGroupName,
                                    DiscreteInOutProtectGroupName,
                                    item[i].Name),
                                   item[i].BitIndex,
                                   0));

                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов БВВ для устройств на ADSP2191
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteInOutProtectTags2()
        {
            // The group is chosen by the name "InOutProt", ignoring case, from
            // Config91.Registrator.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();

            if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in m_Terminal.Config91.Registrator)
                {
                    if (!item.Name.ToUpper().Equals("InOutProt".ToUpper())) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        tempList.Add(
                            new TermTagInfo<object>(
                                string.Format("{0}.{1}.[{2}]",
                                    DiscreteGroupName,
                                    DiscreteInOutProtectGroupName,
                                    item[i].Name),
                                   item[i].BitIndex,
                                   0));

                    }
                    break;
                }
            }
            return tempList;
        }

        /// <summary>
        /// Создать список сигналов Выходы дискретных матриц
        /// </summary>
        private List<TermTagInfo<object>> CreateDiscreteMatrixOutTags()
        {
            // A Config that is not a CZGConfig yields an empty list through the as-cast. Unlike
            // the other builders, the group name match is case-sensitive.
            List<TermTagInfo<object>> tempList = new List<TermTagInfo<object>>();
            CZGConfig config = m_Terminal?.Config as CZGConfig;
            if (config != null && !m_Terminal.IsADSP2191)
            {
                foreach (CZGRegistratorGroup item in config.Registrator)
                {
                    if (!item.Name.Equals(DiscreteMatrixOutGroupName)) continue;
                    for (int i = 0; i < item.EventCount; i++)
                    {
                        // The block address is BitIndex / 32 + 1, so BitIndex 70 gives address 3.
                        // An unnamed event is labelled by its position, i % 32 + 1, so event 33 is
                        // "2".
                        tempList.Add(new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}]", DiscreteGroupName, DiscreteMatrixOutGroupName, config.BlockList.GetBlockByAddress(item[i].BitIndex / 32 + 1).Name, item[i].Name.Trim() != string.Empty ? item[i].Name.Trim() : (i % 32 + 1).ToString()), item[i].BitIndex, 0));
                    }
                    break;
                }
            }
            return tempList;
        }
    }
}
