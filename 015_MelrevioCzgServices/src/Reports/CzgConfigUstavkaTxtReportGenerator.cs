/*
 * Writes a CZG configuration report to a text file and lays out switching-device settings as
 * fixed-width ASCII tables. GenerateReport(config, fileName, encoding) opens the file and writes a
 * header: a timestamp, the client report pairs, and the application name and version. It then
 * passes the open writer to the GenerateReport overload that takes a TextWriter. SwitchResReport
 * walks every switch of a configuration. For each one it prints the phases and their vectors, the
 * on and off switching tables, the signal assignments, the operation degrees and four timing
 * values. Nothing is written if the writer, configuration or switch list is missing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Генератор отчетов в текстовом файле по уставкам CZG
    /// </summary>
    public partial class CzgConfigUstavkaTxtReportGenerator
    {

        /// <summary>
        /// Создать и заполнить файл по конфигурации
        /// </summary>
        /// <param name="config">конфигурация</param>
        /// <param name="fileName">полное имя файла</param>
        /// <param name="encoding">кодировка</param>
        public void GenerateReport(CZGConfig config, string fileName, Encoding encoding)
        {
            // A null config is rejected. A null or empty file name is also rejected, and both
            // cases throw ArgumentNullException.
            if (config == null)
                throw new ArgumentNullException(nameof(config));
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            // Passing append = false replaces any existing file. The using block disposes the
            // writer, which flushes and closes the file even when a later write throws.
            using (var textWriter = new StreamWriter(fileName, false, encoding))
            {
                // Формирование шапки файла
                textWriter.WriteLine(DateTime.Now.ToString(@"dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)); // Дата и время формирования отчета
                // Each pair from GetClientReport becomes one "Key: Value" line, in the order the
                // sequence yields them.
                foreach (var item in config.GetClientReport())
                    textWriter.WriteLine("{0}: {1}", item.Key, item.Value);

                textWriter.WriteLine("{0}: {1}", ApplicationName, ApplicationVersion);

                // Заполнение по месту
                GenerateReport(textWriter, config, true);
            }
        }

        /// <summary>
        /// Returns without writing when either argument is null. The caller keeps ownership of the
        /// writer and must close it.
        /// </summary>
        private void SwitchResReport(TextWriter textWriter, CzgConfigBase cfg)
        {
            if (textWriter == null || cfg == null)
                return;

            // Tries CzgConfig2 first and then CZGConfig. Any other CzgConfigBase subtype yields
            // null, so the method returns and nothing is written.
            var switches = ((cfg as CZGLib.CZG2.CzgConfig2)?.SwitchList ?? (cfg as CZGConfig)?.SwitchList);
            if (switches == null || switches.IsEmpty())
                return;

            // = Настройка коммутационных аппаратов дополнительной защиты и автоматики = //
            textWriter.WriteLine($"{Environment.NewLine + @"-------------------------------------" + Properties.Resources.Melrevio_ARM_StrSwitchRes + @" ------------------------------------",50}");
            // Holds the border line of whichever table is being drawn. It is rebuilt from "+"
            // before every table because the column widths differ.
            string hyphen = "";
            string t2 = $"{Environment.NewLine}" + Resources.SwitchPhase + ": ";
            string t3 = @"   " + Resources.SwitchVectors;

            foreach (var @switch in switches)
            {
                textWriter.WriteLine($"{Environment.NewLine + @"------------------" + @switch.Name.Trim(),50} -----------------");
                textWriter.WriteLine($"{Environment.NewLine + (@switch.On ? Resources.SwitchStateOn : Resources.SwitchStateOff),50}");
                
                // Each phase prints its name, a vectors heading, and each vector name indented six
                // spaces. A null phase gives an empty vector list, so its inner loop writes
                // nothing.
                for (int i = 0; i < @switch.PhaseCount; i++)
                {
                    textWriter.WriteLine(
                        $"{t2 + @switch.GetPhase(i)?.Name,50}");
                    textWriter.WriteLine($@"{t3}");
                    foreach (var phase
                        in @switch.GetPhase(i)?.SwitchVectors
                           ?? new CZGSwitchVectorList(null))
                        textWriter.WriteLine($@"{ "      " +  phase.Name}");
                }
                
                // Produces the enum values 1 and 2 in that order. Value On selects the on-table
                // texts and data; any other value selects the off-table.
                foreach (var skey in Enumerable.Range(1, 2).Select(t => (SwitchTableInfoType) t))
                {
                    textWriter.WriteLine($"{Environment.NewLine + (skey == SwitchTableInfoType.On ? Resources.SwitchOnTable : Resources.SwitchOffTable),50}");

                    hyphen = "+";
                    // "+".PadRight(n + 1, '-') gives a plus and n dashes, matching a cell of width
                    // n and its leading bar. For 14, 19 and 44 the border is 81 characters long.
                    // The 44 span equals three 14-wide phase cells plus their two separators, so
                    // the heading sits above the A, B and C columns.
                    hyphen = hyphen.PadRight((14 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                            hyphen.PadRight((44 + 1), '-') + hyphen;
                    textWriter.WriteLine(hyphen);
                    textWriter.WriteLine(
                        $"|{"",-14}|{"",-19}|{(skey == SwitchTableInfoType.On ? Resources.SwitchStartOnCount : Resources.SwitchStartOffCount),-44}|");
                    textWriter.WriteLine(
                        $"|{Resources.SwitchCurrent_kA,-14}|{(skey == SwitchTableInfoType.On ? Resources.SwitchOnCount : Resources.SwitchOffCount),-19}|{Resources.SwitchPhaseA,-14}|{Resources.SwitchPhaseB,-14}|{Resources.SwitchPhaseC,-14}|");
                    var table =
                        (skey == SwitchTableInfoType.On
                            ? @switch.SwitchTableOn
                            : @switch.SwitchTableOff);                       
                    // Each row shows the table's current value and switch count. The per-phase
                    // start counts come from phases 0, 1 and 2 at the same index ia. A cell stays
                    // blank when the phase is absent, GetPhase returns null, or that phase's start
                    // table has ia or fewer entries. For example, with ia = 3 and a table of 3
                    // entries, the cell is blank.
                    for (int ia = 0; ia < table.Count; ia++)
                    {
                        hyphen = "+";
                        hyphen = hyphen.PadRight((14 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                                 hyphen.PadRight((14 + 1), '-') + hyphen.PadRight((14 + 1), '-') + hyphen.PadRight((14 + 1), '-') +
                                 hyphen;
                        textWriter.WriteLine(hyphen);

                        var info = table[ia];
                        textWriter.WriteLine(
                            $@"|{info.SwitchValue,-14}|{info.SwitchesCount,-19}|{((@switch.PhaseCount > 0) && (@switch.GetPhase(0)?.GetStartSwitchTable(skey).Count > ia) ? @switch.GetPhase(0)?.GetStartSwitchTable(skey)[ia].ToString() : " "),-14}|{((@switch.PhaseCount > 1) && (@switch.GetPhase(1)?.GetStartSwitchTable(skey).Count > ia) ? @switch.GetPhase(1)?.GetStartSwitchTable(skey)[ia].ToString() : " "),-14}|{((@switch.PhaseCount > 2) && (@switch.GetPhase(2)?.GetStartSwitchTable(skey).Count > ia) ? @switch.GetPhase(2)?.GetStartSwitchTable(skey)[ia].ToString() : " "),-14}|");
                    }

                    hyphen = "+";
                    hyphen = hyphen.PadRight((14 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                             hyphen.PadRight((44 + 1), '-') + hyphen;
                    textWriter.WriteLine(hyphen);
                }

                int signalTypeCount = cfg.Versions[CZGVersionType.CZG] >= "4.0.5.1" ? 4 : 2;

                // Each column width is the larger of the header text length and the longest value
                // in that column. Widths two to five measure ToString() of the first switch
                // condition's parameters across all phases, and null parameters count as zero.
                int biggestString1 = Math.Max(Resources.SwitchPhase.Length,
                    @switch.Max(p => p.Name.Length));
                int biggestString2 = Math.Max(Resources.SwitchIMOSOff.Length,
                    @switch.Phases.Max(x => x.SwitchConditions[0].Parameters[0] != null
                        ? x.SwitchConditions[0].Parameters[0].ToString().Length
                        : 0));
                int biggestString3 = Math.Max(Resources.SwitchIMOSOn.Length,
                    @switch.Phases.Max(p => p.SwitchConditions[0].Parameters[1] != null
                        ? p.SwitchConditions[0].Parameters[1].ToString().Length
                        : 0));
                int biggestString4 = Math.Max(Resources.SwitchIMOSOffCommand.Length,
                    @switch.Phases.Max(p => p.SwitchConditions[0].Parameters[2] != null && signalTypeCount == 4
                        ? p.SwitchConditions[0].Parameters[2].ToString().Length
                        : 0));
                int biggestString5 = Math.Max(Resources.SwitchIMOSOnCommand.Length,
                    @switch.Phases.Max(p => p.SwitchConditions[0].Parameters[3] != null && signalTypeCount == 4
                        ? p.SwitchConditions[0].Parameters[3].ToString().Length
                        : 0));

                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchBreakerOperTag,50}");

                hyphen = "+";
                hyphen = hyphen.PadRight(biggestString1 + 1, '-') + hyphen.PadRight(biggestString2 + 1, '-') +
                         hyphen.PadRight(biggestString3 + 1, '-') + hyphen.PadRight(biggestString4 + 1, '-') +
                         hyphen.PadRight(biggestString5 + 1, '-') + hyphen;
                textWriter.WriteLine(hyphen);
                // Builds left-aligned composite format items from the computed widths. For
                // example, a width of 7 yields "{0,-7}", so the cells line up under the border
                // built just above.
                var rowFormat = "|{0,-" + biggestString1 + "}|{1,-" + biggestString2 + "}|{2,-" + biggestString3 +
                                "}|{3,-" + biggestString4 + "}|{4,-" + biggestString5 + "}|";
                textWriter.WriteLine(rowFormat, Resources.SwitchPhase, Resources.SwitchIMOSOff, Resources.SwitchIMOSOn,
                    Resources.SwitchIMOSOffCommand, Resources.SwitchIMOSOnCommand);
                // A border is written before every phase row. A phase whose parameters are null
                // skips its row, which leaves two borders adjacent.
                for (int ph = 0; ph < @switch.PhaseCount; ph++)
                {
                    textWriter.WriteLine(hyphen);
                    var parameters = @switch.GetPhase(ph)?.SwitchConditions[0].Parameters;
                    if (parameters == null) continue;

                    // Cells show the Name of each parameter cast to ICzgImos. Null parameters, and
                    // parameters 2 and 3 under the two-signal layout, are printed as empty
                    // strings.
                    textWriter.WriteLine(rowFormat,
                        @switch.GetPhase(ph)?.Name,
                        parameters[0] != null ? ((ICzgImos)parameters[0]).Name : string.Empty,
                        parameters[1] != null ? ((ICzgImos)parameters[1]).Name : string.Empty,
                        signalTypeCount == 4 && parameters[2] != null ? ((ICzgImos)parameters[2]).Name : string.Empty,
                        signalTypeCount == 4 && parameters[3] != null ? ((ICzgImos)parameters[3]).Name : string.Empty);
                }
                
                textWriter.WriteLine(hyphen);
              
                // The operation degree table uses fixed widths of 24, 19, 19 and 19, giving a
                // border of 85 characters.
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchLevelsOfOperation,50}");
                hyphen = "+";
                hyphen = hyphen.PadRight((24 + 1), '-') + hyphen.PadRight((19 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                         hyphen.PadRight((19 + 1), '-') + hyphen;
                textWriter.WriteLine(hyphen);
                textWriter.WriteLine(
                    $"|{Resources.SwitchSwitchingDegree,-24}|{Resources.SwitchPhaseA,-19}|{Resources.SwitchPhaseB,-19}|{Resources.SwitchPhaseC,-19}|");
                hyphen = "+";
                hyphen = hyphen.PadRight((24 + 1), '-') + hyphen.PadRight((19 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                         hyphen.PadRight((19 + 1), '-') + hyphen;
                textWriter.WriteLine(hyphen);
                // Prints exactly four degrees, with indices 0 to 3 labelled 1 to 4. A missing
                // phase column shows a space, and a null phase shows an empty cell.
                for (int ic = 0; ic < 4; ++ic)
                {
                    textWriter.WriteLine(
                        $"|{(Resources.SwitchDegree + (ic + 1).ToString()),-24}|{((@switch.PhaseCount > 0) ? @switch.GetPhase(0)?.GetOperationDegreeValue(ic).ToString() : " "),-19}|{((@switch.PhaseCount > 1 ) ? @switch.GetPhase(1)?.GetOperationDegreeValue(ic).ToString() : " "),-19}|{((@switch.PhaseCount > 2) ? @switch.GetPhase(2)?.GetOperationDegreeValue(ic).ToString() : " "),-19}|");
                }
                hyphen = "+";
                hyphen = hyphen.PadRight((24 + 1), '-') + hyphen.PadRight((19 + 1), '-') + hyphen.PadRight((19 + 1), '-') +
                         hyphen.PadRight((19 + 1), '-') + hyphen;
                textWriter.WriteLine(hyphen);
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchTimesOfSignal,50}");

                // Each timing line starts with a newline, so a blank line separates it from the
                // previous output.
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchDisabledOrientation} = {@switch.DT1.ToString()}");
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchEnabledOrientation} = {@switch.DT2.ToString()}");
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchDisableCommand} = {@switch.DT3.ToString()}");
                textWriter.WriteLine($"{Environment.NewLine + Resources.SwitchEnableCommand} = {@switch.DT4.ToString()}");
            }
        }
    }
}
