/*
 * Writes a settings report for one setting group as WordprocessingML, streaming a
 * w:document/w:body element straight into a file through XmlWriter. WriteDocumentXml runs a fixed
 * sequence of sections. Most sections are lazy iterators that read the CzgConfig2 given to the
 * constructor and yield a header row followed by data rows. DocxXmlHelpers turns each sequence
 * into a titled table or a paragraph. SystemInfo, Data, DspIdleTimes91 and ServVersion feed the
 * system, file and DSP builders and are read at write time. groupIndex picks the setting group for
 * the group-specific tables, and the cross-group difference table is added only for the active
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports
{
   public partial class DocxSettingReportCreator : DocxCreator
   {
      /// <summary>
      /// Configuration that every section builder reads. The constructor rejects null, so the
      /// builders dereference it without checks. Several builders read
      /// SettingSuiteList.ActiveSettings rather than the group passed as groupIndex.
      /// </summary>
      private readonly CzgConfig2 _config;
      public object ActiveSetting;
      /// <summary>
      /// Shown only in the fallback system-information row, used when SystemInfo is null. It is
      /// joined by string concatenation, so a null value gives an empty value cell.
      /// </summary>
      public object ServVersion;
      /// <summary>
      /// Rows for the file-version table built by GeеFileData. Null leaves that table with only its
      /// header.
      /// </summary>
      public List<TermFileVersionInfo> Data { get; set; }
      /// <summary>
      /// One idle time per quantum, multiplied by 1000 for the millisecond column.
      /// GetMinDspTimeInfo reads the same list to find the minimum. Null or empty gives a
      /// header-only table and an empty paragraph.
      /// </summary>
      public List<double> DspIdleTimes91 { get; set; }
      /// <summary>
      /// When set, even to an empty list, these pairs replace the two fallback rows of the
      /// system-information table entirely.
      /// </summary>
      public List<KeyValuePair<string, string>> SystemInfo { get; set; }
      public IList<BlockHardwareConfigurationData> BlockHardwareConfigurationDataList { get; set; }

      public DocxSettingReportCreator(CzgConfig2 config)
      {
         // Rejecting null here is what lets every builder below use _config directly.
         if (config == null) throw new ArgumentNullException("config");
         _config = config;
      }

      /// <summary>
      /// Writes the whole document for one setting group into the file at path, replacing any
      /// existing content. Table builders are lazy, so the configuration is read while the XML is
      /// being produced rather than beforehand. groupIndex selects the group for the per-group
      /// tables. It is also compared with the active settings index to decide whether the
      /// difference table is appended.
      /// </summary>
      protected override void WriteDocumentXml(string path, int groupIndex)
      {
         // The inner using disposes the XmlWriter before the FileStream, so buffered output
         // reaches the stream before the file is closed. Indent is off, so no whitespace is
         // inserted between the generated elements.
         using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
         using (var writer = XmlWriter.Create(stream, new XmlWriterSettings
                                                         {
                                                            Encoding = Encoding.UTF8,
                                                            Indent = false,
                                                            NewLineHandling = NewLineHandling.None,
                                                            NewLineOnAttributes = false,
                                                         }))
         {
            // Emits the XML declaration, which declares UTF-8 because of the settings above.
            writer.WriteStartDocument();
            // Binds the w prefix to the WordprocessingML main namespace. Later elements pass null
            // as the namespace and rely on the writer resolving w to this binding, so this element
            // must stay the outermost one.
            writer.WriteStartElement("w", "document", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            writer.WriteStartElement("w", "body", null);

            // The report title comes first. Below it follow, in order, the system information,
            // file information and DSP diagnostics tables, then the paragraph naming the quantum
            // with the least idle time.
            DocxXmlHelpers.WriteParagraph(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Title, true, 24, "center");

            // Информация о системе
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemInformation, GetSystemInfo());

            // Информация о файлах системы
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemFilesInformation, Melrevio_ARM_ReportS80_2());

            // Диагностика DSP
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSP_Diagnostics, Melrevio_ARM_ReportS82_3());
            // Информация о группе с минимальным временем простоя
            DocxXmlHelpers.WriteParagraph(writer, GetMinDspTimeInfo(), false, 20, "left");

            // Рассчитанные уставки
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LAN_Settings, CzgNS());
            // Calculated settings continue with synchronisation, oscillography and analogue
            // oscillography tables. From the delay-time table on, the builders receive groupIndex
            // and describe that setting group.
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncParams, Melrevio_ARM_ReportS84_5());
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscParams, Melrevio_ARM_ReportS86_7());
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscillographingAnalogCircuits, Melrevio_ARM_Report12());
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTime, GetTimeRelayTable(groupIndex));

            // Three more group-specific tables follow, each built from the group at groupIndex.
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Формирователи_импульсов__с_прерыванием_, GetMonostableConstantTable(groupIndex));
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Счётчики, GetCountTable(groupIndex));
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ProgramLinings, GetProgramLiningTable(groupIndex));

            // A heading paragraph, then one table for each block that GetSensorBlockTables yields,
            // each with its own title.
            DocxXmlHelpers.WriteParagraph(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ADC_Coefficients, true, 14, "left");
            GetSensorBlockTables()
               .Each(table => DocxXmlHelpers.WriteTableWithTitle(writer, table.Title, table.Table));

            // Analogue input nominals, then the table titled by the ReverseCurrent180 resource,
            // then the units heading.
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_AnalogInputNominals, GenerateVectorTable());

            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.ReverseCurrent180, GenerateValueTable());

            DocxXmlHelpers.WriteParagraph(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Units, true, 14, "left");

            // One line states whether checks are enabled, choosing one of two resource strings by
            // Checks.ChecksEnabled. The untitled unit table and its two footnote paragraphs
            // follow.
            DocxXmlHelpers.WriteParagraph(writer, string.Format("{0}: {1}", Resources.Melrevio_ARM_ReportStr67, _config.Checks.ChecksEnabled ? Resources.Melrevio_ARM_ReportStr68 : Resources.Melrevio_ARM_ReportStr69), false, 10, "left");
            DocxXmlHelpers.WriteTableWithTitle(writer, string.Empty, GenerateArmTable());
            DocxXmlHelpers.WriteParagraph(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_UnitVer0, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_UnitVer1, false, 8, "left");

            // The matrix table passes 11 and WriteDisplayMatrixHeader as a callback for its header
            // row. Six legend paragraphs follow it.
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Matrix, GetFieldsTable(groupIndex), 11, WriteDisplayMatrixHeader);
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr35, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr36, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr37, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr38, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr39, false, 8, "left");
            DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr40, false, 8, "left");
            // Writes one table per LED column of each indication block and one per binary-output
            // block, followed by their own legend.
            WriteMatrixTableFromBlocks(writer, groupIndex);

            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.Melrevio_ARM_ReportStr47, GetProtectsTableRows(groupIndex));
            // The off-circuit detector table and the off-matrix tables are written only when at
            // least one off-matrix output exists. A null list is treated the same as an empty one.
            var offMatrix = _config.OffMatrix;
            if (offMatrix != null && offMatrix.Any())
            {
               DocxXmlHelpers.WriteTableWithTitle(writer, Resources.Melrevio_ARM_ReportStrOffCircuit, GetDetectorSettings());
               DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_MatrixOff, true, 14, "left");
               // Each table returned for the group is written untitled, with WriteOffMatrixHeader
               // drawing its first row.
               GetOutputCircuits(groupIndex, 25)
                  .Each(table => DocxXmlHelpers.WriteTableWithTitle(writer, string.Empty, table, 11, WriteOffMatrixHeader));
            }

            // Writes nothing when no switching devices are reported.
            WriteSwitchControlsTables(writer);

            DocxXmlHelpers.WriteParagraph(writer, Resources.BlocksDelayTimes, true, 14, "center");
            // GetDigitalBlocksTableRow is enumerated as a property. It gives one titled delay-time
            // table per block under a centred heading.
            GetDigitalBlocksTableRow
               .Each(b => DocxXmlHelpers.WriteTableWithTitle(writer, b.Title, b.Table));

            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Параметры_платы_резервирования_Ethernet, GenerateHirshmanTable());
            // The cross-group difference table belongs only to the report for the active group.
            // The CZG encoding is passed down to re-encode its text cells.
            if (groupIndex == _config.SettingSuiteList.ActiveSettingsIndex) WriteDifferenceSettingsTable(writer, _config.Versions.CzgEncoding);
            // Page settings are written after all content, immediately before the body closes. The
            // first size is larger than the second, which matches the landscape orientation passed
            // with them.
            DocxXmlHelpers.WriteDocProperties(writer, 16840, 11900, "landscape", 1440, 1440, 1440, 1440);// Устанавливаем настройки страницы

            // Closing order mirrors the opening order: body first, then document. WriteEndDocument
            // then closes anything still open.
            writer.WriteEndElement();// w:body
            writer.WriteEndElement();// w:document
            writer.WriteEndDocument();
         }
      }

      /// <summary>
      /// Two-column system-information table. Like every row builder here, it yields its header row
      /// first. Rows are computed only when the caller enumerates them.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetSystemInfo()
      {
         yield return "Параметр;Значение".Split(';');

         if (SystemInfo != null)
         {
            foreach (var pair in SystemInfo) yield return new[] { pair.Key, pair.Value };
         }
         else
         {
            yield return "Офис;Melrevio.CzgServices.WPF_Server".Split(';');
            // String concatenation turns a null ServVersion into an empty string, so the row is a
            // version label plus an empty cell. A version text containing ';' would split into
            // extra cells.
            yield return ("Версия;" + ServVersion).Split(';');
         }
      }

      /// <summary>
      /// Three-column file table with the name, modification time and version of each entry in
      /// Data.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GeеFileData()
      {
         yield return "Название файла;Дата и время создания;Версия файла".Split(';');

         // Null Data gives a header-only table, because the header has already been yielded before
         // the yield break.
         if (Data == null) yield break;
         foreach (var info in Data)
         {
            // ModifyTime is formatted with a format string stored in resources, so its layout is
            // controlled there.
            yield return new[]
                         {
                            info.Name,
                            info.ModifyTime.ToString(Resources.Melrevio_ARM_ReportStr00),
                            info.Version
                         };
         }
      }

      /// <summary>
      /// Four-column DSP diagnostics table with one row per quantum in DspIdleTimes91.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetDspIdleTimesData()
      {
         yield return new[]
         {
            "Кванта",
            "Минимальное время [мс]",
            "Ср. время [мс]",
            "Макс. время [мс]"
         };

         if (DspIdleTimes91 == null) yield break;
         for (int i = 0; i < DspIdleTimes91.Count; i++)
         {
            // Quanta are numbered from 1. The stored value is multiplied by 1000 and formatted
            // with N, so 0.0125 becomes 12.50, with separators following the current culture. The
            // average and maximum columns hold a formatted zero.
            yield return new[]
            {
               (i + 1).ToString("D1"),
               string.Format("{0:N}", (DspIdleTimes91[i] * 1000)),
               string.Format("{0:N}", 0),
               string.Format("{0:N}", 0),
            };
         }
      }

      private string GetMinDspTimeInfo()
      {
         if (DspIdleTimes91 == null || !DspIdleTimes91.Any()) return string.Empty;
         // IndexOf returns the zero-based position of the first occurrence of the minimum, whereas
         // GetDspIdleTimesData labels rows from 1. For [0.02, 0.01, 0.03] the value inserted is 1,
         // while the table labels that row 2.
         return string.Format(Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MinSelectionNumber1, DspIdleTimes91.IndexOf(DspIdleTimes91.Min()));
      }

      /// <summary>
      /// Two rows, local then remote, each holding a label, IP address and subnet mask; there is no
      /// header row. The LzgMbInfoValues instance only collects the four converted strings.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetLanSettings()
      {
         var global = _config.GlobalDataSettings;
         var lanSettingsValues = new LzgMbInfoValues
         {
            LocalIpAddress = global.LocalLanSetting.IpAddress.ToStr(),
            LocalSubNetMask = global.LocalLanSetting.SubNetMask.ToStr(),
            RemoteIpAddress = global.RemoteLanSetting.IpAddress.ToStr(),
            RemoteSubNetMask = global.RemoteLanSetting.SubNetMask.ToStr()
         };

         yield return new[]
                      {
                         Resources.LanLocalSetting,
                         lanSettingsValues.LocalIpAddress,
                         lanSettingsValues.LocalSubNetMask
                      };
         yield return new[]
                      {
                         Resources.LanRemoteSetting,
                         lanSettingsValues.RemoteIpAddress,
                         lanSettingsValues.RemoteSubNetMask
                      };
      }

      /// <summary>
      /// Three-column rows: label, LZG synchronisation value, CZG value. Some CZG flags are shown
      /// as There_is / There_is_not text, while the LZG side is always printed as a number.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetSyncSettings()
      {
         var lzgSynchroMode = _config.LzgConfig.SynchroMode;
         var czgSynchroMode = _config.GlobalDataSettings.SynchroMode;

         yield return new[] { Resources.SynchroMode, lzgSynchroMode.Mode.ToString("D1"), Resources.synchronization};
         yield return new[] { Resources.SynchroEnabled, lzgSynchroMode.Enabled.ToString("D1"), czgSynchroMode.Enabled ? Resources.There_is : Resources.There_is_not };
         // On the CZG side, Enabled is a bool, while Console counts as present only when it equals
         // 1.
         yield return new[] { Resources.SynchroLzgConsole, lzgSynchroMode.Console.ToString("D1"), czgSynchroMode.Console == 1 ? Resources.There_is : Resources.There_is_not };
         yield return new[] { Resources.KSPNetwork, lzgSynchroMode.NetworkAddress.ToString("D1"), czgSynchroMode.NetworkAddress.ToString("D1")};
         yield return new[] { Resources.DistributionPeriod, lzgSynchroMode.NetworkDiscretizationPeriod.ToString("D1"), czgSynchroMode.NetworkDiscretizationPeriod.ToString("D1") };
         // Only the LZG pulse period and width are divided by ProtectionDimension.Tick before
         // display. The CZG values are printed as stored.
         yield return new[] { Resources.SynchronizingPulsePeriod, (lzgSynchroMode.SynchroPulsePeriod / _config.GlobalDataSettings.ProtectionDimension.Tick).ToString("D1"), czgSynchroMode.SynchroPulsePeriod.ToString("D1") };
         yield return new[] { Resources.SynchronizingPulseLength, (lzgSynchroMode.SynchroPulseWidth / _config.GlobalDataSettings.ProtectionDimension.Tick).ToString("D1"), czgSynchroMode.SynchroPulseWidth.ToString("D1")};
         yield return new[] { Resources.TimeAlignmentRelativeToGps, lzgSynchroMode.GpsTimeShift.ToString("D1"), czgSynchroMode.DateTimeShift.ToString("D1") };
         yield return new[] { Resources.TDGPS, lzgSynchroMode.GpsTimeCodeDifference.ToString("D1"), czgSynchroMode.GPSTimeCodeDifference.ToString("D1") };
      }

      /// <summary>
      /// Two-column oscillography rows with no header row.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetOscillographSettings()
      {
         var czgGSettings = _config.GlobalDataSettings;
         yield return new string[] { Resources.OscOscillographingEnabled, czgGSettings.OscillographingEnabled ? Resources.There_is : Resources.There_is_not };
         yield return new[] { Resources.OscAnalogCircuitNumber, czgGSettings.AnalogChannelCount.ToString() };
         yield return new[] { Resources.OscDigitalCircuitNumber, _config.LzgConfig.OscInformation.DigitalCount.ToString() };
         yield return new[] { Resources.OscSizeOfCircuit, _config.GlobalDataSettings.OscMemoryCyclePeriodCount.ToString() };
         // Stamp time is FixedPartOsc.Tick doubled and divided by ProtectionDimension.Tick. The
         // cast to double keeps the fraction. With 96 and 48 this gives 96*2/48 = 4.0, printed as
         // 4.0мс followed by FixedPartOsc's own text in parentheses.
         yield return new[] { Resources.OscStampTime, (((double)_config.GlobalDataSettings.FixedPartOsc.Tick * 2) / _config.GlobalDataSettings.ProtectionDimension.Tick).ToString("F1") + "мс (" + _config.GlobalDataSettings.FixedPartOsc.ToString() + ")" };
         yield return new[] { Resources.OscNumberQuanta, _config.OscCycleMaxQuanta.ToString() };
         yield return new[] { Resources.OscDigitalDdelay, _config.GlobalDataSettings.OscDigitalLatency.ToString() };
         yield return new[] { Resources.OscAnalogDelay, _config.GlobalDataSettings.OscAnalogLatency.ToString() };
      }

      /// <summary>
      /// One row per analogue channel: two-digit number, name, two fixed voltage texts and the
      /// inverse of the channel's scale factor.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetOscillographingAnalogCircuits()
      {
         yield return ";;Uqн/Uncн;Uncд;Kcн;kш".Split(';');
         // The loop bound is AnalogMeasuringChannelsCount, so OscAnalog, VectorValues and
         // AnalogNames must each hold at least that many entries. Values always come from
         // ActiveSettings.
         for (int analogChannelIndex = 0; analogChannelIndex < _config.LzgConfig.AnalogMeasuringChannelsCount; analogChannelIndex++)
         {
            var config = _config.SettingSuiteList.ActiveSettings.OscConfig.OscAnalog[analogChannelIndex];
            double checksAmplitude;
            // With test control enabled, every channel uses the first test vector's amplitude
            // divided by ProtectionDimension.In. Otherwise each channel uses its own vector
            // amplitude.
            if (_config.GlobalDataSettings.TestControlEnabled)
            {
               checksAmplitude = ((double)_config.GlobalDataSettings.TestBlockVectors[0].Amplitude) / _config.GlobalDataSettings.ProtectionDimension.In;
            }
            else
            {
               checksAmplitude = _config.SettingSuiteList.ActiveSettings.VectorValues[analogChannelIndex].Amplitude;
            }
            // kSC is |Kss * amplitude / Kff|. For example, Kss 2, amplitude 0.5 and Kff 4 give
            // 0.25, so the cell shows 1/0.25 = 4. That prints as 4.000 when LzgConfig.Version is
            // 300 or more, otherwise as 4.00000E+000. A zero kSC yields a double infinity rather
            // than an exception.
            var kSC = Math.Abs(config.Kss * checksAmplitude / config.Kff);

            yield return new[]
                         {
                            (analogChannelIndex + 1).ToString("D2"),
                            _config.GlobalDataSettings.OscInformation.AnalogNames[analogChannelIndex],
                            "1.00E+00 В",
                            "2.50E-03 В",
                            (1/kSC).ToString(_config.LzgConfig.Version >= 300 ? "F3" : "E5")
                         };
         }
      }

      /// <summary>
      /// Delay-time table for one group: first the RsUsk elements, then the LogRSUsk ones. Each row
      /// holds delay, operation, oscillography pulse and reset times.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetDelayTimes(int groupIndex = 0)
      {
         yield return new[]
                      {
                         string.Empty,
                         Resources.DelayingTimeShort,
                         Resources.OperationTimeShort,
                         Resources.OscilloscopePulseShort,
                         Resources.ReturningDelayShort
                      };

         foreach (RsUsk rsUsk in _config.SettingSuiteList[groupIndex].Uskorenie)
         {
            // Each stored time is divided by the Tick of the element's own Dimensions entry and
            // printed with one decimal, so DelayTime 480 with Tick 48 gives 10.0. The operation
            // time is looked up by element name from UskoreniePriv(groupIndex).
            yield return new[]
                         {
                            Resources.RSUSK + rsUsk.Name,
                            ((double)rsUsk.DelayTime / _config.Dimensions[rsUsk.DimensionIndex].Tick).ToString("f1"),
                            _config.UskoreniePriv(groupIndex).GetRsUskOperationTime(rsUsk.Name).ToString("F1"),
                            ((double)rsUsk.OscillographyImpulseTime / _config.Dimensions[rsUsk.DimensionIndex].Tick).ToString("f1"),
                            ((double)rsUsk.ResetDelayTime / _config.Dimensions[rsUsk.DimensionIndex].Tick).ToString("f1")
                         };
         }

         // Logic elements use the same layout and conversions, with their operation time taken
         // from GetLogRsUskOperationTime.
         foreach (LogRSUsk logic in _config.SettingSuiteList[groupIndex].UskoreniePriv)
         {
            yield return new[]
                         {
                            Resources.LogRSUsk + logic.Name,
                            ((double)logic.DelayTime / _config.Dimensions[logic.DimensionIndex].Tick).ToString("f1"),
                            _config.UskoreniePriv(groupIndex).GetLogRsUskOperationTime(logic.Name).ToString("F1"),
                            ((double)logic.OscillographyImpulseTime / _config.Dimensions[logic.DimensionIndex].Tick).ToString("f1"),
                            ((double)logic.ResetDelayTime / _config.Dimensions[logic.DimensionIndex].Tick).ToString("f1"),
                         };
         }
      }

      /// <summary>
      /// Lists only the PulseFormerInterrupted91 entries. The number in each label counts within
      /// that filtered list from 0, not within Impulses.
      /// </summary>
      private IEnumerable<IEnumerable<string>> Generate1(int groupIndex = 0)
      {
         yield return new[] { string.Empty, Resources.Counter_Input, Resources.Counter_Output };

        var interruptedPulses = _config.SettingSuiteList[groupIndex].Impulses.OfType<PulseFormerInterrupted91>().ToList();
        for (int index = 0; index < interruptedPulses.Count; index++)
        {
          var pulse = interruptedPulses[index];

          yield return new[] {
            string.Format("{0} {1}", Resources.InterruptedPulse, index),
            pulse.InputMask.BinaryString,
            pulse.OutputMask.BinaryString
          };
        }
      }

      private IEnumerable<IEnumerable<string>> Generate2(int groupIndex = 0)
      {
         yield return new[]
                      {
                         string.Empty,
                         Resources.CounterResetMask0x10Shortly,
                         Resources.CounterInitMask0x10Shortly,
                         Resources.Counter_MaxValue,
                         Resources.Counter_Increment
                      };

        for (int index = 0; index < _config.SettingSuiteList[groupIndex].Counters.Count; index++)
        {
          var counter = _config.SettingSuiteList[groupIndex].Counters[index];
            // Counters are labelled from 0. Max value and increment are uppercase hex without a
            // prefix, so 255 gives FF, while the two masks use the counter's own hex text.
            yield return new[]
                         {
                            string.Format("{0} {1}", Resources.Counter, index),
                            counter.MaskResetHex,
                            counter.MaskInitHex,
                            counter.MaxValue.ToString("X"),
                            counter.Increment.ToString("X"),
                         };
         }
      }

      /// <summary>
      /// Linkage rows hold a label with a zero-based index and the linkage's binary mask.
      /// </summary>
      private IEnumerable<IEnumerable<string>> Generate3(int groupIndex = 0)
      {
         yield return new[] { Resources.Linkage, Resources.Output };

        for (int index = 0; index < _config.SettingSuiteList[groupIndex].Linkages.Count; index++)
        {
          var linkage = _config.SettingSuiteList[groupIndex].Linkages[index];
            yield return new[] { string.Format("{0} {1}", Resources.Linkage, index), linkage.BinaryMask };
         }
      }

      /// <summary>
      /// Yields no tables when SensorBlock is null. Otherwise the two named analogue parts come
      /// first, then one table per DP register array.
      /// </summary>
      private IEnumerable<TableBlock> GetAdcCoefficientsTables()
      {
         var czgSensorBlock2 = _config.GlobalDataSettings.SensorBlock;

         if (czgSensorBlock2 != null)
         {
            var parts = new[]
            {
               new {AnalogsPart = czgSensorBlock2.AnalogsPart, Name = Resources.Melrevio_ARM_ReportStr42},
               new {AnalogsPart = czgSensorBlock2.AnalogsPart7DpPart, Name = Resources.Melrevio_ARM_ReportStr43},
            };
            foreach (var part in parts)
            {
               // The lambda builds each chunk's title from the part name followed by the chunk
               // Tag.
               yield return GetChunksTableBlock(part.AnalogsPart.Chunks, donor => part.Name + donor.Tag);
            }

            for (int i = 0; i < czgSensorBlock2.AnalogsPart4DpRegisters.Length; i++)
            {
               // DP numbers in these titles start at 1, so i = 0 with tag A gives the resource
               // name followed by DP 1.A.
               yield return GetChunksTableBlock(czgSensorBlock2.AnalogsPart4DpRegisters[i],
                                                chunk => string.Format("{0} DP {1}.{2}", Resources.Melrevio_ARM_ReportStr42, i + 1, chunk.Tag));
            }
         }
      }

      /// <summary>
      /// Nominal-values table. For LZG 50 or later with CZG strictly between 1600 and 2200, it has
      /// two columns. In that case Unh and Inh are divided by CalcULinear and CalcILinear only for
      /// phase vectors, so Unh 100 with CalcULinear 2 gives 50.00. Other versions always divide.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetVectorsNominals()
      {
         var czg = _config;
         var type = czg.SettingSuiteList.ActiveSettings.VectorType;

        if (czg.Versions.Lzg >= 50 && czg.Versions.Czg > 1600 && czg.Versions.Czg < 2200)
        {
          yield return new[] { Resources.nomU, Resources.nomI };
          yield return new[]
          {
            ((type == VectorType.PhaseVector) ? czg.Calcform.Unh / czg.CalcULinear : czg.Calcform.Unh).ToString("f2"),
            ((type == VectorType.PhaseVector) ? czg.Calcform.Inh / czg.CalcILinear : czg.Calcform.Inh).ToString("f2")
          };
        }
        else
        {
          yield return new[] { "HomsCh", "HomsD", "HomsZero", "Iп", "Uп" };
          yield return new[]
                       {
                          (czg.Calcform.Unh / czg.CalcULinear).ToString("f2"),
                          (czg.Calcform.Uzh / czg.CalcULinear).ToString("f2"),
                          (czg.Calcform.Uch / czg.CalcULinear).ToString("f2"),
                          (czg.Calcform.Inh / czg.CalcILinear).ToString("f2"),
                       };
        }
      }

      /// <summary>
      /// One row per analogue channel: its name, and whether its vector has Inv set, shown as a
      /// 180-degree shift.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetChainInfo()
      {
         yield return new[] { Resources.Curcit, Resources.Information };
        for (var i = 0; i < _config.GlobalDataSettings.AnalogChannelCount; i++)
        {
          yield return new[]
                       {
                          _config.GlobalDataSettings.OscInformation.AnalogNames[i],
                          _config.SettingSuiteList.ActiveSettings.VectorValues.StructArray[i].Inv ? Resources.PhaseShift180 : Resources.NotPhaseShifted
                       };
         }
      }

      /// <summary>
      /// Unit version table. Firmware versions are stored as integers times 100 and printed with
      /// two decimals, so 312 becomes 3.12.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetUnitTableData()
      {
         yield return new[]
                      {
                         Resources.PultHeader,
                         Resources.UnitHeader,
                         Resources.PartHeader,
                         Resources.VersionHeader38,
                         Resources.VersionHeader_33,
                         Resources.DataHeader,
                         Resources.CRCHeader
                      };

         var data = _config.GlobalDataSettings.TermFileVersionInfo;
         yield return new[]
                      {
                         "DSP",
                         Resources.LzgUnit,
                         Resources.AnalogueBlock + " 1",
                         data.SensorBlockVersion38.ToString("0.00"),
                         data.SensorBlockVersion33.ToString("0.00")
                      };

         for (int i = 0; i < _config.GlobalDataSettings.AnalogConfigCount; i++)
         {
            // When the group's AnalogConfigs[i] IsNull, the group column falls back to
            // AnalogConfigsMainPart of ActiveSettings. The last column always shows the global
            // main part.
            yield return new[]
                         {
                            "ARM",
                            Resources.LzgUnit,
                            string.Format("Аналоговый блок {0}", i + 1),
                            _config.SettingSuiteList.ActiveSettings.AnalogConfigs[i].IsNull ? string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.AnalogConfigsMainPart.Version) / 100) : string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.AnalogConfigs[i].Version) / 100),
                            string.Format("{0:0.00}", ((float)_config.GlobalDataSettings.AnalogConfigsMainPart.Version) / 100)
                         };

        }

        // One row per digital board, numbered from 1; both version cells read DigitalConfig[0].
        for (var i = 0; i < _config.LzgConfig.DigitalBlock.BlockCount; i++)
        {
          yield return new[]
                       {
                          "DSP",
                          Resources.LzgUnit,
                          Resources.DigitalBoard + " " + (i + 1),
                          string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.DigitalConfig[0].FirmwareVersion) / 100),
                          string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.DigitalConfig[0].FirmwareVersion) / 100),
                       };

        }

        yield return new[]
                     {
                        "ARM",
                        Resources.LzgUnit,
                        Resources.WindowsBlock,
                        string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.PanelConfig.FirmwareVersion) / 100),
                        string.Format("{0:0.00}", ((float)_config.SettingSuiteList.ActiveSettings.PanelConfig.FirmwareVersion) / 100)
                     };

        // CZG versions are split with /10 and %10, so an integer 315 is printed as 31.5. The last
        // cell shows DspVersion after the current oscillography plane label.
        yield return new[]
                     {
                        string.Empty,
                        Resources.CzgUnit,
                        string.Format("version  38 = версия {0}.{1}", _config.Versions.Czg / 10, _config.Versions.Czg % 10),
                        string.Format("version  33 = версия {0}.{1}", _config.Versions.Czg33 / 10, _config.Versions.Czg33 % 10),
                        Resources.OscPage_CurrentOscPlane + ": " + _config.DspVersion
                     };
      }

      /// <summary>
      /// Two rows, for KSP1 and KSP2, numbered 1 and 2. Addresses are converted by GetIPv4, and the
      /// primary and reserve flags are shown as Yes/No.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GetHirschmannInfo()
      {
         yield return new[]
                      {
                         Resources.KSPNumber,
                         Resources.IpAddress,
                         Resources.NetMask,
                         Resources.ByDefault,
                         Resources.ReserveLine
                      };
         var blockList = new[]
                         {
                            _config.GlobalDataSettings.EthernetParameters.KSP1,
                            _config.GlobalDataSettings.EthernetParameters.KSP2
                         };
         for (int i = 0; i < blockList.Length; i++)
         {
            var ethernetDevice = blockList[i];
            yield return new[]
                         {
                            (i + 1).ToString("D1"),
                            ethernetDevice.MainIp.GetIPv4(),
                            ethernetDevice.MainMask.GetIPv4(),
                            ethernetDevice.IsPrimary ? Resources.Yes : Resources.No,
                            ethernetDevice.IsAllowedToReserve ? Resources.Yes : Resources.No
                         };
         }
      }

      /// <summary>
      /// One two-row table per COMTRADE block, titled by the block name.
      /// </summary>
      private IEnumerable<TableBlock> GetDelayTables()
      {
        foreach (CzgComtradeBlock block in _config.BlockList.OfType<CzgComtradeBlock>())
        {
          // Blocks with CalculationForm set are skipped from LZG version 91 on. Below 91 they are
          // listed.
          if (block.HardwareConfiguration.CalculationForm &&
              _config.Versions.Lzg >= 91)
            continue;

          // Times are divided by 1000, then 48, then 256 to give milliseconds. For example, 12 288
          // 000 becomes 12288, then 256, then 1.0, printed as 1.0 мс. The third header depends on
          // IsLzg3VersionOrHigher, while its value is always TOsc.StrEx().
          yield return new TableBlock
                       {
                          Title = block.Name,
                          Table = new List<IEnumerable<string>>
                                  {
                                        new[]
                                        {
                                        Resources.TimesTableHeader_DelayTimes,
                                        Resources.TimesTableHeader_OperTimes,
                                        (_config.GlobalDataSettings.CzgConfig.Versions.IsLzg3VersionOrHigher ? Resources.TimesTableHeader_DiscretizationPeriod : Resources.TimesTableHeader_OscillographyPulse),
                                        Resources.TimesTableHeader_ReturnDelayTimes
                                        },
                                        new[]
                                        {
                                        (((double)block.DelayTime/1000/48.0/256)).ToString("F1") + " мс",
                                        (((double)block.OperateTime/1000/48.0/256)).ToString("F1") + " мс",
                                         block.TOsc.StrEx(),
                                        (((double) block.ResetDelay/1000/48.0/256)).ToString("F1") + " мс"
                                        }
                                  }
                       };
        }
      }

      /// <summary>
      /// Yields nothing unless the block list contains an UskoreniePriv block.
      /// WriteSwitchControlsTables relies on that empty result to skip its section.
      /// </summary>
      private IEnumerable<SwitchPhaseView> GetSwitchReport()
      {
         if (_config.BlockList.OfType<UskoreniePriv>().Any())
         {
            foreach (var switchView in GetSwitchInfo)
               yield return switchView;
         }
      }

      /// <summary>
      /// The header is an empty corner cell, then one {0,2}: label per protection index,
      /// right-aligned to two characters, so 3 gives " 3:" and 12 gives "12:". Each row is the
      /// protection name followed by its EnableStateHex strings in upper case.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateProtectsInfo(int groupIndex)
      {
         var header = new List<string>();
         const string format = "{0,2}:";
         header.Add(string.Empty);
         header.AddRange(Enumerable.Range(0, _config.LzgConfig.ProtectionCount).Select(i => string.Format(format, i)));
         yield return header;

         foreach (var protection in _config.SettingSuiteList[groupIndex].Protections)
         {
            yield return new[] { protection.Name }.Concat(protection.EnableStateHex.Select(s => s.ToUpper()));
         }
      }

      /// <summary>
      /// Two-column off-circuit list. The type cell prints 24 for OutputType24 and 16 for any other
      /// type.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateOffCircuitsInfo()
      {
         yield return new[] { Resources.Melrevio_ARM_ReportStr81, Resources.Melrevio_ARM_ReportStr82 };
         foreach (CZGOffMatrixOutput offMatrixOutput in _config.OffMatrix)
         {
            yield return new[]
                         {
                            string.Format("{0}: {1}", Resources.Melrevio_ARM_ReportStr75, offMatrixOutput.Name),
                            string.Format("{0}: {1}", Resources.Melrevio_ARM_ReportStr75, offMatrixOutput.Type == CZGOffMatrixOutput.OffMatrixOutputType.OutputType24 ? 24 : 16)
                         };
         }
      }



      /// <summary>
      /// Splits the off-matrix outputs into tables of columnsPerTable columns each. With 60 outputs
      /// and 25 per table, Ceiling(2.4) gives 3 tables of 25, 25 and 60 - 50 = 10 columns. Each
      /// table has a header of output names and one row per output of every CZGMatrixBlock. No
      /// outputs gives no tables.
      /// </summary>
      private IEnumerable<IEnumerable<IEnumerable<string>>> GenerateOffMatrixInfo(int groupIndex, int columnsPerTable = 25)
      {
         var tablesCount = (int)Math.Ceiling((double)_config.OffMatrix.Count / (double)columnsPerTable);
         for (int tableIndex = 0; tableIndex < tablesCount; tableIndex++)
         {
            var tableRows = new List<IEnumerable<string>>();
            var header = new List<string>();
            header.Add(string.Empty);
            // Only the last table takes the remainder; every earlier table takes a full
            // columnsPerTable.
            var takeSkipCount = tablesCount == (tableIndex + 1) ? _config.OffMatrix.Count - (tableIndex * columnsPerTable) : columnsPerTable;
            header.AddRange(
               _config.OffMatrix.Skip(columnsPerTable * tableIndex).Take(takeSkipCount)
               .Select(o => o.Name));
            tableRows.Add(header);

            foreach (CZGMatrixBlock czgMatrixBlock in _config.BlockList.OfType<CZGMatrixBlock>())
            {
               for (int lzgMatrixOutputIndex = 0; lzgMatrixOutputIndex < czgMatrixBlock.LZGBlock.OutputCount; lzgMatrixOutputIndex++)
               {
                  var row = new List<string>();
                  // The row label is the block name and the LZG output signal name joined by a
                  // dot.
                  row.Add(string.Format("{0}.{1}", czgMatrixBlock.Name, czgMatrixBlock.LZGBlock.GetOutSignaleName(lzgMatrixOutputIndex)));
                  // The loop runs towards the end of the list. For every table except the last,
                  // the break below stops it after columnsPerTable columns, so each row matches
                  // its header.
                  for (int i = columnsPerTable * tableIndex; i < _config.OffMatrix.Count; i++)
                  {
                     if (tablesCount != (tableIndex + 1) && i == (columnsPerTable * tableIndex + columnsPerTable)) break;
                     var offMatrixOutput = _config.OffMatrix[i];
                     // The group's mask for this block output; the same value is used for every
                     // column of the row.
                     var value = _config.SettingSuiteList[groupIndex][czgMatrixBlock.Name][lzgMatrixOutputIndex];
                     // Writes - when the mask is null or has no word at the output's Index, for
                     // example Index 2 with a two-word mask.
                     if (value.Mask == null || (value.Mask.Length - 1) < offMatrixOutput.Index)
                     {
                        row.Add("-");
                     }
                     else
                     {
                        // Tests bit BitIndex of word Index: Index 1 with BitIndex 3 checks Mask[1]
                        // & 8, and a set bit gives +++. C# masks a ulong shift count to six bits,
                        // so BitIndex must stay within 0..63.
                        row.Add((((ulong)value.Mask[offMatrixOutput.Index]) & (1UL << offMatrixOutput.BitIndex)) == 0 ? "---" : "+++");
                     }
                  }
                  tableRows.Add(row);
               }
            }
            yield return tableRows;
         }
      }

      /// <summary>
      /// Builds the rows of the cross-group difference table, one section per view model that has
      /// items. The sections come in a fixed order: protection, digital init, panel init, expando
      /// digital init, matrix sizes, then matrix data. Each section header is two fixed cells, then
      /// one prefix+BlockIndex cell per item, then every item's SignalName, so n items give 2 + 2n
      /// cells.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateDifferenceSettingsTableRows(DifferenceSettingsViewModel model, Encoding encoding)
      {
         if (model.ProtectionConfigurationViewModel.ItemSource.Count > 0)
         {
           IEnumerable<string> row = new[] { Resources.ReportIndexBlockHeaderPrefix, Resources.Parameter };
           row = row.Concat(model.ProtectionConfigurationViewModel.ItemSource.Select(p => Resources.ReportIndexBlockHeaderPrefix + p.BlockIndex));
           row = row.Concat(model.ProtectionConfigurationViewModel.ItemSource.Select(p => p.SignalName));
           yield return row;
           // Paths 0 and 1 are both read from the combinations collection, so it must hold at
           // least two entries. Each not-equal group combination becomes one row.
           for (var path = 0; path < 2; path++)
             foreach (var parameterInfo in model.NotEqualProtectionConfigurationToGroupCombinationsProperties[path])
             {
               row = new[]
                            {
                               Resources.AdditionalSettingGroupFaceName + parameterInfo.GroupIndex + " " + parameterInfo.Path,
                               "Защита"
                            };
               // Only parameters with Column above 0 are listed, because Column is 1-based into
               // ItemSource: Column 3 reads ElementAt(2). Each parameter adds four cells: block
               // index, the SignalName of the item whose BlockIndex equals Column - 1, and the
               // main and current values. Null values appear as --, and values are re-encoded with
               // the given encoding.
               foreach (var protection in parameterInfo.NotEqualParameters.Where(p => p.Column > 0))
               {
                 row = row.Concat(
                  new[]{
                      model.ProtectionConfigurationViewModel.ItemSource.ElementAt(protection.Column - 1).BlockIndex.ToString(),
                      model.ProtectionConfigurationViewModel.ItemSource.FirstOrDefault(p => p.BlockIndex == protection.Column - 1).SignalName,
                      (protection.MainValue ?? "--").EncodeStr(encoding),
                      (protection.CurrentValue ?? "--").EncodeStr(encoding)}
                  );
               }
               yield return row;
             }
         }


         if (model.MergedDigitalInitConfigurationViewModel.ItemSource.Count > 0)
         {
           IEnumerable<string> row = new[] { Resources.ReportIndexBlockHeaderPrefix, Resources.Parameter };
           row = row.Concat(model.MergedDigitalInitConfigurationViewModel.ItemSource.Select(p => Resources.ReportIndexBlockHeaderPrefix + p.BlockIndex));
           row = row.Concat(model.MergedDigitalInitConfigurationViewModel.ItemSource.Select(p => p.SignalName));
           yield return row;
           for (var path = 0; path < 2; path++)
             foreach (var parameterInfo in model.NotEqualDigitalInitConfigurationToGroupCombinationsProperties[path])
             {
               // Same layout as the protection section, with the digital-init header text as the
               // second cell.
               row = new List<string>
                            {
                               Resources.AdditionalSettingGroupFaceName + parameterInfo.GroupIndex + " " + parameterInfo.Path,
                               Resources.DigitalInitConfigurationViewModel_HeaderHeader
                            };
               foreach (var parameter in parameterInfo.NotEqualParameters.Where(p => p.Column > 0))
               {
                 row = row.Concat(
                     new[]{
                      model.MergedDigitalInitConfigurationViewModel.ItemSource.ElementAt(parameter.Column - 1).BlockIndex.ToString(),
                      model.MergedDigitalInitConfigurationViewModel.ItemSource.FirstOrDefault(p => p.BlockIndex == parameter.Column - 1).SignalName,
                      (parameter.MainValue ?? "--").EncodeStr(encoding),
                      (parameter.CurrentValue ?? "--").EncodeStr(encoding)
                         }
                     );
               }
               yield return row;
             }
         }

         if (model.InitGroupPanelViewModel.ItemSource.Count > 0)
         {
           IEnumerable<string> HeaderRow = new[] { Resources.ReportIndexBlockHeaderPrefix, Resources.Parameter };
           HeaderRow = HeaderRow.Concat(model.InitGroupPanelViewModel.ItemSource.Select(p => Resources.ReportIndexBlockHeaderPrefix + p.BlockIndex));
           HeaderRow = HeaderRow.Concat(model.InitGroupPanelViewModel.ItemSource.Select(p => p.SignalName));
           yield return HeaderRow;
           // Only Item1 of the tuple is used. Every not-equal parameter of a group gets its own
           // row.
           foreach (var panelConfigurationParameter in model.NotEqualPanelInitProperties.Item1)
           {
             foreach (var parameter in panelConfigurationParameter.NotEqualParameters)
             {
               var innerHeaderRow = new List<string>
                            {
                               Resources.AdditionalSettingGroupFaceName + panelConfigurationParameter.GroupIndex + " " + parameter.ParameterName
                            };
               innerHeaderRow.Add(parameter.ParameterName);
               // Each item j adds five cells. The first two are the labels (j+1)*32-1 and
               // (j+1)*32, so 31 and 32 for j = 0 and 63 and 64 for j = 1. Then come the parameter
               // name and the main and current values at index 3 - j, so item 0 reads element 3
               // and item 3 reads element 0.
               for (int j = 0; j < model.InitGroupPanelViewModel.ItemSource.Count; j++)
               {
                 innerHeaderRow.Add(((j + 1) * 32 - 1).ToString());
                 innerHeaderRow.Add(((j + 1) * 32).ToString());
                 // The name is taken from the ';'-separated resource list, indexed by the enum
                 // value of the group's first not-equal parameter.
                 innerHeaderRow.Add(Resources.InitGroupPanelView_ParameterNames.Split(';')[(int)panelConfigurationParameter.NotEqualParameters[0].Parameter]);
                 // A value of zero is shown as disabled; any other value is shown as enabled.
                 innerHeaderRow.Add((parameter.MainValues[3 - j] == 0 ? Resources.BlockDinamicDisabled : Resources.BlockDinamicEnabled).EncodeStr(encoding));
                 innerHeaderRow.Add((parameter.CurrentValues[3 - j] == 0 ? Resources.BlockDinamicDisabled : Resources.BlockDinamicEnabled).EncodeStr(encoding));
               }
               yield return innerHeaderRow;
             }
           }
         }

         if (model.ExpandoInitDigitalConfigurationViewModel.ItemSource.Count > 0)
         {
           IEnumerable<string> HeaderRow = new[] { Resources.ReportIndexBlockHeaderPrefix, Resources.Parameter };
           HeaderRow = HeaderRow.Concat(model.ExpandoInitDigitalConfigurationViewModel.ItemSource.Select(p => Resources.ReportIndexBlockHeaderPrefix + p.BlockIndex));
           HeaderRow = HeaderRow.Concat(model.ExpandoInitDigitalConfigurationViewModel.ItemSource.Select(p => p.SignalName));
           yield return HeaderRow;

           // Same per-item layout as the panel section, with names taken from the expando resource
           // list.
           foreach (var parameterInfo in model.NotEqualExpandoInitDigitalViewConfigurationToGroupCombinationsProperties.Item1)
           {
             foreach (var parameter in parameterInfo.NotEqualParameters)
             {
               var innerHeaderRow = new List<string>
                            {
                               Resources.AdditionalSettingGroupFaceName + parameterInfo.GroupIndex + " " + parameter.ParameterName
                            };
               innerHeaderRow.Add(parameter.ParameterName);
               for (int j = 0; j < model.ExpandoInitDigitalConfigurationViewModel.ItemSource.Count; j++)
               {
                 innerHeaderRow.Add(((j + 1) * 32 - 1).ToString());
                 innerHeaderRow.Add(((j + 1) * 32).ToString());
                 innerHeaderRow.Add(Resources.ExpandoInitDigital_ParameterNames.Split(';')[(int)parameterInfo.NotEqualParameters[0].Parameter]);
                 var tempValue = parameter.MainValues[3 - j];
                 innerHeaderRow.Add((tempValue == 0 ? Resources.BlockDinamicDisabled : Resources.BlockDinamicEnabled).EncodeStr(encoding));
                 tempValue = parameter.CurrentValues[3 - j];
                 innerHeaderRow.Add((tempValue == 0 ? Resources.BlockDinamicDisabled : Resources.BlockDinamicEnabled).EncodeStr(encoding));
               }
               yield return innerHeaderRow;
             }
           }
         }

         if (model.MatrixSizeConfigurationViewModel.ItemSource.Count > 0)
         {
           IEnumerable<string> HeaderRow = new[] { Resources.ReportIndexBlockHeaderPrefix, Resources.Parameter };
           HeaderRow = HeaderRow.Concat(model.MatrixSizeConfigurationViewModel.ItemSource.Select(p => Resources.ReportIndexBlockHeaderPrefix + p.BlockIndex));
           HeaderRow = HeaderRow.Concat(model.MatrixSizeConfigurationViewModel.ItemSource.Select(p => p.SignalName));
           yield return HeaderRow;
           for (var path = 0; path < 2; path++)
             foreach (var parameterInfo in model.NotEqualMatrixSizeConfigurationToGroupCombinationsProperties[path])
             {
               var innerHeaderRow = new List<string>
                            {
                               Resources.AdditionalSettingGroupFaceName + parameterInfo.GroupIndex + " " + parameterInfo.Path,
                               Resources.DifferenceSettingsView_MatrixSizes
                            };
               foreach (var parameter in parameterInfo.NotEqualParameters.Where(p => p.Column > 0))
               {
                 // The accumulated cells are materialised with ToList after each parameter is
                 // appended.
                 innerHeaderRow = innerHeaderRow.Concat(new [] {
                  model.MatrixSizeConfigurationViewModel.ItemSource.ElementAt(parameter.Column - 1).BlockIndex.ToString(),
                  model.MatrixSizeConfigurationViewModel.ItemSource.FirstOrDefault(p => p.BlockIndex == parameter.Column - 1).SignalName,
                  (parameter.MainValue ?? "--").EncodeStr(encoding),
                  (parameter.CurrentValue ?? "--").EncodeStr(encoding)}
                  ).ToList();

               }
               yield return innerHeaderRow;
             }
         }

         if (model.MatrixDataConfigurationViewModel.ItemSource.Count > 0)
         {
           var innerHeaderRow = new[] { Resources.ReportRowIndexCaption, Resources.ReportSignalNameCaption };
           // Header pairs cover columns 0 through LastEmptyColumnIndex: column 0 gives 1 and :a:,
           // column 2 gives 3 and :c:.
           foreach (var columnIndex in Enumerable.Range(0, model.GroupMatrixDataConfigurationViewModel.LastEmptyColumnIndex + 1))
           {
             innerHeaderRow = innerHeaderRow.Concat(new [] {
              (columnIndex + 1).ToString(),
              ":" + (char)('a' + columnIndex)+ ":"}
              ).ToArray();
           }
           yield return innerHeaderRow;
           foreach (var matrixGroup in model.MatrixGroups)
           {
             // Group name row: E0 for group numbers below 15 and E1 otherwise, followed by two
             // digits, so 7 gives E0 07 and 20 gives E1 20. The encoded group name follows.
             IEnumerable<string> groupNameRow = new[]{
              (matrixGroup.GroupNumber < 15) ? "E0 " + matrixGroup.GroupNumber.ToString("D2") : "E1 " + matrixGroup.GroupNumber.ToString("D2")};
             groupNameRow = groupNameRow.Concat(new[] { matrixGroup.Name.EncodeStr(encoding) });
             yield return groupNameRow;
             foreach (var parameterInfo in matrixGroup.AdditionalGroupsDifference)
             {
               foreach (var indexDifferences in parameterInfo.Value)
               {
                  // The position label is (Index + 1) / 2 in two digits, plus the letter a or b by
                  // the parity of Index + 1: Index 0 gives 00:b:, 1 gives 01:a:, 2 gives 01:b:.
                  // The signal cell is the first matching item's text for this group and row, or
                  // null when none matches.
                  var row = new[] {
                  "",
                  "Матрица " + matrixGroup.Name,
                  ((indexDifferences.Index + 1)/2).ToString("D2") + ":" + (char)(((indexDifferences.Index + 1)%2) + 'a') + ":",
                  model.MatrixDataConfigurationViewModel.ItemSource.SelectMany(l => l.Where(p => p.RelatedGroupIndex == matrixGroup.GroupNumber).Where(p => p.Row == indexDifferences.Index)
                  .Select(p => Resources.AdditionalSettingGroupFaceName + p.AdditionalGroupIndex + " " + p.SignalName)).FirstOrDefault(),
                  Resources.AdditionalSettingGroupFaceName + parameterInfo.Key + " " + indexDifferences.CurrentValue,
                  Resources.DifferenceSettingsView_MainSettingGroupCaption + " " + indexDifferences.MainValue};
                 yield return row;
               }
             }
           }
         }
      }

      /// <summary>
      /// Matrix rows for indication and binary-output blocks; any other block type contributes
      /// nothing.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateMatrixTableRows(int groupIndex)
      {     // отображаем все группы уставок, если матрица общая; иначе - текущую
         // With a common matrix, every setting group from 0 to SettingsGroupCount - 1 is listed,
         // so three groups give 0, 1 and 2. Otherwise only groupIndex is listed.
         for (int group = (_config.SettingSuiteList.CommonMatrixForAllSettingGroups ? 0 : groupIndex); group < (_config.SettingSuiteList.CommonMatrixForAllSettingGroups ? _config.SettingsGroupCount : groupIndex + 1); group++)
         {
            foreach (CzgBlock2 czgBlock in _config.BlockList)
            {
               switch (czgBlock.BlockType)
               {
                  case LzgBlockType2.Module_Indication:
                     var param = czgBlock as CzgIndicationBlock;
                     if (param != null)
                     {
                        for (int ledColumn = 0; ledColumn < param.LzgBlock.ColumnsCount; ledColumn++)// вывод строки "Светодиоды"
                        {
                           // Each LED column of an indication block is generated in its own pass.
                           foreach (var row in GenerateIndicationBlockMatrixTableRows(param, group, ledColumn))
                              yield return row;
                        }
                     }
                     break;

                  case LzgBlockType2.Module_BinaryOutput:
                     var czgDigitalOutputsBlock = czgBlock as CzgDigitalOutputsBlock;
                     if (czgDigitalOutputsBlock != null)
                     {
                        foreach (var row in GenerateDigitalOutputsBlockMatrixTableRows(czgDigitalOutputsBlock, group))
                           yield return row;
                     }
                     break;
               }
            }
         }
      }

      /// <summary>
      /// Builds text rows for one LED column of an indication block. matrixValues[j] is matrix row
      /// j, indexed by Rows[k].Index. Every yielded row is [j as two digits, column text,
      /// block.Refer]. Rows before firstEmptyColumn are signaling rows; the rest are written into a
      /// fixed-width text at offsets derived from sourcePosition.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateIndicationBlockMatrixTableRows(CzgIndicationBlock block, int matrixGroup, int columnIndex)
      {
         uint[][] matrixValues = block.DataIndexesFromMatrix[matrixGroup];
         // rowIndexes needs at least four entries, since matrix rows equal to rowIndexes[2] or
         // rowIndexes[3] produce no secondary output.
         int i, j, k;
         // ищем индексы сигналов, отвечающих за строки
         ushort[] rowIndexes = _config.LzgConfig.IndicationPanelBlock.RowSignalIndexCompliance
                                                     .Select(item => (ushort)block.LzgBlock.GetInputSignalIndex(item))
                                                     .ToArray();

         // ищем первый пустой столбец, чтобы отделить первичные сигналы от вторичных
         for (i = 0; i < block.Rows.Length; i++)
         {
            if (!block.Rows[i].Signaling) break;
         }
         // firstEmptyColumn is the count of leading Rows with Signaling set. It equals Rows.Length
         // when every row is signaling.
         var firstEmptyColumn = i;

         // One ;:c.r.x: segment per non-signal panel row, where c is the LED column letter and r
         // runs from i. Column 0 with two such rows gives ;:a.i.x:;:a.j.x:.
         var templateStr = new string(Enumerable.Range(0, _config.LzgConfig.IndicationPanelBlock.RowCount - Constants.IndicationPanelSignalsCount)
                                                .SelectMany(cp => string.Format(";:{0}.{1}.x:", (char)('a' + columnIndex), (char)('i' + cp)))
                                                .ToArray());


         for (j = 0; j < block.LzgBlock.RowCount; j++)
         {
            // Each matrix row starts from a fresh copy of the template, so nothing written for one
            // row leaks into the next.
            var columnsString = new StringBuilder(templateStr);
            columnsString.Remove(columnsString.Length - 2, 2); // удаляем последние два символа - в них идёт завершающий : от предыдущего столбца и пустой - его не заполняет вызванный метод
            uint lastIndex = 0;
            ushort systemStr = 0;

            // Scans the signaling rows backwards and stops at the first one whose Index lies past
            // the end of matrixValues[j].
            for (k = firstEmptyColumn - 1; k >= 0; k--)
            {
               if (matrixValues[j].Length <= block.Rows[k].Index) break;
               bool isEmpty = matrixValues[j][block.Rows[k].Index] == 0;
               // With CheckSingaling, systemStr counts the non-zero signaling cells. Otherwise the
               // first non-zero cell sets lastIndex to its Index + 1 and systemStr to 1, and later
               // rows with the same Index + 1 increment systemStr. A lastIndex of 0 means nothing
               // has been found yet.
               if (block.CheckSingaling)
               {
                  if (block.Rows[k].Signaling)
                  {
                     systemStr += (ushort)(isEmpty ? 0 : 1);
                  }
               }
               else if (lastIndex == 0 && !isEmpty)
               {
                  lastIndex = block.Rows[k].Index + 1;
                  systemStr = 1;
               }
               else if (lastIndex == block.Rows[k].Index + 1)
               {
                  systemStr++;
               }
            }
            for (k = firstEmptyColumn; k < block.Rows.Length; k++)
            {
               // Matrix rows at rowIndexes[2] and rowIndexes[3] end this scan at once.
               if (j == rowIndexes[2] || j == rowIndexes[3]) break;

               // Relational > binds tighter than ==, so this reads (Length > Index) == false. Rows
               // whose Index lies past the end of the matrix row are skipped.
               if (matrixValues[j].Length > block.Rows[k].Index==false) continue;

               int sourcePosition;
               bool isEmpty = matrixValues[j][block.Rows[k].Index] == 0;
               // For entries with SubGroupSize above 1, the position comes from the group and
               // sub-group sizes. Otherwise an empty cell uses Index + 1 and a filled one uses j.
               if (block.LzgBlock.SubBlocks[block.Rows[k].Index].SubGroupSize > 1)
                  sourcePosition = (int)(block.Rows[j].Index + 1) - (block.LzgBlock.SubBlocks[block.Rows[j].Index].GroupSize - block.LzgBlock.SubBlocks[block.Rows[j].Index].SubGroupSize);
               else
                  sourcePosition = isEmpty ? (int)block.Rows[k].Index + 1 : j;
               // StringBuilder pads any added length with '\0' characters. Math.Max means the text
               // is only ever lengthened here, never shortened.
               columnsString.Length = Math.Max(
                  1 + (sourcePosition - columnIndex - 1) * (2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * (1 + 3 + 4)),
                  columnsString.Length); // этими двумя строчками ниже, вызванными с этим аргументом, корректируем длину строки, чтобы туда встал вывод столбца, т.к. если начинать работать в каком-то случае с самого начала ряда,
               columnsString.Length = Math.Max(columnsString.Length, 1 + (sourcePosition - columnIndex - 1) * (2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * (1 + 3 + 4)));//то в строку попадёт первое упоминание символа столбца, к которому он весит (А - для первой строки, В - для второй и т.д.)

               // For signaling cells, an empty one only puts v at the block start. A filled one
               // writes ^, the 1 digits and a closing :, then yields the row and keeps scanning,
               // so one matrix row can yield several times.
               if (block.Rows[k].Signaling)
               {
                  if (isEmpty)
                  {

                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73] = 'v';
                  }
                  else
                  {
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73] = '^';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2] = '1';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1] = ' ';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1 + 1] = '1';

                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1 + 1 + 4] = '1';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1 + 1 + 4 + 1] = ' ';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1 + 1 + 4* (Constants.GroupSignalCount - 2)] = '1';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * 73 + 2 + 1 + 1 + 4* (Constants.GroupSignalCount - 2) + 3] = ':';

                     yield return new[] { j.ToString("D2"), columnsString.ToString(), block.Refer };
                     continue;
                  }
               }
               else
               {
                  // Empty secondary cells are skipped.
                  if (isEmpty) continue;
                  // The first secondary row writes ^, 0 and its two-digit Index + 1. It then falls
                  // through to write its own column number as well.
                  if (k == firstEmptyColumn)
                  {
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73)] = '^';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * (6 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 3)] = '0';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * (6 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 3) + 2] = (block.Rows[k].Index + 1).ToString("D2")[0];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1] = (block.Rows[k].Index + 1).ToString("D2")[1];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1] = ' ';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 1] = '1';
                  }
                  else if (k + 1 == firstEmptyColumn || (k == 0 || (block.Rows[k].General && (k + 1 == block.Rows.Length || !block.Rows[k + 1].General))))
                  {
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4] = (k + 1).ToString("D2")[0];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1] = (k + 1).ToString("D2")[1];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1 + 1] = ' ';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1 + 1 + 1] = '1';

                     columnsString[1 + (sourcePosition - columnIndex - 1) *( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4] = '0';
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 1] = (lastIndex + 1).ToString("D2")[0];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 1 + 1] = (lastIndex + 1).ToString("D2")[1];

                     columnsString[1 + (sourcePosition - columnIndex - 1) * (73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 3] = systemStr.ToString("D3")[0];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 1 + 1 + 2] = systemStr.ToString("D3")[1];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 3 + 2] = systemStr.ToString("D3")[2];
                     columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (Constants.GroupSignalCount - 2) * 4 + 3 + 2 + 1] = ':';
                     yield return new[] { j.ToString("D2"), columnsString.ToString(), block.Refer };
                     break;
                  }

                  // Any other filled secondary cell writes its two-digit k + 1 and a 1 at slot (k
                  // - firstEmptyColumn) * 4 after the block start.
                  columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4] = (k + 1).ToString("D2")[0];
                  columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1] = (k + 1).ToString("D2")[1];
                  columnsString[1 + (sourcePosition - columnIndex - 1) *(73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1 + 1] = ' ';
                  columnsString[1 + (sourcePosition - columnIndex - 1) * ( 73) + 2 + 1 + 1 + 4 + (k - firstEmptyColumn) * 4 + 1 + 1 + 1] = '1';
               }
               // At most one row is yielded from non-signaling cells per matrix row, because the
               // scan ends here.
               yield return new[] { j.ToString("D2"), columnsString.ToString(), block.Refer };
               break;
            }
         }
      }

      /// <summary>
      /// Yields one or two text rows per bit position of the group's 64-bit mask words, labelled
      /// with the word number, so bit 70 gives 01.
      /// </summary>
      private IEnumerable<IEnumerable<string>> GenerateDigitalOutputsBlockMatrixTableRows(CzgDigitalOutputsBlock block, int matrixGroup)
      {
         const string placeholder = "-";
         var mask = block.DataIndexesFromMatrix[matrixGroup];
         foreach (var bitPosition in Enumerable.Range(0, mask.Count * 64).ToArray())
         {
            var dataOut = block[bitPosition];
            // Simple descriptions are formatted with the binary form of u64Mask(word, k). Indexed
            // ones use dataOut[k] followed by a semicolon and dataOut[k + 1]. A - replaces the
            // value when GetMaskLength(k) is not positive. Binary text is reversed so bit 0 comes
            // first, and the Aggregate adds a space whenever the text so far has a length that is
            // a multiple of 8. After Trim this gives groups of seven, so 256 gives 0000000 01.
            var format = string.Join("; ",
                                     block.DataSimpleDescriptions.Select(
                                        (n, k) =>
                                        string.Format(n,
                                                      GetMaskLength(k) > 0
                                                         ? Convert.ToString((long)u64Mask(mask[bitPosition / 64], k), 2)
                                                         .Reverse()
                                                         .Aggregate("",
                                                                    (acc, c) =>
                                                                    acc +
                                                                    (acc.Length%8 == 0 ? " " : "") +
                                                                    c)
                                                         .Trim()
                                                         : placeholder))
                                        .Concat(block.DataIndexedDescriptions.Select(
                                           (n, k) =>
                                           string.Format(n,
                                                         GetMaskLength(k) > 0
                                                            ? Convert.ToString(Convert.ToInt64(u64Mask(dataOut[k], 0)),
                                                                            2).Reverse().Aggregate("", (acc, c) => acc + (acc.Length % 8 == 0 ? " " : "") + c).Trim() + string.Format("; {0}", dataOut[k+1])
                                                            : placeholder))));

           // Splitting on ';' separates the first formatted part from the second; anything after
           // the second part is not written. Text without a ';' yields a row only for bit
           // positions below DataSimpleCount.
           var primaryFormatStrings = format.Split(';');
            if (primaryFormatStrings.Length > 1)
            {
              yield return new[] { (bitPosition / 64).ToString("D2"), primaryFormatStrings[0], block.Refer };
              yield return new[] { string.Empty, primaryFormatStrings[1], block.Refer };
            }
            else if (bitPosition < block.DataSimpleCount)
            {
             yield return new[] { (bitPosition / 64).ToString("D2"), format, block.Refer };
            }
         }
      }

      /// <summary>
      /// A small empty paragraph used as a spacer after each switch section.
      /// </summary>
      private void WriteEmptyRow(XmlWriter writer)
      {
         DocxXmlHelpers.WriteParagraph(writer, string.Empty, false, 6, "left");
      }

      private void WriteMatrixTableFromBlocks(XmlWriter writer, int groupIndex)
      {
         // Nothing at all, not even the legend, is written when the block list is empty.
         if (_config.BlockList.IsEmpty()) return;
         // A matrix shared by all setting groups is read from group 0.
         var matrixGroup = _config.SettingSuiteList.CommonMatrixForAllSettingGroups ? 0 : groupIndex;

        foreach (CzgBlock2 czgBlock in _config.BlockList)
        {
          switch (czgBlock.BlockType)
          {
            case LzgBlockType2.Module_Indication:
              var param = czgBlock as CzgIndicationBlock;
              if (param != null)
              {
                for (var ledColumn = 0; ledColumn < param.LzgBlock.ColumnsCount; ledColumn++)// вывод строки "Светодиоды"
                {
                  // The title is the resource prefix followed by the block name and LED column
                  // name joined by a dot.
                  var rowTitle = Resources.Melrevio_ARM_ReportStr41 + string.Format("{0}.{1}", czgBlock.Name, param.GetLedColumnName(ledColumn));
                  DocxXmlHelpers.WriteTableWithTitle(writer, rowTitle, GetFieldsTable(param, matrixGroup, ledColumn), 11, WriteBlockHeader);
                }
              }
              break;

            case LzgBlockType2.Module_BinaryOutput:
              var czgDigitalOutputsBlock = czgBlock as CzgDigitalOutputsBlock;
              if (czgDigitalOutputsBlock != null)
              {
                DocxXmlHelpers.WriteTableWithTitle(writer, (Resources.Melrevio_ARM_ReportStr41 + " " + czgBlock.Name), GetFieldsTable(czgDigitalOutputsBlock, matrixGroup));
              }
              break;
          }
        }
        // Legend paragraphs written after the per-block tables, in this fixed order.
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr35, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr36, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr37, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr44, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr45, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr46, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr38, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr39, false, 8, "left");
        DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_ReportStr40, false, 8, "left");
      }

      private void WriteSwitchControlsTables(XmlWriter writer)
      {
         // GetSwitchReport is an iterator, so both IsEmpty and the foreach run it, and
         // GetSwitchInfo is evaluated each time.
         var reportStrings = GetSwitchReport();
         if (reportStrings.IsEmpty()) return; // пропускаем вывод, если коммутационных аппаратов нет
         DocxXmlHelpers.WriteParagraph(writer, Resources.Melrevio_ARM_StrSwitchRes, true, 14, "center");
         foreach (var czgSwitchView in reportStrings)
         {
            // For each switch: name, on/off state, each phase with its vector names, the switch
            // tables, conditions, operation levels and signal-time lines, then a spacer.
            DocxXmlHelpers.WriteParagraph(writer, czgSwitchView.SwitchName, true, 14, "left");
            DocxXmlHelpers.WriteParagraph(writer, czgSwitchView.IsOn ? Resources.SwitchStateOn : Resources.SwitchStateOff, true, 11, "left");
            foreach (var phase in czgSwitchView.Phases)
            {
               DocxXmlHelpers.WriteParagraph(writer, string.Format("{0}: {1}", Resources.SwitchPhase, phase.Name), true, 11, "left");
               DocxXmlHelpers.WriteParagraph(writer, string.Format("{0} {1}", Resources.SwitchVectors, string.Join(" ", phase.VectorNames)), true, 11, "left");
            }
            czgSwitchView.Tables.Each(table => DocxXmlHelpers.WriteTableWithTitle(writer, table.Title, table.Table));
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.SwitchBreakerOperTag, czgSwitchView.SwitchConditionsTable.Table);
            DocxXmlHelpers.WriteTableWithTitle(writer, Resources.SwitchLevelsOfOperation, czgSwitchView.OperationDegrees.Table);
            DocxXmlHelpers.WriteParagraph(writer, Resources.SwitchTimesOfSignal, true, 12, "left");
            czgSwitchView.SignalTimes.Lines.Each(line => DocxXmlHelpers.WriteParagraph(writer, line, true, 11, "left"));
            WriteEmptyRow(writer);
         }
      }

      private void WriteDifferenceSettingsTable(XmlWriter writer, Encoding encoding)
      {
         // Requires Is4507OrHigher and at least two setting groups, since one group gives nothing
         // to compare.
         if (!_config.Is4507OrHigher() || _config.SettingsGroupCount < 2)
            return;

         var model = new DifferenceSettingsViewModel(_config);
         // UpdateProperties must run before Parameters and the difference collections are read.
         model.UpdateProperties();

         if (!model.Parameters.Any()) return;
         var table = GetSettingsList(model, encoding);
         if (table.IsEmpty()) return;
         // The first row's cell count sets the span of single-cell rows, so a lone cell stretches
         // across the whole table.
         var maxLength = table.First().Count();
         DocxXmlHelpers.WriteParagraph(writer, Resources.DifferenceSettingsView_DifferencesInSettingGroups, true, 14, "left");

         // The table is written by hand rather than through WriteTableWithTitle, so that
         // single-cell rows can span maxLength columns.
         writer.WriteStartElement("w", "tbl", null);
         DocxXmlHelpers.WriteTableProperties(writer);

         foreach (var row in table)
         {
            // RowStarter opens the row element with 0 as its argument; the WriteEndElement below
            // closes it.
            RowStarter(writer, 0);
            var rowArray = row.ToArray();
            if (rowArray.Length == 1)
               DocxXmlHelpers.WriteCell(writer, rowArray[0], false, maxLength);
            else
               rowArray.Each(cell => DocxXmlHelpers.WriteCell(writer, cell, false, 1));

            writer.WriteEndElement();
         }

         writer.WriteEndElement(); // w:tbl // Закрытие тега таблицы
      }

      /// <summary>
      /// Header row for off-matrix tables. The first two cells are written plainly, the rest with
      /// the flag set. The row argument is 150 times the longest name after the first two, so 8
      /// characters give 1200. Max throws on an empty sequence, so at least three cells are needed.
      /// </summary>
      private void WriteOffMatrixHeader(XmlWriter writer, IEnumerable<string> cells)
      {
         RowStarter(writer, cells.Skip(2).Max(cell => cell.Length) * 150);
         cells.Take(2).Each(cell => DocxXmlHelpers.WriteCell(writer, cell, false, 1));
         cells.Skip(2).Each(cell => DocxXmlHelpers.WriteCell(writer, cell, true, 1));
         writer.WriteEndElement(); // w:tr
      }
   }
}
