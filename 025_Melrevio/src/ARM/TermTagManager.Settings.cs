/*
 * Moves terminal settings back and forth between tag values and the loaded configuration model,
 * and carries out write requests chosen by a state flag tag. UpdateSettings copies protection
 * states and setpoints from the active configuration into ProtectTags by position. The WriteConfig
 * branch of WriteSettings reads that same positional sequence back, so the two methods must walk
 * the protection list in the same order. WriteSettings otherwise queues raw memory-block writes or
 * reads, drives oscillography commands, or hands off to test, emulation and ADC calibration
 * helpers. Many paths report WriteSettingsComplete directly; others leave completion to a writer,
 * reader, event handler or helper.
 */
using Melrevio.CZGLib.CZG.Program;
using Melrevio.CZGLib.LZG2;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARM
{ 
    /// <summary>
    /// Класс менеджер тегов терминала
    /// </summary>
    public partial class TermTagManager :  ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
    {
        #region Тестирование Терминала
        /// <summary>
        /// Обновляет настройки терминала из тегов
        /// </summary>
        public void UpdateSettings()
        {
            // Nothing happens without a terminal, a configuration and at least one protection tag.
            // The count is only checked to be non-zero, so the walk below assumes ProtectTags has
            // one slot for every value it writes.
            if(m_Terminal != null && m_Terminal.Config != null && ProtectTags.Count > 0)
            {
                // index is one cursor shared by all protections, and every write advances it. The
                // tag layout is purely positional, with no keys.
                int index = 0;
                // ADSP2191 terminals use the Config91 model, which has per-setting-group
                // parameters; all other terminals go through the CZGConfig branch.
                if (m_Terminal.IsADSP2191)
                {
                    CzgConfig2 config = m_Terminal.Config91;
                    // Each protection takes one enable tag (1 or 0), then a pair of tags for every
                    // setting: the value, then a flag that is true for Nominal unit mode. For
                    // example, a protection with two settings takes 1 + 2×2 = 5 consecutive tags.
                    foreach (var protect in config.ProtectList)
                    {
                        // Values are read only for ActiveSettingsIndex; other setting groups are
                        // not exported to tags.
                        ProtectTags[index].Value = protect.ProtectEnabled_Param.GetValue(m_Terminal.Config91.SettingSuiteList.ActiveSettingsIndex) ? 1 : 0;
                        ProtectTags[index++].Save();
                        foreach (CzgProtectSetting2 ustavka in protect.Settings)
                        {
                            // The value is copied as stored, with no nominal scaling, because the
                            // unit mode is carried in its own tag right after it.
                            var value = ustavka.Value_Param.GetValue(m_Terminal.Config91.SettingSuiteList.ActiveSettingsIndex);
                            ProtectTags[index].Value = value;
                            ProtectTags[index++].Save();
                            ProtectTags[index].Value = ustavka.UnitMode == UnitMode.Nominal;
                            ProtectTags[index++].Save();
                        }
                    }
                }
                else
                {
                    // The as cast yields null for any other configuration type, and then no tags
                    // are written.
                    CZGConfig config = m_Terminal.Config as CZGConfig;
                    if (config != null)
                    {
                        // This layout has one state tag per protection, followed only by setpoint
                        // values and no unit-mode flags.
                        foreach(CZGProtect protect in config.ProtectList)
                        {
                            //состояния защит
                            ProtectTags[index].Value = (protect.WorkState == CZGProtectWorkState.On) ? 1 : 0;
                            ProtectTags[index++].Save();
                            // Protection types other than Protect and ReactingBody contribute only
                            // their state tag.
                            switch (protect.ProtectType)
                            {
                                case CZGProtectType.Protect:
                                    foreach (CZGProtectUstavka ustavka in protect.UstavkaList)
                                    {
                                        double value = ustavka.Value;
                                        ProtectTags[index].Value = value;
                                        ProtectTags[index++].Save();
                                    }
                                    break;
                                case CZGProtectType.ReactingBody:
                                    // If the cast fails, that protection's setpoints are skipped
                                    // and the cursor does not advance for them.
                                    CZGReactingBody react = protect as CZGReactingBody;
                                    if (react != null)
                                    {
                                        foreach (CZGProtectUstavka ustavka in react.UstavkaList)
                                        {
                                            double value = ustavka.Value;
                                            // A nominal-unit setpoint is stored as a relative
                                            // value and is turned into an absolute value using the
                                            // first input binding's nominal. For example, a stored
                                            // 1.2 with nominal 5 gives a tag of 6.0; WriteSettings
                                            // divides by the same nominal on the way back.
                                            if (ustavka.UnitType == ProtectUstavkaUnitType.Nominal)
                                                value *= react.InputList[0].Binding.Nominal;

                                            ProtectTags[index].Value = value;
                                            ProtectTags[index++].Save(); 
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies logic-element setting values from FunctionalBlockSettingTags into the active
        /// setting group of Config91. Each element is matched to a tag by an ID in the form
        /// "{FunctionalBlocksTagName}.[{block name}].{element name}". Elements with no matching tag
        /// or no SettingValue_Param are left unchanged. It is called at the end of the WriteConfig
        /// branch, after protections, logic, matrix and sync settings.
        /// </summary>
        private void WriteFuncBlockSettings()
        {
            CzgConfig2 config = m_Terminal.Config91;
            if (config == null) return;
            foreach (CzgFunctionalBlock fb in config.FunctionalBlocks)
            {
                foreach (CzgFunctionalBlockLogicElement le in fb.LogicElements)
                {
                    // The lookup is a linear search over all functional block tags, repeated for
                    // every logic element.
                    TermTagInfo<object> tag = FunctionalBlockSettingTags.FirstOrDefault(t => t.ID == string.Format("{0}.[{1}].{2}", FunctionalBlocksTagName, fb.Name, le.LogicElement.Name));
                    if (tag == null) continue;
                    // The tag value is unboxed straight to double, so it must hold a boxed double;
                    // a boxed int would throw InvalidCastException.
                    if (le.LogicElement.SettingValue_Param != null)
                        le.LogicElement.SettingValue_Param.SetValue(config.SettingSuiteList.ActiveSettingsIndex, (double)tag.Value);
                }
            }
        }

        /// <summary>
        /// Записывает настройки (автомат состояний)
        /// </summary>
        /// <param name="lst">Список тегов на запись</param>
        public void WriteSettings(List<TermTagInfo<object>> lst)
        {
            // Any exception from any branch below is caught at the end and reported as an Error
            // completion.
            try
            {
                // Returns here without calling WriteSettingsComplete when there is no terminal or
                // configuration.
                if (m_Terminal == null || m_Terminal.Config == null) return;
                // The SWFLAG state read from the tag picks the single operation this call
                // performs.
                SWFLAG state = (SWFLAG)SWFLAGTag.Value;

                //если режим не АЦП, выйти из него
                if (state != SWFLAG.AdcMode && calibrationAdcManager != null)
                    calibrationAdcManager.ExitAdcMode();
                switch (state)
                {
                    // WriteConfig applies the tags to the configuration model, then serializes the
                    // model to a settings file and starts sending it to the terminal.
                    case SWFLAG.WriteConfig:
                        if (m_Terminal.IsADSP2191 && m_Terminal.Config91 != null)
                        {
                            CzgConfig2 config = m_Terminal.Config91;
                            // index walks ProtectTags in the same order UpdateSettings filled
                            // them: the enable tag, then a value/mode pair for each setting.
                            int index = 0;
                            foreach (var protect in config.ProtectList)
                            {
                                // Any non-zero tag value enables the protection for the active
                                // setting group.
                                protect.ProtectEnabled_Param.SetValue(config.SettingSuiteList.ActiveSettingsIndex, Convert.ToInt32(ProtectTags[index++].Value) != 0);
                                foreach (CzgProtectSetting2 ustavka in protect.Settings)
                                {
                                    var value = Convert.ToDouble(ProtectTags[index++].Value);
                                    ustavka.Value_Param.SetValue(config.SettingSuiteList.ActiveSettingsIndex, value);

                                    // true maps to Nominal and false to Absolute, the reverse of
                                    // the flag UpdateSettings writes.
                                    bool isPrimary = Convert.ToBoolean(ProtectTags[index++].Value);
                                    ustavka.UnitMode = (isPrimary) ? UnitMode.Nominal : UnitMode.Absolute;
                                }
                            }
                            // index2 walks LogicTags. A ChRom uses five tags (NMax, NMin, NStart,
                            // one slot stepped over, then the dead-levels string); every other
                            // element uses SettingCount tags. For example, a ChRom followed by an
                            // element with three settings reads LogicTags[0..4] and then [5..7].
                            int index2 = 0;
                            foreach (CzgLogicElement2 logicEl in config.LogicElements)
                            {
                                ChRom chrom = logicEl as ChRom;
                                if (chrom != null)
                                {
                                    chrom.NMax = Convert.ToInt32(LogicTags[index2++].Value);
                                    chrom.NMin = Convert.ToInt32(LogicTags[index2++].Value);
                                    chrom.NStart = Convert.ToInt32(LogicTags[index2++].Value);
                                    // The fourth ChRom tag is passed over without being applied to
                                    // the element.
                                    index2++;
                                    chrom.SetDeadLevels(Convert.ToString(LogicTags[index2++].Value), config.SettingSuiteList.ActiveSettingsIndex);
                                }
                                else
                                {
                                    for (int i = 0; i < logicEl.SettingCount; i++)
                                    {
                                        logicEl.SetSetting(i, Convert.ToDouble(LogicTags[index2++].Value));
                                    }
                                }
                            }
                            // index3 pairs each item from GetImosUsedByOffMatrix with
                            // MatrixBreakTags by position. Items past the end of the tag list keep
                            // their current matrix row.
                            int index3 = 0;
                            IList<ICzgImos> items = config.Matrix.GetImosUsedByOffMatrix();
                            foreach (var item in items) //итерация по отказам
                            {
                                if (index3 < MatrixBreakTags.Count)
                                {
                                    // The tag holds 1-based output numbers separated by
                                    // semicolons. For example, "1;4" sets the outputs at OffMatrix
                                    // indexes 0 and 3, and empty entries are dropped.
                                    string bit = MatrixBreakTags[index3].Value.ToString();
                                    string[] allbits = bit.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                    // Every output in the item's row is cleared first, so the tag
                                    // replaces the row rather than adding to it. Group index 0 is
                                    // used when one matrix is shared by all setting groups;
                                    // otherwise the active group is used.
                                    foreach (CZGOffMatrixOutput output in config.OffMatrix)
                                        config.OffMatrix.SetValue(item, output, false, !config.SettingSuiteList.CommonMatrixForAllSettingGroups ? config.SettingSuiteList.ActiveSettingsIndex : 0);
                                    // int.Parse throws on a non-numeric entry; the catch block
                                    // then logs it and reports Error.
                                    foreach (string s in allbits)
                                        config.OffMatrix.SetValue(item, config.OffMatrix[int.Parse(s) - 1], true, !config.SettingSuiteList.CommonMatrixForAllSettingGroups ? config.SettingSuiteList.ActiveSettingsIndex : 0);
                                }
                                index3++;
                            }
                            if (config.Soft != null && config.Soft.HardTimeSyncSettings != null)
                            {
                                config.Soft.HardTimeSyncSettings.SyncEnabled = (bool)HardwareSyncPPSTag.Value;
                                if (HardwareSyncPPSSourceTag != null)
                                {
                                    // Candidate sources are those without SourceFlag that Soft
                                    // reports as available. The source tag holds a 1-based
                                    // position in this filtered list.
                                    List<LzgSyncSource> items2 = m_Terminal.Config91.LZGConfig.SyncSourceList.Where(source => !source.SourceFlag && m_Terminal.Config91.Soft.CheckAvailabilitySyncSource(source)).ToList();
                                    // For example, a tag of 2 with three candidates picks
                                    // items2[1]; a tag of 0 or 4 gives null.
                                    LzgSyncSource temp = ((int)HardwareSyncPPSSourceTag.Value > 0 && (int)HardwareSyncPPSSourceTag.Value - 1 < items2.Count) ? items2[(int)HardwareSyncPPSSourceTag.Value - 1] : null;
                                    // When sync is enabled but no valid source was picked, the
                                    // first candidate is used and its 1-based position is saved
                                    // back to the tag. With no candidates, temp stays null,
                                    // IndexOf returns -1 and the tag becomes 0.
                                    if (config.Soft.HardTimeSyncSettings.SyncEnabled && temp == null)
                                    {
                                        temp = items2.FirstOrDefault();
                                        HardwareSyncPPSSourceTag.Value = items2.IndexOf(temp) + 1;
                                        HardwareSyncPPSSourceTag.Save();
                                    }

                                    // This is assigned even when temp is null, so a disabled sync
                                    // with no selection leaves no hardware source.
                                    m_Terminal.Config91.Soft.SynchSrcHardware = temp;
                                }
                            }
                            // The IRIG-B flag is applied only when the configuration has a sync
                            // block.
                            if (HasSyncBlock)
                            {
                                config.BlockList.SyncBlock.IsSyncEnabled = (bool)HardwareSyncIrigBTag.Value;
                            }

                            // Functional-block settings are applied last, just before the file is
                            // built.
                            WriteFuncBlockSettings();
                        }
                        else
                        if (m_Terminal.Config is CZGConfig)
                        {
                            // The older model uses the same tag layout that the else branch of
                            // UpdateSettings writes.
                            CZGConfig config = m_Terminal.Config as CZGConfig;

                            int index = 0;
                            foreach (CZGProtect protect in config.ProtectList)
                            {
                                // Zero maps to Off and any other value to On.
                                protect.WorkState = (Convert.ToInt32(ProtectTags[index++].Value) == 0) ? CZGProtectWorkState.Off : CZGProtectWorkState.On;
                                switch (protect.ProtectType)
                                {
                                    case CZGProtectType.Protect:
                                        foreach (CZGProtectUstavka ustavka in protect.UstavkaList)
                                        {
                                            var value = Convert.ToDouble(ProtectTags[index++].Value);
                                            ustavka.Value = value;
                                        }
                                        break;
                                    case CZGProtectType.ReactingBody:
                                        CZGReactingBody react = protect as CZGReactingBody;
                                        if (react != null)
                                        {
                                            foreach (CZGProtectUstavka ustavka in react.UstavkaList)
                                            {
                                                var value = Convert.ToDouble(ProtectTags[index++].Value);
                                                // Dividing reverses the multiplication in
                                                // UpdateSettings: a tag of 6.0 with nominal 5 stores
                                                // 1.2.
                                                if (ustavka.UnitType == ProtectUstavkaUnitType.Nominal)
                                                    ustavka.Value = (value / react.InputList[0].Binding.Nominal);
                                                else
                                                    ustavka.Value = value;
                                            }
                                        }
                                        break;
                                }
                            }

                            // LogicTags here holds one value for each DT element, followed by one
                            // boolean for each program lining.
                            int index2 = 0;
                            foreach (CZGDT logicEl in config.DTList)
                            {
                                logicEl.DTValue = Convert.ToDouble(LogicTags[index2++].Value);
                            }
                            foreach (CzgProgramLining prog in config.ProgramLinings)
                            {
                                prog.Value = Convert.ToBoolean(LogicTags[index2++].Value);
                            }
                        }
                        //запись
                        string filePath = null;
                        // Both configuration branches reach this point, as does a configuration
                        // that matched neither. A null or empty path means the file was not
                        // created, and Error is reported.
                        filePath = m_Terminal.CreateSettingFile(new Melrevio.ARMLib.Data.UserRecord(0, "TestSuite", null, 0), "TestSuite", true);
                        if (string.IsNullOrEmpty(filePath))
                        {
                            WriteSettingsComplete(SettingsWriteStatusCode.Error);
                            break;
                        }
                        // Sending starts here, and no completion is reported from this branch.
                        m_Terminal.SettingsWriterObject.StartSettingsWriting(filePath, "TestSuite");
                        break;
                    case SWFLAG.ResetIntegralMemoryCard:
                        LZGMemoryBlock resetBlock = null;
                        if (m_Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion) "4.1.0.0")
                            resetBlock = m_Terminal.MemMapManager[84];
                        else
                            if (m_Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion) "4.0.5.0")
                                resetBlock = m_Terminal.MemMapManager[65];
                        if (resetBlock != null && (int)IGRESETValueTag.Value > 0) //магическое слово
                        {
                            DebugManager.AppendDebugMessageWithLevel(string.Format(Melrevio.ARMLib.Properties.Resources.TermTagManager_WriteSettings_ResetOnAddr, resetBlock.Address, resetBlock.Size), DebugLevel.AutoMessage);
                            List<byte> data = new List<byte>();
                            // The tag is sent as one two-byte value in BitConverter's host byte
                            // order. Values above 65535 make Convert.ToUInt16 throw, which the
                            // catch block reports as Error.
                            ushort b = Convert.ToUInt16(IGRESETValueTag.Value);
                            data.AddRange(BitConverter.GetBytes(b));
                            //отправка данных             
                            m_Terminal.MemoryWriter.Add(new MemWriterInfo(resetBlock.Address, resetBlock.Size, data, 0), this, 6);
                        }
                        else
                            WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                        break;
                    // Only non-ADSP2191 terminals handle this mode. A tag above zero adds a reader
                    // of the OPC server block, zero removes it, and Ok is reported straight away.
                    case SWFLAG.ModeReadingReceivingCircuits:
                        if (!m_Terminal.IsADSP2191)
                        {
                            bool b = Convert.ToUInt16(DIGINPUTSREADValueTag.Value) > 0;
                            // With 65 blocks or fewer, an error is reported.
                            if (m_Terminal.MemMapManager.CountBlocks > 65)
                            {
                                // Remove is given the same address, size and 1000 argument that
                                // Add was given.
                                if (b)
                                    m_Terminal.MemoryReader.Add(new MemReaderInfo(m_Terminal.MemMapManager.OPCServerPrcBlockAddress, m_Terminal.MemMapManager.OPCServerPrcBlockSize, 1000), this, 7);
                                else
                                    m_Terminal.MemoryReader.Remove(new MemReaderInfo(m_Terminal.MemMapManager.OPCServerPrcBlockAddress, m_Terminal.MemMapManager.OPCServerPrcBlockSize, 1000), this, 7);
                                WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                            }
                            else
                                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        }
                        else
                        {
                            WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        }
                        break;
                    case SWFLAG.MatrixSettings:
                        if (m_Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.1.0.0")
                        {
                            LZGMemoryBlock block = null;
                            if (m_Terminal.MemMapManager.CountBlocks > 83)
                                block = m_Terminal.MemMapManager[83];
                            else
                            if (m_Terminal.MemMapManager.CountBlocks > 66)
                                block = m_Terminal.MemMapManager[66];
                            if (block != null)
                            {
                                DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TermTagManager_WriteSettings_Msg, CPOUTPUTBUFFERTag.Value, CPOUTPUTOFFSETTag.Value), DebugLevel.AutoMessage);
                                List<byte> data = new List<byte>();
                                //Заполнение данным согласно MemoryMap2.h
                                ushort b = 1;
                                data.AddRange(BitConverter.GetBytes(b));
                                b = Convert.ToUInt16(CPOUTPUTBUFFERTag.Value);
                                data.AddRange(BitConverter.GetBytes(b));
                                b = Convert.ToUInt16(CPOUTPUTOFFSETTag.Value);
                                data.AddRange(BitConverter.GetBytes(b));
                                b = 0;
                                // block.Size - 3 zero words are added after the three leading
                                // values. For example, a Size of 8 gives 3 + 5 = 8 ushort values,
                                // or 16 bytes.
                                for (int i = 0; i < block.Size - 3; i++)
                                    data.AddRange(BitConverter.GetBytes(b));
                                //отправка данных             
                                m_Terminal.MemoryWriter.Add(new MemWriterInfo(block.Address, block.Size, data, 0), this, 5);
                            }
                            else
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.TermTagManager_WriteSettings_Error1, DebugLevel.AutoMessage);
                                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                            }
                        }
                        else
                            if (m_Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.5.0")
                        {
                            // On pre-4.1 maps an error is reported in this branch if the
                            // block is missing or the map version is below 4.0.5.0. The same holds
                            // in the 4.1 branch when no block is found.
                            if (m_Terminal.MemMapManager.CountBlocks > 63)
                            {
                                DebugManager.AppendDebugMessageWithLevel(string.Format(Resources.TermTagManager_WriteSettings_Msg2, CPOUTPUTBUFFERTag.Value, CPOUTPUTOFFSETTag.Value), DebugLevel.AutoMessage);
                                LZGMemoryBlock block = m_Terminal.MemMapManager[63];
                                List<byte> data = new List<byte>();
                                ushort b = Convert.ToUInt16(CPOUTPUTBUFFERTag.Value);
                                data.AddRange(BitConverter.GetBytes(b));
                                b = Convert.ToUInt16(CPOUTPUTOFFSETTag.Value);
                                data.AddRange(BitConverter.GetBytes(b));
                                //отправка данных             
                                m_Terminal.MemoryWriter.Add(new MemWriterInfo(block.Address, block.Size, data, 0), this, 5);
                            }
                            else
                                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        }
                        else
                            WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        break;
                    // Test buffer, logic buffer and emulation writes are handed to their helper
                    // methods, which handle their own completion.
                    case SWFLAG.BlockTestingBuffer:
                        WriteTestBlockBuffer(null, true);
                        break;
                    case SWFLAG.LogicTestingBuffer:
                        WriteEmulLogicParamsBuffer(null);
                        break;
                    // The three command tags are checked in priority order: clear, then start,
                    // then load last. Only the first one set acts, and it is reset to false and
                    // saved before acting so the command runs once.
                    case SWFLAG.OscilloscopeData:
                        if ((bool)ClearOscillTag.Value)
                        {
                            ClearOscillTag.Value = false;
                            ClearOscillTag.Save();
                            UpdateOscillFiles(true);
                        }
                        else
                        if ((bool)StartOscillRecordTag.Value && m_Terminal.TermOscillography != null)
                        {
                            StartOscillRecordTag.Value = false;
                            StartOscillRecordTag.Save();
                            // The handler is attached before starting; it detaches itself and
                            // reports the result.
                            m_Terminal.TermOscillography.OscStartCompleteHandler += TermOscillographyOnOscStartCompleteHandler;
                            m_Terminal.TermOscillography.StartOscillography();
                        }
                        else
                        if ((bool)LoadLastOscillTag.Value)
                        {
                            LoadLastOscillTag.Value = false;
                            LoadLastOscillTag.Save();
                            string folderPath = (string)OscillFolderPathTag.Value;
                            // If the folder is valid but there is no oscillography object, an
                            // error is reported.
                            if (!Directory.Exists(folderPath))
                            {
                                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                                break;
                            }
                            if (m_Terminal.TermOscillography != null)
                            {
                                // Removing the handler before adding it keeps it from being
                                // attached twice if an earlier read never completed.
                                m_Terminal.TermOscillography.ReadLastOscFilesCompleteHandler -= TermOscillographyOnOscReadLastOscillCompleteHandler;
                                m_Terminal.TermOscillography.ReadLastOscFilesCompleteHandler += TermOscillographyOnOscReadLastOscillCompleteHandler;
                                m_Terminal.TermOscillography.ReadLastOscill(folderPath);
                            }
                            else
                                WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        }
                        else
                            WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                        break;
                    case SWFLAG.EmulationLogic:
                        WriteEmulationLogicParameters(null);
                        break;
                    // This is the one state that skips the exit from ADC mode above; the
                    // calibration manager writes the tags itself.
                    case SWFLAG.AdcMode:
                        if (calibrationAdcManager != null)
                            calibrationAdcManager.WriteTags();
                        else
                            WriteSettingsComplete(SettingsWriteStatusCode.Ok);
                        break;
                    // Any unrecognised state value is reported as an Error.
                    default:
                        WriteSettingsComplete(SettingsWriteStatusCode.Error);
                        break;
                }
            }
            catch(Exception ex)
            {
                // Any exception is logged and an error status is reported for this
                // write.
                DebugManager.AppendDebugMessageWithLevel(ex.Message + Environment.NewLine + ex.StackTrace, DebugLevel.ServiceMessage);
                WriteSettingsComplete(SettingsWriteStatusCode.Error);
            }
        }

        /// <summary>
        /// A one-shot handler paired with the load-last request: it detaches itself and then
        /// reports Ok.
        /// </summary>
        private void TermOscillographyOnOscReadLastOscillCompleteHandler(object sender, EventArgs eventArgs)
        {
            m_Terminal.TermOscillography.ReadLastOscFilesCompleteHandler -= TermOscillographyOnOscReadLastOscillCompleteHandler;
            WriteSettingsComplete(SettingsWriteStatusCode.Ok);
        }

        /// <summary>
        /// The handler is detached through the sender's terminal. If the sender is not a
        /// TermOscillography with a terminal, the args are marked as an error and the handler stays
        /// attached. Completion is Ok or Error according to IsError.
        /// </summary>
        private void TermOscillographyOnOscStartCompleteHandler(object sender, OscStartCompleteEventArgs eventArgs)
        {
            TermOscillography oscillography = sender as TermOscillography;
            if (oscillography != null && oscillography.Terminal != null)
            {
                oscillography.Terminal.TermOscillography.OscStartCompleteHandler -= TermOscillographyOnOscStartCompleteHandler;
            }
            else
            {
                eventArgs.IsError = true;
            }
            WriteSettingsComplete(eventArgs.IsError ? SettingsWriteStatusCode.Error : SettingsWriteStatusCode.Ok);
        }

        #endregion
    }
}
